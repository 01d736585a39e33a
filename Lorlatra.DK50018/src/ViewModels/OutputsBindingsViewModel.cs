/*
 * Provides a view model for a bindings page whose constructor only forwards the navigation service
 * to the ViewModel base, so navigation comes from that base class.
 */
using Prism.Navigation;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.State;
using Acr.UserDialogs;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Collections;
using Lorlatra.DK50018.Extentions;
using ReactiveUI;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.Dictionaries;
using DynamicData;
using Prism.Commands;

namespace Lorlatra.DK50018.ViewModels
{
    /// <summary>
    /// It has no state or commands beyond those of the ViewModel base class.
    /// </summary>
    public class OutputsBindingsViewModel : ViewModel
    {
        /// <summary>
        /// Takes the navigation service as its single dependency and keeps no copy of its own; the
        /// base constructor receives it.
        /// </summary>
        public OutputsBindingsViewModel(
                    INavigationService navigationService
                        )
                            : base(navigationService)
        {
        }      
    }
}
