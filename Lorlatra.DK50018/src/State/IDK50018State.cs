/*
 * Shared state: the board in use, the configuration being edited, and whether it has been saved.
 */
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.Board;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.DK50018.State
{
    public interface IDK50018State
    {
        IDK50018Board Board { get; set; }

        ConfigurationModel EditConfiguration { get; set; }
        bool IsSavedConfiguration { get; set; }
    }
}
