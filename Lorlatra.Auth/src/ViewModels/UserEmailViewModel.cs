/*
 * Runs the email step of sign-up, where the user types an address twice. The first entry is
 * checked against the pattern and then against the server for an existing account, and the second
 * must match it. Both change commands are invoked by the view, and each recomputes FormValid from
 * EmailValid and EmailConfirmValid. NextCommand copies the email into the shared sign-up form
 * created by the main page's sign-up command, then moves to the password step. Closing raises a
 * registration-canceled app event.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;
using TextType = Lorlatra.Layout.Types.TextType;
using System.Text.RegularExpressions;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.State;
using Lorlatra.Auth.State;
using Lorlatra.Auth.Services;
using Lorlatra.Common.FormModels;
using Lorlatra.Auth.Types;
using Lorlatra.Auth.Extentions;

namespace Lorlatra.Auth.ViewModels
{
    public class UserEmailViewModel : Layout.ViewModels.ViewModel
    {
        Regex emailRegex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,4})+)$");

        [Reactive]
        public string Email { get; set; }
        [Reactive]
        public bool EmailValid { get; set; }
        [Reactive]
        public bool EmailError { get; set; }
        [Reactive]
        public string EmailErrorMessage { get; set; }
        [Reactive]
        public string EmailConfirm { get; set; }
        [Reactive]
        public bool EmailConfirmValid { get; set; }
        [Reactive]
        public bool EmailConfirmError { get; set; }
        [Reactive]
        public string EmailConfirmErrorMessage { get; set; }
        [Reactive]
        public bool FormValid { get; set; }
        private Task EmailCheckTask { get; set; }

        public ICommand NextCommand { get; }
        public ICommand EmailChangedCommand { get; }
        public ICommand ConfirmEmailChangedCommand { get; }

        public UserEmailViewModel(INavigationService navigationService, IAppEvent appEvent, IAuthService authService, IAuthState auth, IUserDialogs dialogs)
            : base(navigationService)
        {
            Title = LanguageProvider.Get(TextType.SignupEmail);
            CanBack = true;
            CanClose = true;

            // Closing this step raises RegistrationCanceled through the app event and does no
            // navigation here.
            CloseCommand = ReactiveCommand.Create(() => {
                appEvent.OnEvent.Execute(AppEventType.RegistrationCanceled);
            });

            NextCommand = ReactiveCommand.Create(async () => {
                // auth.SignupUser must already hold the form created by the main page's sign-up
                // command. Only Email is set here, and the other fields keep what earlier steps
                // put there.
                auth.SignupUser.Email = Email;
                await _navigationService.NavigateAsync(AuthViewType.SignupPassword);
            });

            EmailChangedCommand = ReactiveCommand.Create(() =>
            {
                // Editing the first email after the confirmation is filled marks the confirmation
                // as mismatched, or valid again once the two match.
                if (!string.IsNullOrEmpty(EmailConfirm) && EmailConfirm.Length > 0 && Email != EmailConfirm)
                {
                    EmailConfirmValid = false;
                    EmailConfirmError = true;
                    EmailConfirmErrorMessage = LanguageProvider.Get(TextType.EmailsMustBeSame);
                }
                else if (!string.IsNullOrEmpty(EmailConfirm))
                {
                    // When the confirmation equals the email, its validity follows the pattern
                    // alone and the mismatch error is cleared.
                    EmailConfirmValid = emailRegex.IsMatch(EmailConfirm);
                    EmailConfirmError = false;
                }

                // Only a non-empty email that fails the pattern is flagged as an error; an empty
                // one is marked invalid.
                if (!(!string.IsNullOrEmpty(Email) && emailRegex.IsMatch(Email)) &&
                    !string.IsNullOrEmpty(Email) && Email.Length > 0)
                {
                    EmailValid = false;
                    EmailError = true;
                    EmailErrorMessage = LanguageProvider.Get(TextType.IncorrectEmail);
                    // FormValid is updated before the early return, so an email that fails the
                    // pattern never waits on the server check.
                    FormValid = EmailValid && EmailConfirmValid;
                    
                    return;
                }
                else if (!string.IsNullOrEmpty(Email))
                {
                    // The server check runs off the UI thread without being awaited; a reply for
                    // an email that has been edited since is dropped.
                    var email = Email;
                    // Until the reply arrives, EmailValid and FormValid keep the values from the
                    // previous edit.
                    Task.Run(async () => {
                        var result = await authService.CheckExist(email);
                        if (email != Email) return;

                        // Only a successful reply saying the address is free makes it valid. A
                        // success with no value, or a reply reporting Exist true, falls through to
                        // the already-exists branch.
                        if (result.Result == RequestResultType.Success && 
                            result.Value?.Exist == false)
                        {
                            EmailValid = true;
                            EmailError = false;
                        }
                        else if (result.Result != RequestResultType.Success &&
                                 result.Value == null)
                        {
                            // A failed request with no value shows the service's error dialog and
                            // also puts the matching text under the field.
                            EmailValid = false;
                            EmailError = true;
                            result.ShowErrorMessage(dialogs);
                            EmailErrorMessage = result.Result.GetErrorMessage();
                        }
                        else
                        {
                            EmailValid = false;
                            EmailError = true;
                            EmailErrorMessage = LanguageProvider.Get(TextType.EmailAlreadyExists);
                        }

                        FormValid = EmailValid && EmailConfirmValid;
                    });
                }
                else
                {
                    // An empty email clears validity but leaves EmailError as it was.
                    EmailValid = false;
                    FormValid = false;
                }
            });

            ConfirmEmailChangedCommand = ReactiveCommand.Create(() =>
            {
                EmailConfirmValid = (!string.IsNullOrEmpty(EmailConfirm) && emailRegex.IsMatch(EmailConfirm) && Email == EmailConfirm);

                // A non-empty confirmation that equals Email but still fails the pattern enters
                // this branch without changing any error flag, so EmailConfirmError keeps its
                // earlier value.
                if (!EmailConfirmValid && !string.IsNullOrEmpty(EmailConfirm) && EmailConfirm.Length > 0)
                {
                    if (Email != EmailConfirm)
                    {
                        EmailConfirmValid = false;
                        EmailConfirmError = true;
                        EmailConfirmErrorMessage = LanguageProvider.Get(TextType.EmailsMustBeSame);
                    }
                }
                else
                {
                    EmailConfirmError = false;
                }

                FormValid = EmailValid && EmailConfirmValid;
            });
        }
    }
}
