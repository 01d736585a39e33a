/*
 * Signs a user in with email and password and drives the password visibility toggle. The password
 * is checked on every change, but the email is checked only when the view invokes
 * EmailChangedCommand, and both paths recompute FormValid from the two flags. A successful login
 * stores the returned user on the shared auth state and raises the account-signed-in app event
 * rather than navigating. Other outcomes show an alert.
 */
using System;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Acr.UserDialogs;
using Lorlatra.Auth.Extentions;
using Lorlatra.Auth.Services;
using Lorlatra.Auth.State;
using Lorlatra.Auth.Types;
using Lorlatra.Common.FormModels;
using Lorlatra.Common.Models;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;
using TextType = Lorlatra.Layout.Types.TextType;

namespace Lorlatra.Auth.ViewModels
{
    public class SignInViewModel : Layout.ViewModels.ViewModel
    {
        Regex emailRegex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,4})+)$");
        /// <summary>
        /// Stays set until the first focus of the password entry or the first visibility tap,
        /// whichever comes first; both commands clear it, so the first-use handling runs once.
        /// </summary>
        bool firstTime = true;

        [Reactive]
        public string Email { get; set; }
        [Reactive]
        public string Password { get; set; }
        [Reactive]
        public bool PasswordValid { get; set; }
        [Reactive]
        public bool PasswordError { get; set; }
        [Reactive]
        public bool EmailValid { get; set; }
        [Reactive]
        public bool EmailError { get; set; }
        [Reactive]
        public bool FormValid { get; set; }
        [Reactive]
        public bool Running { get; set; }
        [Reactive]
        public bool HidePassword { get; set; }
        [Reactive]
        public bool HidePassword2 { get; set; }

        public ICommand SignInCommand { get; }
        public ICommand HidePasswordCommand { get; }
        public ICommand ForgotPasswordCommand { get; }
        public ICommand EmailChangedCommand { get; }
        public ICommand PasswordEntryFocusedCommand { get; }

        public SignInViewModel(INavigationService navigationService, IAuthState auth, IAuthService authService, IAppEvent appEvent, IUserDialogs dialogs)
            : base(navigationService)
        {
            // The two hide flags start out different; after the first focus or tap they are kept
            // equal.
            HidePassword = false;
            HidePassword2 = true;

            Title = LanguageProvider.Get(TextType.Login);
            CanBack = true;

            SignInCommand = ReactiveCommand.Create(async () => {

                // Guards against overlapping logins, and all branches reach the reset at the end.
                if (Running) return;
                Running = true;

                var model = new UserSigninForm(Email, Password);
                var result = await authService.Login(model);

                if (result != null)
                {
                    if (result.Result == RequestResultType.Success)
                    {
                        // A success response can still carry a rejected login, marked by the
                        // returned user's Result being false. That case gets the same alert as a
                        // null response.
                        if (result.Value != null && result.Value.Result)
                        {
                            auth.CurrentUser = result.Value;
                            appEvent.OnEvent.Execute(AppEventType.AccountSignedIn);
                        }
                        else
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.CredentialsIncorrect), LanguageProvider.Get(TextType.UnknownError),
                                  LanguageProvider.Get(TextType.Ok));
                        }
                    }
                    else
                    {
                        //Error show msg
                        result.ShowErrorMessage(dialogs);
                    }
                }
                else
                {
                    await dialogs.AlertAsync(LanguageProvider.Get(TextType.CredentialsIncorrect), LanguageProvider.Get(TextType.UnknownError),
                                  LanguageProvider.Get(TextType.Ok));
                }

                Running = false;
            });

            HidePasswordCommand = ReactiveCommand.Create(() =>
            {
                // A first tap before any focus shows the password by making both flags false
                // without toggling. From the next tap on, the flags flip together: true, false,
                // true.
                if (firstTime)
                {
                    HidePassword = false;
                    HidePassword2 = HidePassword;
                    firstTime = false;
                    return;
                }

                HidePassword = !HidePassword;
                HidePassword2 = HidePassword;
            });

            ForgotPasswordCommand = ReactiveCommand.Create(async () => {
                await navigationService.NavigateAsync(AuthViewType.ResetPassword);
            });

            // Uses the same pattern as the reset page, but FormValid here also needs
            // PasswordValid, so it stays false until both fields pass.
            EmailChangedCommand = ReactiveCommand.Create(() => {
                EmailValid = (!string.IsNullOrEmpty(Email) && emailRegex.IsMatch(Email));
                EmailError = (!string.IsNullOrEmpty(Email) && Email.Length > 0 && !EmailValid);
                FormValid = (EmailValid && PasswordValid);
            });

            PasswordEntryFocusedCommand = ReactiveCommand.Create(() =>
            {
                // On first focus both flags become true, so the entry is hidden, and the next tap
                // shows it because firstTime is already cleared. Trace: focus gives true/true, a
                // tap gives false/false, another tap gives true/true.
                if (firstTime)
                {
                    if (HidePassword == false)
                    {
                        HidePassword = true;
                        HidePassword2 = true;
                    }

                    firstTime = false;
                }
            });

            this.WhenAnyValue(x => x.Password)
              .Subscribe(y =>
              {
                  // At least four characters are needed: "abc" sets PasswordError, "abcd" is
                  // valid, and an empty password is neither valid nor an error.
                  PasswordValid = !string.IsNullOrEmpty(Password) && Password.Length > 3;
                  PasswordError = (!string.IsNullOrEmpty(Password) && Password.Length > 0 && !PasswordValid);
                  FormValid = (EmailValid && PasswordValid);
              });
        }
    }
}
