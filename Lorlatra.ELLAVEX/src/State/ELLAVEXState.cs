using Lorlatra.Common.Types;
using Lorlatra.ELLAVEX.Models;

namespace Lorlatra.ELLAVEX.State
{
    /// <summary>
    /// Shared singleton holding the connected board and its current settings.
    /// </summary>
    public class ELLAVEXState : IELLAVEXState
    {
        public Board.IELLAVEXBoard Board { get; set; }

        public SettingsModel Settings { get; set; }
    }
}
