/*
 * Defines the operations a DK50018 board exposes: reset, presets, board and decoder addresses,
 * switch addresses, configuration, CV values, lock and protocol status. Several calls return
 * CvResult wrappers, and others return plain values or only a Task. SetSwitchAddress has two
 * overloads, one taking a model and one taking an address with its command type.
 */
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.Models;
using System;
using System.Threading.Tasks;

namespace Lorlatra.DK50018.Board
{
    public interface IDK50018Board
    {
        Task<CvResult<bool>> Reset();

        Task<CvResult<PresetType?>> GetCurrentPreset();

        Task<AddressCommandType[]> GetSwitchAddresses();

        Task<BoardAddress> GetBoardAddress();

        Task<DecoderAddress> GetDecoderAddress();

        Task SetDecoderAddress(DecoderAddress config);

        Task<CvResult<int>> GetBoardFlashCounter();

        Task SetBoardAddress(BoardAddress config);

        Task<CvResult<PresetType>> SetPreset(PresetType preset);

        Task SetSwitchAddress(AddressOutputModel model);

        Task SetSwitchAddress(AddressType addressType, AddressCommandType addressCommandType);

        Task SetAddress(AddressType address, AddressCommandType commandType);

        Task<Boolean> SetConfiguration(ConfigurationModel configuration);

        Task<Boolean> SetLiveConfiguration(ConfigurationModel configuration, int typeOfConfiguration);

        Task<bool> SetCVValue(CvValue cvValue);

        Task<CvResult<Boolean>> GetLockStatus();

        Task<CvResult<Boolean>> GetProtocolType();

        /// <summary>
        /// Returns the raw bytes of the temporary preset, or null when the read fails.
        /// </summary>
        Task<byte[]> getTempPresetAsync();
    }
}
