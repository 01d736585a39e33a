/*
 * An empty view model with only a parameterless constructor.
 */
using System.Reactive;
using ReactiveUI;

namespace Lorlatra.ELLAVEX.ViewModels
{
    public class MainPageViewModel
    {
        public MainPageViewModel()
        {
            
        }
    }
}
