using Lorlatra.ELLAVEX.Board;
using Lorlatra.ELLAVEX.Models;
using Lorlatra.ELLAVEX.Settings;

namespace Lorlatra.ELLAVEX.State
{
    /// <summary>
    /// App-wide state shared between views: the board in use and its settings, both replaceable
    /// through their setters.
    /// </summary>
    public interface IELLAVEXState
    {
        /// <summary>
        /// Represents the board that the device is connected to
        /// </summary>
        IELLAVEXBoard Board { get; set; }
        /// <summary>
        /// Represents the settings of the board
        /// </summary>
        SettingsModel Settings { get; set; }
    }
}
