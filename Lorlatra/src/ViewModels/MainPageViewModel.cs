/*
 * Backs the start page, showing either the sign-in and create-account choices or the signed-in
 * options, depending on the stored authentication flag. Each command navigates elsewhere through
 * Prism's navigation service, except sign-out, which raises an app event and refreshes the page in
 * place. Every visit raises the main-navigated event, rereads authentication, records the app
 * version and reloads the texts in the current language. Text reloads are also tied to the
 * language provider's change event.
 */
using Acr.UserDialogs;
using Lorlatra.Auth.Services;
using Lorlatra.Auth.State;
using Lorlatra.Auth.Types;
using Lorlatra.Board.Extentions;
using Lorlatra.Board.Models;
using Lorlatra.Board.Types;
using Lorlatra.Common.FormModels;
using Lorlatra.Extentions;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Types;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive;
using System.Windows.Input;
using cfg = Lorlatra.Layout.MarkupExtension.LanguageProvider;
using static Lorlatra.Board.Extentions.NavExtensions;
using static Lorlatra.Extentions.NavExtentions;
using static Lorlatra.Auth.Extentions.NavExtensions;
using static Lorlatra.Layout.MarkupExtension.LanguageProvider;
using static Lorlatra.Layout.ViewModels.AppEventType;
using static Lorlatra.Layout.Types.TextType;
using Prism.Services;
using Lorlatra.Layout.State;
using Lorlatra.Board.Types;
using Lorlatra.Types;
using Xamarin.Essentials;

namespace Lorlatra.ViewModels
{
    public class MainPageViewModel : ViewModel
    {
        ISettings _settings;
        IAppEvent _appEvent;

        public MainPageViewModel(INavigationService navigationService, ISettings settings, IAppEvent appEvent, IAuthState auth)
            : base(navigationService)
        {
            _settings = settings;
            _appEvent = appEvent;
            LanguageProvider.OnChange += SetText;

            UseCommand = ReactiveCommand.Create(async () => {
                // UseCommand and DevicesCommand both lead to the same boards page.
                await navigationService.NavigateAsync(BoardViewType.Boards);
            });

            CreateCommand = ReactiveCommand.Create(async () => {
                // Puts a new form into the shared auth state, so the sign-up pages do not start
                // from a form left by an earlier attempt.
                auth.SignupUser = new UserSignupForm();
                await navigationService.NavigateAsync(AuthViewType.SignupName);
            });

            SignInCommand = ReactiveCommand.Create(async () => {
                await navigationService.NavigateAsync(AuthViewType.SignIn);
            });

            DevicesCommand = ReactiveCommand.Create(async () => {
                await navigationService.NavigateAsync(BoardViewType.Boards);
            });

            // Sign-out stays on this page, so the view follows the new state here.
            SignOutCommand = ReactiveCommand.Create(() => {
                _appEvent.OnEvent.Execute(AccountSignOut);
                // Settings are read again only after the sign-out event has been raised, so the
                // two visibility flags follow whatever that event changed.
                UpdateView();
            });

            OpenMenuCommand = ReactiveCommand.Create(async () => {
                await navigationService.NavigateAsync(LorlatraViewType.Settings);
            });
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // The event is raised before UpdateView, so anything it changes in the settings is
            // already in place when the flags are read.
            _appEvent.OnEvent.Execute(MainNavigatedTo);
            UpdateView();
            // Records the running version with Xamarin.Essentials version tracking on every visit
            // to this page.
            VersionTracking.Track();
            // SetText ignores its arguments, so nulls are passed.
            SetText(null, null);
        }

        /// <summary>
        /// Refreshes every label from the current language, so switching language and returning to
        /// this page shows the new texts. Also joined to LanguageProvider.OnChange, so texts that
        /// come after the page is shown (the App's start synchronizes them) reach it too.
        /// </summary>
        private void SetText(object sender, System.EventArgs e)
        {
            SignInText = LanguageProvider.Get(Layout.Types.TextType.SignIn);
            UseAppWithoutAccText = LanguageProvider.Get(UseAppWithoutAcc);
            CreateAccountText = LanguageProvider.Get(CreateAccount);
            MyDevicesText = LanguageProvider.Get(Layout.Types.TextType.MyDevices);
            SignOutText = LanguageProvider.Get(SignOut);
        }

        /// <summary>
        /// The only place the two flags are set: UserNotSigned is always the negation of
        /// UserSigned, so exactly one of the two groups of controls is meant to show.
        /// </summary>
        void UpdateView()
        {
            UserSigned = _settings.Authenticated;
            UserNotSigned = !UserSigned;
        }

        /// <summary>
        /// Reactive properties raise change notifications, so bound controls follow UpdateView and
        /// SetText without further code.
        /// </summary>
        [Reactive] public bool UserNotSigned { get; set; }
        [Reactive] public bool UserSigned { get; set; }
        [Reactive] public string SignInText { get; set;}
        [Reactive] public string CreateAccountText { get; set;}
        [Reactive] public string UseAppWithoutAccText { get; set;}
        [Reactive] public string MyDevicesText { get; set; }
        [Reactive] public string SignOutText { get; set; }

        public ICommand UseCommand { get; }
        public ICommand CreateCommand { get; }
        public ICommand SignInCommand { get; }
        public ICommand DevicesCommand { get; }
        public ICommand SignOutCommand { get; }

        /// <summary>
        /// Opens the settings page.
        /// </summary>
        public ICommand OpenMenuCommand { get; }
    }
}
