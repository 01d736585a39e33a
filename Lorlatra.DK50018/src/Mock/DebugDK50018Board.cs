using Lorlatra.DK50018.Board;
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.Models;
using Prism.Navigation;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Lorlatra.DK50018.Mock {
    /// <summary>
    /// Test board that keeps everything in memory and never talks to hardware. Members it does not
    /// simulate throw NotSupportedException.
    /// </summary>
    public class DebugDK50018Board : IDK50018Board {
        /// <summary>
        /// The board's CVs, indexed by CV number.
        /// </summary>
        private byte[] CVs { get; } = new byte[256];

        /// <summary>
        /// Sixteen address slots, indexed by the AddressType value. A value of 16 or more throws in
        /// SetAddress.
        /// </summary>
        private AddressCommandType[] Addresses { get; } = new AddressCommandType[16];
        private ConfigurationModel Configuration { get; set; }

        private PresetType PresetType { get; set; }
        /// <summary>
        /// Always reports success, with whichever preset was stored last.
        /// </summary>
        private CvResult<PresetType> PresetResult {
            get {
                return new CvResult<PresetType> { Result = CvResultType.Success, Value = this.PresetType };
            }
        }

        public DebugDK50018Board () {
            Reset();
        }

        /// <summary>
        /// Read from the same CVs as DK50018Board does: CV 1, CV 105/106 and CV 29.
        /// </summary>
        public Task<BoardAddress> GetBoardAddress () {
            return Task.FromResult(new BoardAddress {
                ShortAddress = CVs[1],
                LongAddress = (CVs[106] << 8) + CVs[105],
                AddressType = ((ConfigurationData)CVs[29]).AddressType
            });
        }

        /// <summary>
        /// Read from the same CVs as DK50018Board does: CV 1, CV 17/18 and CV 29.
        /// </summary>
        public Task<DecoderAddress> GetDecoderAddress () {
            return Task.FromResult(new DecoderAddress {
                ShortAddress = CVs[1],
                LongAddress = (CVs[18] << 8) + CVs[17],
                LongAddressLow = CVs[18],
                LongAddressHight = CVs[17],
                AddressType = ((ConfigurationData)CVs[29]).AddressType
            });
        }

        /// <summary>
        /// Returns a random count from 0 to 499 on each call, so it is not stable between calls.
        /// </summary>
        public Task<CvResult<int>> GetBoardFlashCounter () {
            var rand = new Random();
            return Task.FromResult(new CvResult<int> {
                Result = CvResultType.Success,
                Value = rand.Next(0, 500)
            });
        }

        /// <summary>
        /// Like DK50018Board: CV 47, and for 0 the CV 49 to 253 block compared with the Preset0
        /// image, reporting no preset when it differs.
        /// </summary>
        public Task<CvResult<PresetType?>> GetCurrentPreset () {
            PresetType? preset = CVs[47].GetPresetFromNumber();
            if (CVs[47] == 0 &&
                !(CVs.Skip(49).Take(56).SequenceEqual(PresetCVValues.Preset0ModifiedFirstPart) &&
                  CVs.Skip(107).Take(147).SequenceEqual(PresetCVValues.Preset0ModifiedSecondPart))) {
                preset = null;
            }
            return Task.FromResult(new CvResult<PresetType?> { Result = CvResultType.Success, Value = preset });
        }

        /// <summary>
        /// Returns the live array itself, so later SetAddress calls show up in arrays returned
        /// earlier.
        /// </summary>
        public Task<AddressCommandType[]> GetSwitchAddresses () {
            return Task.FromResult(Addresses);
        }

        /// <summary>
        /// Back to the factory CVs: the addresses and timings of a new preset configuration, then
        /// Preset0. The lock in CV 255 is kept.
        /// </summary>
        public Task<CvResult<bool>> Reset () {
            WriteCVs(ConfigurationFactory.CreatePreset());
            SetPreset(PresetType.Preset0);
            return Task.FromResult(new CvResult<bool>() { Result = CvResultType.Success, Value = true });
        }

        private void WriteCVs (ConfigurationModel configuration) {
            foreach (var cv in configuration.ToCvConfiguration()) {
                CVs[(int)cv.Key] = cv.Value;
            }
        }

        public Task SetAddress (AddressType address, AddressCommandType commandType) {
            Addresses[(int)address] = commandType;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Writes CV 106 and CV 105 only, as DK50018Board does.
        /// </summary>
        public Task SetBoardAddress (BoardAddress config) {
            CVs[106] = (byte)(config.LongAddress >> 8);
            CVs[105] = (byte)config.LongAddress;
            return Task.CompletedTask;
        }

        public Task SetDecoderAddress (DecoderAddress config) {
            CVs[29] = (byte)new ConfigurationData { AddressType = config.AddressType };
            CVs[17] = (byte)config.LongAddressHight;
            CVs[18] = (byte)config.LongAddressLow;
            CVs[1] = (byte)config.ShortAddress;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Resets the board and writes the configuration's CVs, as DK50018Board does.
        /// </summary>
        public Task<bool> SetConfiguration (ConfigurationModel configuration) {
            Reset();
            WriteCVs(configuration);
            this.Configuration = configuration;
            return Task.FromResult(true);
        }

        /// <summary>
        /// Writes the CVs of the kind configurationType picks, without a reset, as DK50018Board does.
        /// </summary>
        public Task<bool> SetLiveConfiguration (ConfigurationModel configuration, int configurationType) {
            foreach (var cv in configuration.ToCvConfigurationLive(configurationType)) {
                CVs[(int)cv.Key] = cv.Value;
            }
            this.Configuration = configuration;
            return Task.FromResult(true);
        }

        /// <summary>
        /// Writes CV 47; Preset0 also brings back its CV 49 to 253 image, the board address apart.
        /// </summary>
        public Task<CvResult<PresetType>> SetPreset (PresetType preset) {
            PresetType = preset;
            CVs[47] = preset.GetNumberOfThePreset();
            if (preset == PresetType.Preset0) {
                PresetCVValues.Preset0ModifiedFirstPart.CopyTo(CVs, 49);
                PresetCVValues.Preset0ModifiedSecondPart.CopyTo(CVs, 107);
            }
            return Task.FromResult(PresetResult);
        }

        public Task SetSwitchAddress (AddressOutputModel model) {
            throw new NotSupportedException();
        }

        public Task SetSwitchAddress (AddressType addressType, AddressCommandType addressCommandType) {
            return SetAddress(addressType, addressCommandType);
        }

        public Task<bool> SetCVValue(CvValue cvValue)
        {
            CVs[cvValue.Address] = cvValue.Value;
            return Task.FromResult(true);
        }

        /// <summary>
        /// Any nonzero value in CV 255 counts as locked.
        /// </summary>
        public Task<CvResult<bool>> GetLockStatus()
        {
            return Task.FromResult(new CvResult<bool> { Result = CvResultType.Success, Value = CVs[255] != 0 });
        }

        /// <summary>
        /// CV 49 to 253, 205 bytes.
        /// </summary>
        public Task<byte[]> getTempPresetAsync()
        {
            return Task.FromResult(CVs.Skip(49).Take(205).ToArray());
        }

        public Task<CvResult<bool>> GetProtocolType()
        {
            return Task.FromResult(new CvResult<bool> { Result = CvResultType.Success, Value = CVs[48] != 0 });
        }
    }
}
