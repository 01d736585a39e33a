using Lorlatra.DK50018.Board;
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.Models;
using Prism.Navigation;
using System;
using System.Threading.Tasks;

namespace Lorlatra.DK50018.Mock {
    /// <summary>
    /// Test board that keeps everything in memory and never talks to hardware. Members it does not
    /// simulate throw NotSupportedException.
    /// </summary>
    public class DebugDK50018Board : IDK50018Board {
        /// <summary>
        /// Sixteen address slots, indexed by the AddressType value. A value of 16 or more throws in
        /// SetAddress.
        /// </summary>
        private AddressCommandType[] Addresses { get; } = new AddressCommandType[16];
        private BoardAddress BoardAddress { get; set; } = new BoardAddress { Value = 1 };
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

        public Task<BoardAddress> GetBoardAddress () {
            return Task.FromResult(BoardAddress);
        }

        public Task<DecoderAddress> GetDecoderAddress () {
            throw new NotSupportedException();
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
        /// Returns a default result with no preset value set.
        /// </summary>
        public Task<CvResult<PresetType?>> GetCurrentPreset () {
            return Task.FromResult(new CvResult<PresetType?>());
        }

        /// <summary>
        /// Returns the live array itself, so later SetAddress calls show up in arrays returned
        /// earlier.
        /// </summary>
        public Task<AddressCommandType[]> GetSwitchAddresses () {
            return Task.FromResult(Addresses);
        }

        public Task<CvResult<bool>> Reset () {
            return Task.FromResult(new CvResult<bool>() { Result = CvResultType.Success, Value = true });
        }

        public Task SetAddress (AddressType address, AddressCommandType commandType) {
            Addresses[(int)address] = commandType;
            return Task.CompletedTask;
        }

        public Task SetBoardAddress (BoardAddress config) {
            BoardAddress = config;
            return Task.CompletedTask;
        }

        public Task SetDecoderAddress (DecoderAddress config) {
            throw new NotSupportedException();
        }

        public Task<bool> SetConfiguration (ConfigurationModel configuration) {
            this.Configuration = configuration;
            return Task.FromResult(true);
        }

        /// <summary>
        /// The index argument is ignored; this stores the configuration the same way
        /// SetConfiguration does.
        /// </summary>
        public Task<bool> SetLiveConfiguration (ConfigurationModel configuration, int i) {
            this.Configuration = configuration;
            return Task.FromResult(true);
        }

        public Task<CvResult<PresetType>> SetPreset (PresetType preset) {
            PresetType = preset;
            return Task.FromResult(PresetResult);
        }

        public Task SetSwitchAddress (AddressOutputModel model) {
            throw new NotSupportedException();
        }

        public Task SetSwitchAddress (AddressType addressType, AddressCommandType addressCommandType) {
            throw new NotSupportedException();
        }

        public Task<bool> SetCVValue(CvValue cvValue)
        {
            throw new NotSupportedException();
        }

        public Task<CvResult<bool>> GetLockStatus()
        {
            throw new NotSupportedException();
        }

        public Task<byte[]> getTempPresetAsync()
        {
            throw new NotSupportedException();
        }

        public Task<CvResult<bool>> GetProtocolType()
        {
            throw new NotSupportedException();
        }
    }
}
