/*
 * Exposes one board's settings and macros over Bluetooth LE by handing every call to an
 * ELLAVEXProxy built from the device, with no other state kept here. Reads come back as CvResult
 * values that carry a result code, while writes return a plain bool. Macro writes build 43-byte
 * frames with MacrosHelper and send a second, inverted frame when the model asks for one. Macro
 * reads send a short request and turn each returned frame into a MacrosModel through
 * ToMacrosModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorlatra.Layout.Models;
using Lorlatra.ELLAVEX.Models;
using Lorlatra.ELLAVEX.Helpers;
using Lorlatra.ELLAVEX.Types;
using Plugin.BluetoothLE;
using Lorlatra.ELLAVEX.Extensions;
using System;

namespace Lorlatra.ELLAVEX.Board
{
    public class ELLAVEXBoard : IELLAVEXBoard
    {
        /// <summary>
        /// Lock writes this byte to the lock characteristic and UnLock writes UNLOCK_VALUE to the
        /// same one, so the two calls differ only in this byte.
        /// </summary>
        public const byte LOCK_VALUE = 0x40;
        public const byte UNLOCK_VALUE = 0x00;

        private ELLAVEXProxy ELLAVEXProxy;

        public ELLAVEXBoard(IDevice device)
        {
            this.ELLAVEXProxy = new ELLAVEXProxy (device);
        }

        public Task<CvResult<int>> GetBoardFlashCounter()
        {
            throw new System.NotImplementedException();
        }

        public async Task<CvResult<bool>> GetLockStatus()
        {
            return await this.ELLAVEXProxy.LockCharacteristicReadAsync();
        }

        public Task<CvResult<bool>> GetProtocolType()
        {
            throw new System.NotImplementedException();
        }

        public async Task<bool> Lock()
        {
            return await this.ELLAVEXProxy.LockCharacteristicWriteAsync(LOCK_VALUE);
        }

        public async Task<CvResult<UInt16>> ReadAddress()
        {
            return await this.ELLAVEXProxy.AddressChasracteristicReadAsync();            
        }

        public async Task<CvResult<Byte>> ReadInputCount()
        {
            return await this.ELLAVEXProxy.InputCountCharacteristicReadAsync();
        }

        public async Task<CvResult<Byte>> ReadSencetivity()
        {
            return await this.ELLAVEXProxy.ThresholdSetupCharacteristicReadAsync();
        }

        public Task<CvResult<bool>> Reset()
        {
            throw new System.NotImplementedException();
        }

        public async Task<bool> UnLock()
        {
            return await this.ELLAVEXProxy.LockCharacteristicWriteAsync(UNLOCK_VALUE);
        }

        public async Task<bool> WriteAddress(UInt16 address)
        {
            return await this.ELLAVEXProxy.AddressChasracteristicWriteAsync(address);
        }

        public async Task<bool> WriteInpoutCount(byte inputCount)
        {
            return await this.ELLAVEXProxy.InputCountCharacteristicWriteAsync(inputCount);
        }

        /// <summary>
        /// The inverted frame goes out only after the normal one succeeds; if the first write
        /// fails, the method returns false without trying the second.
        /// </summary>
        public async Task<bool> WriteMacros(MacrosModel macrosModel)
        {
            byte[] macroArray = MacrosHelper.CreateMacrosByteArray(macrosModel);
            var result = await this.ELLAVEXProxy.MacrosCharacteristicWriteAsync(macroArray);
            
            // send values for invertedmacros
            if (result && macrosModel.HasInvertedMacros)
            {
                // The second frame has the section's top bit set, every action value flipped and
                // every action type forced to switch, as CreateMacrosByteArray builds it.
                macroArray = MacrosHelper.CreateMacrosByteArray(macrosModel, true);
                var invResult = await this.ELLAVEXProxy.MacrosCharacteristicWriteAsync(macroArray);
                return result & invResult; // true && true = true
            }
            return result;
        }

        public async Task<bool> WriteSencitivity(byte sencetivity)
        {
            return await this.ELLAVEXProxy.ThresholdSetupCharacteristicWriteAsync(sencetivity);
        }

        /// <summary>
        /// Sends a three-byte request, the read command followed by the section's non-inverted
        /// condition bytes, and parses the one frame that comes back; a reply that is not 43 bytes
        /// long yields null.
        /// </summary>
        public async Task<MacrosModel> ReadMacros(UInt16 Section, bool locomotiveEnters = true)
        {
            byte[] macroArray = new byte[3];
            macroArray[0] = (byte)BLEMacrosCommandEnum.MacrosBleRead;
            var condition = MacrosHelper.GetCondition(Section, false);
            macroArray[1] = condition[1];
            macroArray[2] = condition[0];

            var ret = await this.ELLAVEXProxy.MacrosCharacteristicReadAsync(macroArray);
            return ret.ToMacrosModel();
        }

        /// <summary>
        /// Requests the stored macros in one call with a fixed section value and converts each
        /// returned frame; ToMacrosModel returns null for any frame that is not 43 bytes, so the
        /// list can hold null entries.
        /// </summary>
        public async Task<IList<MacrosModel>> ReadMacrosList()
        {
            List<MacrosModel> macrosModels = new List<MacrosModel>();
            byte[] macroArray = new byte[3];
            macroArray[0] = (byte)BLEMacrosCommandEnum.MacrosBleRead;
            var condition = MacrosHelper.GetCondition(6553);
            macroArray[1] = condition[0];
            macroArray[2] = condition[1];

            var ret = await this.ELLAVEXProxy.MacrosCharacteristicReadListAsync(macroArray);
            foreach (var item in ret)
            {
                macrosModels.Add(item.ToMacrosModel());
            }

            return macrosModels;
        }
    }
}
