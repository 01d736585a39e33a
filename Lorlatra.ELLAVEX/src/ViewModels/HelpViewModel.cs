/*
 * Backs the help screen. The title and the four link targets are LanguageProvider texts, and each
 * link command passes its text to Launcher.OpenAsync. Closing raises an app event instead of
 * navigating back.
 */
using Lorlatra.ELLAVEX.Resources;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using System.Windows.Input;
using Xamarin.Essentials;

namespace Lorlatra.ELLAVEX.ViewModels
{
    /// <summary>
    /// Help screen whose commands open support and policy links in the system browser or handler.
    /// </summary>
    public class HelpViewModel : ViewModel
    {
        public HelpViewModel(INavigationService navigationService, IAppEvent appEvent) : base(navigationService)
        {
            //Properties
            Title = LanguageProvider.Get(TextType.Help);
            CanBack = true;
            CanClose = true;

            //Commands
            CloseCommand = ReactiveCommand.Create(() => {
                // Close raises AppEventType.ResetApp through the injected IAppEvent, and that
                // handler decides what happens next.
                appEvent.OnEvent.Execute(AppEventType.ResetApp);
            });

            ContactingSupportLinkCommand = ReactiveCommand.Create(async () => {
                // The link target comes from the language resources, so each language can point to
                // its own page.
                await Launcher.OpenAsync(LanguageProvider.Get(TextType.ContactingSupportLink));
            });

            FindTheAnswersLinkCommand = ReactiveCommand.Create(async () => {
                // Launcher.OpenAsync with a string needs a full URI, so each localized link text
                // must hold a complete address.
                await Launcher.OpenAsync(LanguageProvider.Get(TextType.FindTheAnswersLink));
            });

            PrivacyPolicyHyperLinkCommand = ReactiveCommand.Create(async () => {
                await Launcher.OpenAsync(LanguageProvider.Get(TextType.PrivacyPolicytLink));
            });

            TermsOfServiceHyperLinkCommand = ReactiveCommand.Create(async () => {
                await Launcher.OpenAsync(LanguageProvider.Get(TextType.TermsOfServiceLink));
            });
        }

        /// <summary>
        /// Bound by the help page; each command is set once in the constructor.
        /// </summary>
        public ICommand ContactingSupportLinkCommand { get; }
        public ICommand FindTheAnswersLinkCommand { get; }
        public ICommand PrivacyPolicyHyperLinkCommand { get; }
        public ICommand TermsOfServiceHyperLinkCommand { get; }
    }
}
