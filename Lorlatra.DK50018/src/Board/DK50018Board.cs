/*
 * Drives one DK50018 board over a Bluetooth LE device by reading and writing its CVs through a
 * DK50018Proxy, which every method uses for its requests. Reads return raw byte arrays that the
 * methods decode into addresses, switch states, counters and preset numbers, and a null read
 * becomes an Error result or a null return. Writes either report the proxy's acknowledgement or,
 * for addresses and switches, ignore it. GetCurrentPreset reads CV 47 and, when it is zero, falls
 * back to comparing the full preset block from readDevicePreset, which it keeps in mas.
 * SetConfiguration resets the board, then writes the configuration packs one by one and stops at
 * the first one not acknowledged.
 */
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.Models;
using Plugin.BluetoothLE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Lorlatra.DK50018.Board
{
    public class DK50018Board : IDK50018Board
    {

        /// <summary>
        /// Holds the 205-byte preset block last read by GetCurrentPreset when CV 47 was zero; index
        /// 0 is CV 49.
        /// </summary>
        private byte[] mas;
        /// <summary>
        /// Used as both the CV number and the value that Reset writes, so Reset stores 8 into CV 8.
        /// </summary>
        private const byte DEFAULT_MANUFACTURER_ID = 8;
        public const int MAX_ADDRESS = 2048;
        /// <summary>
        /// First CV of the 16 consecutive switch-state bytes read by GetSwitchAddresses, CVs 30 to
        /// 45.
        /// </summary>
        private const byte SWITCH_ADDRESSES_BASE = 30;

        private DK50018Proxy Proxy { get; }

        /// <summary>
        /// Creates the proxy and calls Init on it before returning, so later calls go through an
        /// initialised proxy.
        /// </summary>
        public DK50018Board(IDevice device)
        {
            Proxy = new DK50018Proxy(device);
            Proxy.Init();
        }

        /// <summary>
        /// Succeeds only when the proxy acknowledges the write of 8 into CV 8; the result carries
        /// true on success and false on error.
        /// </summary>
        public async Task<CvResult<bool>> Reset()
        {
            var result = new CvValue() { Address = DEFAULT_MANUFACTURER_ID, Value = DEFAULT_MANUFACTURER_ID };

            if (await Proxy.WriteAsync(result))
            {
                return new CvResult<bool>() { Result = Layout.Models.CvResultType.Success, Value = true };
            }
            else
            {
                return new CvResult<bool>() { Result = Layout.Models.CvResultType.Error, Value = false };
            }
        }
        /// <summary>
        /// Reads CVs 49 to 253 in chunks of up to 16 into one array, where index i holds CV 49 + i;
        /// ReadAsync is given the start CV and the count.
        /// </summary>
        public async Task<byte[]> readDevicePreset()
        {
            // 253 - 49 + 1 = 205 CVs.
            var my_mas = new byte[205];

            try
            {
                // Chunk starts are 49, 65, ..., 241; the next start, 257, ends the loop.
                for (int addr = 49; addr <= 253; addr += 0x10)
                {
                    // Trace: at 49 the remainder 204 is capped to 16; at 241 the remainder is 12,
                    // so the else branch reads 13 CVs (241 to 253) into indices 192 to 204,
                    // filling the array.
                    int read_len = 253 - addr;

                    if (read_len > 0x10)
                    {
                        read_len = 0x10;
                    }
                    else
                    {
                        read_len = 253 - addr + 1;
                    }
                    byte[] buffer = await Proxy.ReadAsync((byte)addr, read_len);
                    // The offset addr - 49 places each chunk at its CVs' indices.
                    Buffer.BlockCopy(buffer, 0, my_mas, (addr - 49), read_len);
                }


                
            }
            catch (Exception e1)
            {
                // A chunk that failed, or came back null or short, fails the whole read.
                return null;
            }

            return my_mas;

        }

        /// <summary>
        /// Liest aus dem Device die Preset-Nummer (als Byte) aus.
        /// </summary>
        public async Task<CvResult<PresetType?>> GetCurrentPreset()
        {
            // CV 47 holds the active preset number, the same CV that SetPreset writes.
            byte[] activePreset = await Proxy.ReadAsync(47, 1);

            if (activePreset != null)
            {
                // Zero does not map straight to a preset; the whole block is compared with the
                // stored Preset0 reference instead.
                if (activePreset[0] == 0)
                {
                    byte[] result = await readDevicePreset();
                    if (result == null)
                    {
                        return new CvResult<PresetType?>() { Result = Layout.Models.CvResultType.Error };
                    }
                    mas = result;

                    // The comparison covers indices 0 to 55 (CVs 49 to 104) and 58 to 204 (CVs 107
                    // to 253), skipping CVs 105 and 106, the long address pair that
                    // GetBoardAddress reads and SetBoardAddress writes, so a board with its own
                    // address can still match.
                    var firstPart = new byte[56];
                    Array.Copy(mas, 0, firstPart, 0, 56);
                    var secondPart = new byte[147];
                    Array.Copy(mas, 58, secondPart, 0, 147);

                    if (firstPart.SequenceEqual(Types.PresetCVValues.Preset0ModifiedFirstPart) &&
                        secondPart.SequenceEqual(Types.PresetCVValues.Preset0ModifiedSecondPart))
                    {
                        return new CvResult<PresetType?>() { Result = Layout.Models.CvResultType.Success, Value = Types.PresetType.Preset0 };
                    }
                    else
                    {
                        // A zero preset number whose block differs from the Preset0 reference
                        // gives Success with no preset.
                        return new CvResult<PresetType?>() { Result = Layout.Models.CvResultType.Success, Value = null };
                    }
                }
                else
                {
                    // Any nonzero number is mapped by GetPresetFromNumber.
                    return new CvResult<PresetType?>() { Result = Layout.Models.CvResultType.Success, Value = Types.PresetTypeExtensions.GetPresetFromNumber(activePreset[0]) };
                }                
            }
            else
            {
                return new CvResult<PresetType?>() { Result = Layout.Models.CvResultType.Error };
            }


        }

        /// <summary>
        /// Returns the same block as readDevicePreset, including null on failure, but does not
        /// store it in mas.
        /// </summary>
        public async Task<byte[]> getTempPresetAsync()
        {
            return await readDevicePreset();
        }

        public async Task<AddressCommandType[]> GetSwitchAddresses()
        {
            var result = new AddressCommandType[16];
            byte[] data = await Proxy.ReadAsync(SWITCH_ADDRESSES_BASE, 0x10);
            // A failed read gives null, as from the address reads.
            if (data == null)
            {
                return null;
            }
            for (int i = 0; i < 16; i++)
            {
                // Each byte is cast directly to the enum, so result[i] is the state byte of CV 30
                // + i.
                result[i] = (AddressCommandType)data[i];
            }

            return result;
        }

        /// <summary>
        /// Builds the address from three reads: CV 1 for the short address, CVs 105 and 106 for the
        /// long one and CV 29 for the address type; each read asks for 16 CVs but only the first
        /// one or two bytes are used, and any null read returns null.
        /// </summary>
        public async Task<BoardAddress> GetBoardAddress()
        {
            var result = new BoardAddress();
            byte[] data = await Proxy.ReadAsync(1, 0x10);
            // A failed read gives null, which the callers take as the failure.
            if (data == null)
            {
                return null;
            }
            result.ShortAddress = data[0];
            // Blocks the calling thread for 250 ms between requests rather than awaiting a delay.
            System.Threading.Thread.Sleep(250);
            data = await Proxy.ReadAsync(105, 0x10);
            if (data == null)
            {
                return null;
            }
            // CV 105 is the low byte and CV 106 the high byte: 0x34 and 0x12 give 0x1234 = 4660.
            result.LongAddress = ((int)data[1] << 8) + data[0];
            System.Threading.Thread.Sleep(250);
            data = await Proxy.ReadAsync(29, 0x10);
            if (data == null)
            {
                return null;
            }
            // Only AddressType of the decoded CV 29 byte is kept.
            ConfigurationData config = (ConfigurationData)data[0];
            result.AddressType = config.AddressType;

            return result;
        }

        /// <summary>
        /// Same pattern as GetBoardAddress, but the long address comes from CVs 17 and 18.
        /// </summary>
        public async Task<DecoderAddress> GetDecoderAddress()
        {
            var result = new DecoderAddress();
            byte[] data = await Proxy.ReadAsync(1, 0x10);
            // A failed read gives null, which the callers take as the failure.
            if (data == null)
            {
                return null;
            }
            result.ShortAddress = data[0];
            System.Threading.Thread.Sleep(250);
            data = await Proxy.ReadAsync(17, 0x10);
            if (data == null)
            {
                return null;
            }
            // CV 18 (data[1]) is taken as the upper byte: CV 17 = 0xC0 and CV 18 = 0x03 give
            // 0x03C0 = 960.
            result.LongAddress = ((int)data[1] << 8) + data[0];
            // LongAddressLow holds CV 18 and LongAddressHight holds CV 17, the same CVs
            // SetDecoderAddress writes each of them back to.
            result.LongAddressLow = data[1];
            result.LongAddressHight = data[0];
            System.Threading.Thread.Sleep(250);
            data = await Proxy.ReadAsync(29, 0x10);
            if (data == null)
            {
                return null;
            }
            ConfigurationData config = (ConfigurationData)data[0];
            result.AddressType = config.AddressType;

            return result;
        }

        /// <summary>
        /// CV 9 is the low byte and CV 10 the high byte: 0x10 and 0x02 give 0x0210 = 528.
        /// </summary>
        public async Task<CvResult<int>> GetBoardFlashCounter()
        {
            var result = new CvResult<int>();
            byte[] data = await Proxy.ReadAsync(9, 0x10);
            if (data == null)
            {
                return new CvResult<int>() { Result = Layout.Models.CvResultType.Error };
            }
            result.Value = (int)data[0] + ((int)data[1] << 8);

            return result;
        }

        /// <summary>
        /// Writes only the long address, high byte to CV 106 first and low byte to CV 105 after, so
        /// 4660 (0x1234) writes 0x12 then 0x34; write results are not checked, so a failed write
        /// goes unreported.
        /// </summary>
        public async Task SetBoardAddress(BoardAddress config)
        {

            var value = new CvValue() { Address = 106, Value = (byte)(config.LongAddress >> 8) };
            System.Threading.Thread.Sleep(250);
            await Proxy.WriteAsync(value);           
            value = new CvValue() { Address = 105, Value = (byte)(config.LongAddress) };
            System.Threading.Thread.Sleep(250);
            await Proxy.WriteAsync(value);           

        }

        /// <summary>
        /// Writes CV 29, then CVs 17, 18 and 1, pausing 250 ms before each write after the first;
        /// write results are not checked.
        /// </summary>
        public async Task SetDecoderAddress(DecoderAddress config)
        {
            // A fresh ConfigurationData with only AddressType set is encoded, so the rest of CV 29
            // takes that type's defaults rather than the board's current bits.
            var adr_conf = new ConfigurationData() { AddressType = config.AddressType };
            var value = new CvValue() { Address = 29, Value = (byte)adr_conf };
            await Proxy.WriteAsync(value);
            value = new CvValue() { Address = 17, Value = (byte)(config.LongAddressHight) };
            System.Threading.Thread.Sleep(250);
            await Proxy.WriteAsync(value);
            value = new CvValue() { Address = 18, Value = (byte)(config.LongAddressLow ) };
            System.Threading.Thread.Sleep(250);
            await Proxy.WriteAsync(value);
            value = new CvValue() { Address = 1, Value = (byte)(config.ShortAddress) };
            System.Threading.Thread.Sleep(250);
            await Proxy.WriteAsync(value);


        }

        /// <summary>
        /// Writes the preset's number into CV 47, which GetCurrentPreset reads back; the result
        /// echoes the preset only if the write was acknowledged.
        /// </summary>
        public async Task<CvResult<PresetType>> SetPreset(PresetType preset)
        {
            var address = new CvValue()
            {
                Address = 47,
                Value = Types.PresetTypeExtensions.GetNumberOfThePreset(preset)
            };

            if (await Proxy.WriteAsync(address))
            {
                return new CvResult<PresetType>() { Result = Layout.Models.CvResultType.Success, Value = preset };
            }
            else
            {
                return new CvResult<PresetType>() { Result = Layout.Models.CvResultType.Error };
            }
        }

        /// <summary>
        /// Sends 1 for Green and 0 for any other command to switch number Address + 1, so address 0
        /// goes out as 1.
        /// </summary>
        public async Task SetSwitchAddress(AddressOutputModel model)
        {
            var value = (byte)(model.AddressCommand == AddressCommandType.Green ? 1 : 0);
            await Proxy.SwitchAsync((byte)(model.Address + 1), value);
        }

        /// <summary>
        /// Unlike the other overload and SetAddress, the command goes out as its raw enum value,
        /// not reduced to 1 or 0.
        /// </summary>
        public async Task SetSwitchAddress(AddressType type, AddressCommandType commandType)
        {

            await Proxy.SwitchAsync((byte)(type + 1), (byte)commandType);
        }

        public async Task SetAddress(AddressType address, AddressCommandType commandType)
        {
            // Same mapping as SetSwitchAddress(AddressOutputModel): Green sends 1, anything else
            // 0, to address + 1.
            await Proxy.SwitchAsync((byte)(address + 1), (byte)(commandType == AddressCommandType.Green ? 1 : 0));
        }


        /// <summary>
        /// Setup vom Device mit den Configurations-Daten. Im besten Fall sendet das Board eine "Ack" nach jedem Command.
        /// </summary>
        public async Task<bool> SetConfiguration(ConfigurationModel configuration)
        {
            // Reset
            var resetResult = await Reset();
            // Nothing is written when the reset fails.
            if (resetResult.Result != Layout.Models.CvResultType.Success)
            {
                return false;
            }

            // Konfiguration senden, je CvValue ein Ack erwarten
            IList<CvPack> packs = configuration.ToCvPacks();
            for (int i = 0; i < packs.Count; i++)
            {
                // Packs written before a failed one stay on the board.
                if(await Proxy.WriteAsync(packs[i]) == false)
                {
                    return false;
                }
            }

            // Addressen senden
            IList<AddressType> addresses = configuration.GetAddresses();
            // Every address is set to Red, which sends 0; these calls return no acknowledgement,
            // so they never make the method fail.
            foreach (var item in addresses)
            {
                await SetAddress(item, AddressCommandType.Red);
            }

            return true;

        }

        /// <summary>
        /// Unlike SetConfiguration there is no reset and no address step; configurationType is
        /// passed to ToCvPacksLive to build the packs.
        /// </summary>
        public async Task<bool> SetLiveConfiguration(ConfigurationModel configuration,int configurationType)
        {            
            // Konfiguration senden, je CvValue ein Ack erwarten
            IList<CvPack> packs = configuration.ToCvPacksLive(configurationType);
            for (int i = 0; i < packs.Count; i++)
            {
                if (await Proxy.WriteAsync(packs[i]) == false)
                {
                    return false;
                }
            }
            
            return true;
        }

        public async Task<bool> SetCVValue(CvValue cvValue)
        { 
            if (await Proxy.WriteAsync(cvValue))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public async Task<CvResult<bool>> GetLockStatus()
        {
            // Reads CV 255; Value is true for any nonzero byte, and a null or empty read gives
            // Error with false.
            byte[] result = await Proxy.ReadAsync(255, 1);

            if (result != null && result.Length != 0)
            {
                return new CvResult<bool>() { Result = Layout.Models.CvResultType.Success, Value = (result[0] != 0) ? true : false };
            }
            else
            {
                return new CvResult<bool>() { Result = Layout.Models.CvResultType.Error, Value = false };
            }
        }

        public async Task<CvResult<bool>> GetProtocolType()
        {
            // Reads CV 48; Value is true for any nonzero byte, and a null or empty read gives
            // Error with false.
            byte[] result = await Proxy.ReadAsync(48, 1);

            if (result != null && result.Length != 0)
            {
                return new CvResult<bool>() { Result = Layout.Models.CvResultType.Success, Value = (result[0] != 0) ? true : false };
            }
            else
            {
                return new CvResult<bool>() { Result = Layout.Models.CvResultType.Error, Value = false };
            }
        }
    }
}
