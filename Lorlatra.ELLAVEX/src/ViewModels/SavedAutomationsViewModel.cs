/*
 * Shows the automations stored locally under the "ELLAVEX_Macros" key and opens the menu page for
 * the one the user picks. The list is read again each time the page is navigated to, so a removal
 * made on the menu page is gone on return. The chosen item travels under the "model" key. Back
 * moves forward to the configuration menu.
 */
using Acr.UserDialogs;
using Lorlatra.Board.State;
using Lorlatra.ELLAVEX.Extentions;
using Lorlatra.ELLAVEX.Models;
using Lorlatra.ELLAVEX.State;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Collections.Generic;
using System.Windows.Input;

namespace Lorlatra.ELLAVEX.ViewModels
{
    /// <summary>
    /// Saved automations view model
    /// </summary>
    public class SavedAutomationsViewModel : ViewModel
    {
        /// <summary>
        /// Held so that OnNavigatedTo can reload the list on every visit.
        /// </summary>
        public ILocalHost LocalHost;
        /// <summary>
        /// Create new instance
        /// </summary>
        /// <param name="navigationService">navigationService</param>
        /// <param name="appEvent">appEvent</param>
        /// <param name="state">state</param>
        /// <param name="localhost">localhost</param>
        /// <param name="dialogs">dialogs</param>
        /// <param name="ellaVexState">bleState</param>        
        public SavedAutomationsViewModel(
            INavigationService navigationService,
            IAppEvent appEvent,
            IBoardState state,
            ILocalHost localhost,
            IUserDialogs dialogs,
            IELLAVEXState ellaVexState) : base(navigationService)
        {
            this.LocalHost = localhost;
            Title = LanguageProvider.Get(TextType.Automation_Developer_Title);
            CanBack = true;
            CanClose = true;
            // Back navigates forward to ConfigurationMenu instead of returning to the previous
            // page.
            BackCommand = ReactiveCommand.Create(async () =>
            {
                await navigationService.NavigateAsync(ELLAVEXViewType.ConfigurationMenu);
            });
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.NavigateBack);
            });

            // Takes the tapped MacrosModel as the command parameter and hands it on under "model",
            // the key the menu page reads.
            ItemSelected = ReactiveCommand.CreateFromTask<MacrosModel>(async (x) =>
            {
                NavigationParameters navigationParameters = new NavigationParameters();
                navigationParameters.Add("model", x);
                await navigationService.NavigateAsync(ELLAVEXViewType.SavedAutomationsMenu, navigationParameters);
            });
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Reloading on every arrival is what makes saved and removed automations show up
            // without other refresh logic.
            Configurations = LocalHost.GetList<MacrosModel>("ELLAVEX_Macros"); 
            // For example, with no stored automations the count is 0 and IsEmpty is true.
            IsEmpty = Configurations.Count == 0;
        }

        /// <summary>
        /// Get/set configurations
        /// </summary>
        [Reactive] public IList<MacrosModel> Configurations { get; set; }
        /// <summary>
        /// Is empty
        /// </summary>
        [Reactive] public bool IsEmpty { get; set; }
        public ICommand ItemSelected { get; }

        
    }
}
