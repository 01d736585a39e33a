/*
 * Drives the help page. It sets a localized title and closes through the app-wide close event. It
 * also offers four link commands, each of which opens a localized link text with the
 * Xamarin.Essentials Launcher, which hands it to whatever app the device uses for it.
 */
using System;
using System.Windows.Input;
using Lorlatra.Layout.MarkupExtension;
using Xamarin.Essentials;
using Lorlatra.Nrf.Types;
using Lorlatra.Nrf.Extentions;
using Lorlatra.Board.State;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.State;
using Prism.Events;
using Prism.Navigation;
using Lorlatra.Layout.ViewModels;

namespace Lorlatra.DK50018.ViewModels
{
    public class HelpViewModel : Layout.ViewModels.ViewModel
    {
        public HelpViewModel(INavigationService navigationService, IAppEvent appEvent) : base(navigationService)
        {
            Title = LanguageProvider.Get(Layout.Types.TextType.Help);

            CanBack = true;
            CanClose = true;
            // As on the board page, closing raises the shared Close event and does not navigate
            // back.
            CloseCommand = ReactiveUI.ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Close);
            });
            ContactingSupportLinkCommand = ReactiveUI.ReactiveCommand.Create(async () =>
            {
                // The link is looked up through LanguageProvider each time the command runs, so
                // the target can differ by language.
                await Launcher.OpenAsync(LanguageProvider.Get(Layout.Types.TextType.ContactingSupportLink));
            });

            FindTheAnswersLinkCommand = ReactiveUI.ReactiveCommand.Create(async () =>
            {
                await Launcher.OpenAsync(LanguageProvider.Get(Layout.Types.TextType.FindTheAnswersLink));
            });

            PrivacyPolicyHyperLinkCommand = ReactiveUI.ReactiveCommand.Create(async () =>
            {
                await Launcher.OpenAsync(LanguageProvider.Get(Layout.Types.TextType.PrivacyPolicytLink));
            });

            TermsOfServiceHyperLinkCommand = ReactiveUI.ReactiveCommand.Create(async () =>
            {
                await Launcher.OpenAsync(LanguageProvider.Get(Layout.Types.TextType.TermsOfServiceLink));
            });
        }

        public ICommand ContactingSupportLinkCommand { get; }
        public ICommand FindTheAnswersLinkCommand { get; }
        public ICommand PrivacyPolicyHyperLinkCommand { get; }
        public ICommand TermsOfServiceHyperLinkCommand { get; }
    }
}
