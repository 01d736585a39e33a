using System.Reactive.Disposables;
using Lorlatra.Board.State;
using Lorlatra.Common.Types;
using Lorlatra.DK50018.State;
using Lorlatra.ELLAVEX.Board;
using Lorlatra.ELLAVEX.State;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.ELLAVEX.ViewModels;
using Lorlatra.Extentions;
using Lorlatra.Layout.Core;
using Lorlatra.Types;
using Prism.Navigation;

namespace Lorlatra.State
{
    /// <summary>
    /// Holds no state; registered as a singleton for ILorlatraState.
    /// </summary>
    public class LorlatraState : ILorlatraState
    {
    }
}
