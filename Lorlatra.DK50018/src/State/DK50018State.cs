/*
 * Holds shared session state: the board object, a configuration being edited, and a saved flag.
 */
using Lorlatra.DK50018.Board;
using Lorlatra.DK50018.Models;

namespace Lorlatra.DK50018.State {
    public class DK50018State : IDK50018State {
        public IDK50018Board Board { get; set; }

        public ConfigurationModel EditConfiguration { get; set; }

        public bool IsSavedConfiguration { get; set; }
    }
}
