/*
 * Backs the page listing the actions for the board configuration being edited: writing it to the
 * board, reopening it for editing, deleting it, previewing its output bindings and closing. All
 * commands read the configuration from the shared DK50018 state when they run, not when they are
 * built, so they act on whatever configuration is current at that moment. Each arrival on the page
 * sets the title, clears the status text and rebuilds the back command. It checks whether the
 * previous page on the navigation stack is the preset configuration page. If so, it removes that
 * page and makes back go to the Configure view instead.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Xamarin.Forms;
using ReactiveUI;
using Prism.Navigation;
using IDK50018State = Lorlatra.DK50018.State.IDK50018State;
using IAppEvent = Lorlatra.Layout.State.IAppEvent;
using DK50018ViewType = Lorlatra.DK50018.Types.DK50018ViewType;
using NavExtentions = Lorlatra.DK50018.Extentions.NavExtentions;
using DK50018ConfigurationCollection = Lorlatra.DK50018.Collections.DK50018ConfigurationCollection;
using Device = Xamarin.Forms.Device;
using ConfigurationType = Lorlatra.DK50018.Types.ConfigurationType;
using LanguageProvider = Lorlatra.Layout.MarkupExtension.LanguageProvider;
using PresetConfigurationPage = Lorlatra.DK50018.Views.PresetConfigurationPage;
using PrismApplicationBase = Prism.PrismApplicationBase;
using TextType = Lorlatra.Layout.Types.TextType;
using NavigationParameters = Prism.Navigation.NavigationParameters;
using AppEventType = Lorlatra.Layout.ViewModels.AppEventType;
using PresetItemType = Lorlatra.DK50018.Types.PresetItemType;

namespace Lorlatra.DK50018.ViewModels
{
    public class ConfigurationActionsViewModel : Layout.ViewModels.ViewModel
    {
        /// <summary>
        /// Shared with the pages that pick or build the configuration; EditConfiguration is read
        /// again on every command and on every arrival.
        /// </summary>
        private IDK50018State _dK50018State;

        public ConfigurationActionsViewModel(INavigationService navigationService, IAppEvent appEvent, IUserDialogs dialogs,
            DK50018ConfigurationCollection configCollection, IDK50018State dK50018State) : base(navigationService)
        {
            _dK50018State = dK50018State;
            CanBack = true;
            CanClose = true;
            CanPreview = true;
            // Closing does not navigate here; it raises the Navigating app event and leaves the
            // handling to its listeners.
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Navigating);
            });

            // Writes the configuration to the board again.
            ConfigureCommand = ReactiveCommand.Create(async () =>
            {
                // The IsBusy guard drops presses made while a write is still pending, so only one
                // SetConfiguration runs at a time from this page.
                if (!IsBusy)
                {
                    IsBusy = true;
                    var result = await _dK50018State.Board.SetConfiguration(_dK50018State.EditConfiguration);
                    // The boolean from the board picks the localized Success or Error text shown
                    // in Status.
                    Status = LanguageProvider.Get(result ? TextType.Success : TextType.Error);
                    IsBusy = false;
                }
            });

            // A configuration built from a whole preset (its entries are Custom items) is edited on
            // the output or signal page that made it; the others on the preset configuration page.
            EditCommand = ReactiveCommand.Create(async () =>
            {
                var config = _dK50018State.EditConfiguration;
                // Outputs are checked before signals, so a configuration with Custom items in both
                // goes to the output page, and the signals are not passed on.
                if (config.AddressOutputs.Any(x => x.PresetItem == PresetItemType.Custom))
                {
                    await NavExtentions.NavigateAsync(navigationService, DK50018ViewType.OutputConfiguration, new NavigationParameters { { "AdressOutput", config.AddressOutputs } });
                }
                else if (config.Signals.Any(x => x.PresetItem == PresetItemType.Custom))
                {
                    await NavExtentions.NavigateAsync(navigationService, DK50018ViewType.SignalParameters, new NavigationParameters { { "Signals", config.Signals } });
                }
                else
                {
                    await NavExtentions.NavigateAsync(navigationService, DK50018ViewType.PresetConfiguration);
                }
            });

            RemoveCommand = ReactiveCommand.Create(async () =>
            {
                // Deletion finishes before the removed event is raised, so listeners that reload
                // the collection no longer see the entry; only then does the page go back.
                await configCollection.DeleteAsync(_dK50018State.EditConfiguration);
                appEvent.OnEvent.Execute(AppEventType.DK50018ConfigurationRemoved);
                await navigationService.GoBackAsync();
            });

            PreviewCommand = ReactiveCommand.Create(async () =>
            {
                // Previewing opens the outputs bindings view without parameters; that view reads
                // the configuration from the shared state.
                await NavExtentions.NavigateAsync(navigationService, DK50018ViewType.OutputsBindings);
            });
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Go ahead and let the base do it's thing
            base.OnNavigatedTo(parameters);

            // Set the current editing boardconfiguration name as the page title
            Title = this._dK50018State.EditConfiguration.Name;

            // Reset the Status and Actions
            Status = "";
            Action = "";

            // Find out if we came here from the preset configuration page.

            // Get the stack 
            var stack = PrismApplicationBase.Current.MainPage.Navigation.NavigationStack;

            // The last stack entry is this page, so the second-to-last is the one that navigated
            // here.
            if (stack[stack.Count - 2] is PresetConfigurationPage)
            {
                // Remove the preset configuration page from the stack
                PrismApplicationBase.Current.MainPage.Navigation.RemovePage(stack[stack.Count - 2]);

                // BackCommand is replaced on every arrival, so it always matches the stack as it
                // was at the latest navigation to this page.
                BackCommand = ReactiveCommand.Create(async () =>
                {
                    // Go to configure
                    await NavExtentions.NavigateAsync(_navigationService, DK50018ViewType.Configure);
                    return;
                });
            }
            else
            {
                BackCommand = ReactiveCommand.Create(async () =>
                {
                    await this._navigationService.GoBackAsync();
                    return;
                });
            }


        }

        #region "Reactive properties"

        /// <summary>
        /// The Fody Reactive weaving raises change notifications for these auto-properties, so
        /// bindings update when Status is reset or set by ConfigureCommand.
        /// </summary>
        [ReactiveUI.Fody.Helpers.Reactive]
        public String Status { get; set; }

        [ReactiveUI.Fody.Helpers.Reactive]
        public String Action { get; set; }

        [ReactiveUI.Fody.Helpers.Reactive]
        public Boolean CanPreview {get; set; }
        #endregion

        #region "Commands"

        public ICommand EditCommand { get; }
        public ICommand RemoveCommand { get; }
        public ICommand PreviewCommand { get; }
        public ICommand ConfigureCommand { get; }
        #endregion
    }
}
