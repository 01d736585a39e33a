/*
 * Backs the configuration menu screen. The constructor wires commands that raise an app reset
 * event, navigate to the settings, new automation and saved automation screens, or read the
 * automations stored on the device into Status and Action. The three navigation commands share
 * IsBusy as a guard, so while one navigation is awaited the other two do nothing. OnNavigatedTo
 * clears Status and Action each time the screen is shown, so results from an earlier visit are not
 * shown again.
 */
using Lorlatra.ELLAVEX.Extentions;
using Lorlatra.ELLAVEX.Resources;
using Lorlatra.ELLAVEX.Settings;
using Lorlatra.ELLAVEX.State;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Linq;
using System.Windows.Input;

namespace Lorlatra.ELLAVEX.ViewModels
{
    public class ConfigurationMenuViewModel: ViewModel
    {
        public ConfigurationMenuViewModel(INavigationService navigationService, IAppEvent appEvent, IELLAVEXSettings ellaVexSettings, ILocalHost localHost, IELLAVEXState ellaVexState) : base(navigationService)
        {
            //Properties
            Title = Messages.ELLAVEXDRV;
            CanBack = true;
            CanClose = true;

            //Commands
            CloseCommand = ReactiveCommand.Create(() => {
                // Closing goes through the app-wide event with ResetApp rather than through back
                // navigation.
                appEvent.OnEvent.Execute(AppEventType.ResetApp);
            });

            ShowSettingsCommand = ReactiveCommand.Create(async () =>
            {
                // A tap while IsBusy is true is dropped, not queued. IsBusy goes back to false
                // only after the awaited navigation completes.
                if(IsBusy == false)
                {
                    IsBusy = true;
                    await navigationService.NavigateAsync(ELLAVEXViewType.Settings);
                    IsBusy = false;
                }
            });

            AutomationCommand = ReactiveCommand.Create(async () =>
            {
                if (IsBusy == false)
                {
                    IsBusy = true;
                    await navigationService.NavigateAsync(ELLAVEXViewType.NewAutomation);
                    IsBusy = false;
                }
            });

            SavedAutomationsCommand = ReactiveCommand.Create(async () =>
            {
                if (IsBusy == false)
                {
                    IsBusy = true;
                    await navigationService.NavigateAsync(ELLAVEXViewType.SavedAutomations);
                    IsBusy = false;
                }
            });

            AutomationOnTheDevice = ReactiveCommand.Create(async () => {
                // Reads the automations stored on the device and shows how many there are and
                // their sections; this command does not check or set IsBusy, so it can run
                // alongside a navigation. Replies that are not macros come back as null.
                var macros = (await ellaVexState.Board.ReadMacrosList()).Where(x => x != null).ToList();
                // With two macros, Status reads the localized label followed by ": 2". Action
                // joins each macro's Section with a comma and space, so sections A and B give "A,
                // B".
                Status = LanguageProvider.Get(TextType.AutomationsOnTheDevice) + ": " + macros.Count;
                Action = string.Join(", ", macros.Select(x => x.Section));
            });
        }

        [Reactive]
        public string Status { get; set; }

        [Reactive]
        public string Action { get; set; }

        [Reactive]
        public bool CanPreview { get; set; }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // These are cleared on every arrival, so the device count from an earlier visit does
            // not linger.
            Status = "";
            Action = "";
        }

        public ICommand ShowSettingsCommand { get; }
        public ICommand AutomationCommand { get; }
        public ICommand SavedAutomationsCommand { get; }
        public ICommand AutomationOnTheDevice { get; }
    }
}
