// Stands in for a board's bootloader (Nordic secure DFU), which can't be had here. The radio stand-in finds it
// as "NAME DFU" with the DFU service, at the board's address plus one, once the board has restarted into it.
// Its control point answers select (0x06: the object's maximum size, offset and CRC-32 of what it holds),
// create (0x01: drops what was not executed), set PRN (0x02), CRC (0x03: offset and CRC-32) and execute
// (0x04) with 0x60, the opcode and 0x01 (success) as notifications; its packet characteristic keeps the bytes
// of the current object, for the init packet (type 1) and the image (type 2). As Nordic's bootloader does, it
// starts the image a while after the last command that executed image bytes: the board then advertises again
// and holds that image.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Force.Crc32;

namespace Plugin.BluetoothLE
{
    public sealed class Bootloader : SimulatedDevice
    {
        public static readonly Guid ControlPoint = new Guid("8EC90001-F315-4F60-9FB8-838830DAEA50");
        public static readonly Guid Packet = new Guid("8EC90002-F315-4F60-9FB8-838830DAEA50");
        const int MaxObjectSize = 4096;
        const int StartImageMs = 1000;
        readonly SimulatedBoard board;
        readonly Dictionary<byte, List<byte>> received = new Dictionary<byte, List<byte>> { [1] = new List<byte>(), [2] = new List<byte>() };
        readonly Dictionary<byte, int> executed = new Dictionary<byte, int> { [1] = 0, [2] = 0 };
        byte type = 1;
        int commands;

        internal Bootloader(SimulatedBoard board) : base(board.Name + " DFU", AddressOf(board.Uuid))
        {
            this.board = board;
            AddService(SimulatedBoard.DfuService, ControlPoint, Packet);
        }

        protected override bool CanConnect => board.InBootloader;

        /// <summary>The address the bootloader of the board at this address advertises with: the board's, plus one.</summary>
        public static Guid AddressOf(Guid board)
        {
            var bytes = board.ToByteArray();
            bytes[15]++;
            return new Guid(bytes);
        }

        protected override byte[] OnWrite(Guid characteristic, byte[] value)
        {
            lock (received)
            {
                if (characteristic == Packet)
                {
                    received[type].AddRange(value);
                    return null;
                }
                var command = ++commands;
                switch (value[0])
                {
                    case 0x06:
                        type = value[1];
                        return Reply(0x06, MaxObjectSize, received[type].Count, Crc(received[type]));
                    case 0x01:
                        received[type].RemoveRange(executed[type], received[type].Count - executed[type]);
                        return Reply(0x01);
                    case 0x02:
                        return Reply(0x02);
                    case 0x03:
                        return Reply(0x03, received[type].Count, Crc(received[type]));
                    case 0x04:
                        executed[type] = received[type].Count;
                        if (type == 2)
                            Task.Delay(StartImageMs).ContinueWith(_ => StartImage(command));
                        return Reply(0x04);
                    default:
                        return new byte[] { 0x60, value[0], 0x02 };
                }
            }
        }

        /// <summary>Unless another command came since, starts the image: the board leaves the bootloader.</summary>
        void StartImage(int command)
        {
            lock (received)
            {
                if (command != commands) return;
                board.Firmware = received[2].Take(executed[2]).ToArray();
                foreach (var kind in received.Keys.ToList())
                {
                    received[kind].Clear();
                    executed[kind] = 0;
                }
            }
            CancelConnection();
            board.InBootloader = false;
        }

        static byte[] Reply(byte opcode, params int[] values) =>
            new byte[] { 0x60, opcode, 0x01 }.Concat(values.SelectMany(BitConverter.GetBytes)).ToArray();

        static int Crc(List<byte> bytes) => (int)Crc32Algorithm.Compute(bytes.ToArray());
    }
}
