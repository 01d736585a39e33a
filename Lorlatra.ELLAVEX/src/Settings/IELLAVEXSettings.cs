using Lorlatra.ELLAVEX.Models;
using System;

namespace Lorlatra.ELLAVEX.Settings
{
    /// <summary>
    /// Settings held for the board: sensitivity, a 16-bit address and an output count.
    /// </summary>
    public interface IELLAVEXSettings
    {
        /// <summary>
        /// Represents the sencetivity of the board
        /// </summary>
        Byte Sensitivity { get; set; }
        /// <summary>
        /// Represents the adress of the board
        /// </summary>
        UInt16 Address { get; set; }
        /// <summary>
        /// Represents the output count of the board
        /// </summary>
        Byte Output { get; set; }
        /// <summary>
        /// Sets the settings of the board
        /// </summary>
        /// <param name="sensitivity"></param>
        /// <param name="address"></param>
        /// <param name="output"></param>
        void SetSettings(byte sensitivity, UInt16 address, byte output);

        /// <summary>
        /// Sets the settings of the board with settings model
        /// </summary>
        /// <param name="settingsModel"></param>
        void SetSettings(SettingsModel settingsModel);

        /// <summary>
        /// Gets the settings of the board
        /// </summary>
        /// <returns></returns>
        SettingsModel GetSettings();
    }
}
