// Stands in for the boards that the radio stand-in finds (BoardRadio.cs), which can't be had here. Each
// advertises its type, hardware 1.3, firmware 0.1.11 and its MAC, with a lock byte where the board has a lock
// (DK50018, ELLAVEX), and has the buttonless DFU characteristic: writing 1 to it restarts the board as its
// bootloader (Bootloader.cs), which takes the new firmware.
//   DK50018: keeps its CVs. The preset characteristic takes [CV, value] (8 into CV 8 restores the CVs it
//   came with, the lock apart); the command characteristic takes [0x40, first CV, count, values...] and
//   answers [0x41, first CV, count] with those CVs as a notification of the read characteristic; the switch
//   characteristic takes [output 1..16, state], kept as the output's state in CV 29 + output. CV 255 is the lock.
//   ELLAVEX: each settings and lock characteristic keeps what was written to it and reads give it back; the
//   macros characteristic keeps each macro frame (0x03, section, actions) by section and inverted bit, and
//   answers a read request (0x02) with a notification per frame, then the end, a single 0.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plugin.BluetoothLE
{
    public class SimulatedBoard : SimulatedDevice
    {
        public static readonly Guid DfuService = new Guid("0000FE59-0000-1000-8000-00805F9B34FB");
        public static readonly Guid Buttonless = new Guid("8EC90003-F315-4F60-9FB8-838830DAEA50");
        readonly byte type;
        readonly bool hasLock;
        readonly byte[] mac;

        public SimulatedBoard(string name, byte type, bool hasLock, byte[] mac) : base(name)
        {
            this.type = type;
            this.hasLock = hasLock;
            this.mac = mac;
            Bootloader = new Bootloader(this);
            AddService(DfuService, Buttonless);
        }

        /// <summary>The board as it runs its bootloader, a device of its own.</summary>
        public Bootloader Bootloader { get; }

        /// <summary>The last firmware image that the bootloader received whole and started; null before an update.</summary>
        public byte[] Firmware { get; internal set; }

        public bool InBootloader { get; internal set; }

        protected override bool CanConnect => !InBootloader;

        protected virtual bool Locked => false;

        internal IScanResult Advertisement => InBootloader
            ? new Advertisement(Bootloader, null, new[] { DfuService })
            : new Advertisement(this, new byte[] { 0x77, 0x77 }.Concat(hasLock ? new[] { (byte)(Locked ? 1 : 0) } : new byte[0])
                .Concat(new byte[] { type, 0x13, 0x00, 0x1B }).Concat(mac).ToArray(), null);

        protected override byte[] OnWrite(Guid characteristic, byte[] value)
        {
            if (characteristic != Buttonless || value[0] != 1)
                return null;
            // Answers the enter command, then restarts as the bootloader.
            System.Threading.Tasks.Task.Delay(50).ContinueWith(_ =>
            {
                InBootloader = true;
                CancelConnection();
            });
            return new byte[] { 0x20, 0x01, 0x01 };
        }
    }

    public sealed class SimulatedDK50018 : SimulatedBoard
    {
        static readonly Guid CvService = new Guid("00008500-57f7-4a36-8d6d-d2d69895a353");
        static readonly Guid SwitchChr = new Guid("000085b1-57f7-4a36-8d6d-d2d69895a353");
        static readonly Guid CmdChr = new Guid("000085b2-57f7-4a36-8d6d-d2d69895a353");
        static readonly Guid ReadChr = new Guid("000083b3-57f7-4a36-8d6d-d2d69895a353");
        static readonly Guid PresetChr = new Guid("000083b5-57f7-4a36-8d6d-d2d69895a353");
        const int Lock = 255;
        readonly byte[] factory = new byte[256];

        public SimulatedDK50018(byte[] mac) : base("DK50018", 1, true, mac)
        {
            factory[1] = 1;
            factory.CopyTo(CVs, 0);
            AddService(CvService, SwitchChr, CmdChr, ReadChr, PresetChr);
        }

        public byte[] CVs { get; } = new byte[256];

        protected override bool Locked => CVs[Lock] != 0;

        protected override byte[] OnWrite(Guid characteristic, byte[] value)
        {
            lock (CVs)
            {
                if (characteristic == PresetChr)
                {
                    CVs[value[0]] = value[1];
                    if (value[0] == 8 && value[1] == 8)
                    {
                        var locked = CVs[Lock];
                        factory.CopyTo(CVs, 0);
                        CVs[Lock] = locked;
                    }
                }
                else if (characteristic == SwitchChr)
                    CVs[29 + value[0]] = value[1];
                else if (characteristic == CmdChr && value[0] == 0x40)
                    Array.Copy(value, 3, CVs, value[1], Math.Min(value[2], 256 - value[1]));
                else if (characteristic == CmdChr && value[0] == 0x41)
                    Notify(ReadChr, CVs.Skip(value[1]).Take(value[2]).ToArray());
                else
                    return base.OnWrite(characteristic, value);
            }
            return null;
        }
    }

    public sealed class SimulatedELLAVEX : SimulatedBoard
    {
        static readonly Guid SettingsService = new Guid("00004088-4088-4088-4088-432694adc53f");
        static readonly Guid Address = new Guid("00004089-0000-1000-8000-00805f9b34fb");
        static readonly Guid Inputs = new Guid("00004090-0000-1000-8000-00805f9b34fb");
        static readonly Guid Threshold = new Guid("00004091-0000-1000-8000-00805f9b34fb");
        static readonly Guid ActionsService = new Guid("0000B055-5EED-FEED-5215-432694ADC53F");
        static readonly Guid LockChr = new Guid("0000b10c-0000-1000-8000-00805f9b34fb");
        static readonly Guid Macros = new Guid("0000AC20-0000-1000-8000-00805f9b34fb");

        public SimulatedELLAVEX(byte[] mac) : base("ELLAVEX", 4, true, mac)
        {
            AddService(SettingsService, Address, Inputs, Threshold);
            AddService(ActionsService, LockChr, Macros);
        }

        /// <summary>What each settings and lock characteristic holds.</summary>
        public Dictionary<Guid, byte[]> Values { get; } = new Dictionary<Guid, byte[]>
        {
            [Address] = new byte[] { 100, 0 }, [Inputs] = new byte[] { 8 }, [Threshold] = new byte[] { 12 }, [LockChr] = new byte[] { 0, 0 },
        };

        /// <summary>The macro frames, one per section and inverted bit.</summary>
        public List<byte[]> Frames { get; } = new List<byte[]>();

        protected override bool Locked { get { lock (Values) return Values[LockChr][0] != 0; } }

        protected override byte[] OnRead(Guid characteristic)
        {
            lock (Values) return Values[characteristic];
        }

        protected override byte[] OnWrite(Guid characteristic, byte[] value)
        {
            if (characteristic == Macros && value[0] == 0x03)
                lock (Frames)
                {
                    Frames.RemoveAll(f => f[1] == value[1] && f[2] == value[2]);
                    Frames.Add(value);
                }
            else if (characteristic == Macros && value[0] == 0x02)
                lock (Frames) Notify(Macros, Frames.Append(new byte[] { 0 }).ToArray());
            else if (Values.ContainsKey(characteristic))
                lock (Values) Values[characteristic] = value;
            else
                return base.OnWrite(characteristic, value);
            return null;
        }
    }
}
