/*
 * Handles the last sign-up step, which collects a password and its confirmation. The changed
 * commands set per-field valid and error flags and build the error messages. Next copies the
 * password into the shared SignupUser and creates the account through IAuthService. On success it
 * stores a CurrentUser, shows a verify alert and raises the SignIn event, which AuthAppEvent turns
 * into settings sign-in and navigation to the main page. The remaining commands toggle the two
 * visibility flags and open the localized privacy and terms links.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using Lorlatra.Auth.Services;
using Lorlatra.Auth.State;
using Lorlatra.Common.Models;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Essentials;

namespace Lorlatra.Auth.ViewModels
{
    public class UserPasswordViewModel : ViewModel
    {
        /// <summary>
        /// Matches the {8,} length in passwordRegex.
        /// </summary>
        public const int MIN_LENGTH = 8;
        private const string PRIVATE_POLICY_HUPERLINK = "https://support.vendor.example/hc/en-us/articles/360002143717-What-is-the-privacy-cookie-policy";
        private const string TERMS_OF_SERVICE_HUPERLINK = "https://support.vendor.example/hc/en-us/articles/360018078997-What-are-the-terms-of-use-for-the-APP-";

        public UserPasswordViewModel(INavigationService navigationService, IAuthState auth, IAuthService authService, IAppEvent appEvent, IUserDialogs dialogs) : base(navigationService)
        {
            // Both fields start with their hide flags set; each toggle command flips only its own
            // flag.
            HidePassword = true;
            HidePassword2 = true;
            Title = LanguageProvider.Get(TextType.SignUp);
            CanBack = true;
            CanClose = true;
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Close);
            });
            NextCommand = ReactiveCommand.Create(async () =>
            {
                // Running is set before the first await, so a second tap while the request is in
                // flight returns here instead of creating a second account.
                if (Running)
                {
                    return;
                }

                Running = true;
                // FormValid is cleared for the duration of the request.
                FormValid = false;
                // This completes the form that the name and email steps filled in through the
                // shared state.
                auth.SignupUser.Password = Password;
                var result = await authService.CreateAccount(auth.SignupUser);
                if (result != null)
                {
                    if (result.Result == Layout.Types.RequestResultType.Success)
                    {
                        // The new account's id becomes the AccessToken, and the first name becomes
                        // the UserName.
                        auth.CurrentUser = new UserInfoModel()
                        {
                            AccessToken = result.Value.Id.ToString(),
                            UserEmail = auth.SignupUser.Email,
                            UserName = auth.SignupUser.FirstName
                        };
                        // The alert is awaited before SignIn is raised, so AuthAppEvent reads the
                        // CurrentUser set above and navigates only after the dialog is dismissed.
                        await dialogs.AlertAsync(LanguageProvider.Get(TextType.VeryfyMessage), "", LanguageProvider.Get(TextType.Ok));
                        appEvent.OnEvent.Execute(AppEventType.SignIn);
                    }
                    else
                    {
                        result.ShowErrorMessage(dialogs);
                    }
                }
                else
                {
                    // A null result is reported as no internet connection.
                    await dialogs.AlertAsync(LanguageProvider.Get(TextType.NoInternet), LanguageProvider.Get(TextType.Error), LanguageProvider.Get(TextType.Ok));
                }
                
                // These run after success, error and no-result alike; FormValid is set to true
                // rather than recomputed.
                Running = false;
                FormValid = true;
            });
            HidePasswordCommand = ReactiveCommand.Create(() =>
            {
                HidePassword = !HidePassword;
            });
            HidePassword2Command = ReactiveCommand.Create(() =>
            {
                HidePassword2 = !HidePassword2;
            });
            PrivacyPolicyHyperLinkCommand = ReactiveCommand.Create(async () =>
            {
                // The link comes from the localized text, so each language can point to its own
                // page.
                await Launcher.OpenAsync(LanguageProvider.Get(TextType.PrivacyPolicytLink));
            });
            TermsOfServiceHyperLinkCommand = ReactiveCommand.Create(async () =>
            {
                await Launcher.OpenAsync(LanguageProvider.Get(TextType.TermsOfServiceLink));
            });
            // Changing the password can make an earlier confirmation stale, so the match is
            // rechecked here whenever a confirmation has been typed.
            PasswordChangedCommand = ReactiveCommand.Create(() =>
            {
                PasswordErrorMessage = "";
                if (!string.IsNullOrEmpty(PasswordConfirm) && PasswordConfirm.Length > 0)
                {

                    if (Password != PasswordConfirm)
                    {
                        PasswordConfirmValid = false;
                        PasswordConfirmError = true;
                        PasswordConfirmErrorMessage = LanguageProvider.Get(TextType.PasswordsDoNotMatch);
                    }
                    else
                    {
                        PasswordConfirmValid = true;
                        PasswordConfirmError = false;
                    }
                }
                // Length alone sets the first verdict, and the checks below can only turn it
                // false.
                PasswordValid = !string.IsNullOrEmpty(Password) && Password.Length >= MIN_LENGTH;
                // When the regex fails, each rule that is broken adds its own message. For
                // example, "abc1" is shorter than 8 and has no uppercase letter, so
                // PasswordErrorMessage gets two lines and PasswordValid is false.
                if (!string.IsNullOrEmpty(Password) && Password.Length > 0 && !passwordRegex.IsMatch(Password))
                {
                    if (Password.Length < MIN_LENGTH)
                    {
                        PasswordValid = false;
                        PasswordError = true;
                        PasswordErrorMessage = LanguageProvider.Get(TextType.ErrorPasswordLengthInvalid);
                    }

                    if (!Password.Any(char.IsUpper))
                    {
                        PasswordValid = false;
                        PasswordError = true;
                        // A newline is added only between messages, so the text never starts with
                        // a blank line.
                        if (PasswordErrorMessage.Length > 0)
                        {
                            PasswordErrorMessage += Environment.NewLine;
                        }

                        PasswordErrorMessage += LanguageProvider.Get(TextType.ErrorNoUpperCase);
                    }
                    if (!Password.Any(char.IsLower))
                    {
                        PasswordValid = false;
                        PasswordError = true;

                        if (PasswordErrorMessage.Length > 0)
                        {
                            PasswordErrorMessage += Environment.NewLine;
                        }
                        PasswordErrorMessage += LanguageProvider.Get(TextType.ErrorNoLowerCase);
                    }
                    if (!Password.Any(char.IsDigit))
                    {
                        PasswordValid = false;
                        PasswordError = true;
                        if (PasswordErrorMessage.Length > 0)
                        {
                            PasswordErrorMessage += Environment.NewLine;
                        }
                        PasswordErrorMessage += LanguageProvider.Get(TextType.ErrorNoNumberCase);
                    }
                }
                else
                {
                    // This path is taken when the password matches the regex or is empty; an empty
                    // password stays invalid but shows no error.
                    PasswordError = false;
                }
                // Both fields must be valid; PasswordConfirmValid keeps whatever the last check
                // set.
                FormValid = PasswordValid && PasswordConfirmValid;
            });
            PasswordConfirmChangedCommand = ReactiveCommand.Create(() =>
            {

                // The confirmation is valid only when it is non-empty and equal to the password;
                // for example, "Abcdefg1" against "Abcdefg2" gives invalid with the mismatch
                // message.
                PasswordConfirmValid = !string.IsNullOrEmpty(PasswordConfirm) && Password == PasswordConfirm;
                if (!PasswordConfirmValid && !string.IsNullOrEmpty(PasswordConfirm) && PasswordConfirm.Length > 0)
                {

                    if (Password != PasswordConfirm)
                    {
                        PasswordConfirmValid = false;
                        PasswordConfirmError = true;
                        PasswordConfirmErrorMessage = LanguageProvider.Get(TextType.PasswordsDoNotMatch);
                    }
                }
                else
                {
                    PasswordConfirmError = false;
                }

                FormValid = PasswordValid && PasswordConfirmValid;
            });
        }

        [Reactive]
        public string Password { get; set; }

        [Reactive]
        public bool PasswordValid { get; set; }

        [Reactive]
        public bool PasswordError { get; set; }

        [Reactive]
        public string PasswordErrorMessage { get; set; }

        [Reactive]
        public string PasswordConfirm { get; set; }

        [Reactive]
        public bool PasswordConfirmValid { get; set; }

        [Reactive]
        public bool PasswordConfirmError { get; set; }

        [Reactive]
        public string PasswordConfirmErrorMessage { get; set; }

        [Reactive]
        public bool FormValid { get; set; }

        [Reactive]
        public bool Running { get; set; }

        [Reactive]
        public bool HidePassword { get; set; }

        [Reactive]
        public bool HidePassword2 { get; set; }

        public System.Windows.Input.ICommand NextCommand { get; }

        public System.Windows.Input.ICommand HidePasswordCommand { get; }
        public System.Windows.Input.ICommand HidePassword2Command { get; }
        public System.Windows.Input.ICommand PrivacyPolicyHyperLinkCommand { get; }
        public System.Windows.Input.ICommand TermsOfServiceHyperLinkCommand { get; }

        public System.Windows.Input.ICommand PasswordChangedCommand { get; }

        public System.Windows.Input.ICommand PasswordConfirmChangedCommand { get; }

        /// <summary>
        /// The lookaheads each require a lowercase letter, an uppercase letter and a digit, and the
        /// body allows only ASCII letters and digits, at least 8 of them.
        /// </summary>
        Regex passwordRegex = new Regex(@"^(?=.*[a-z])(?=.*[A-Z])(?=.*\d)[a-zA-Z\d]{8,}$");
    }
}
