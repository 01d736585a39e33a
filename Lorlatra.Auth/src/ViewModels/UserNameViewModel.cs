/*
 * Handles the first sign-up step, which collects a first and a last name. Each name is validated
 * by its own changed command. A name is valid at three or more characters, and an error is flagged
 * only for a non-empty name that is too short, so an empty field shows no error. Each command
 * recomputes FormValid from both flags. The other flag keeps whatever value its own command last
 * set. Next writes both names into the shared auth.SignupUser and navigates to the email step.
 * Close raises AppEventType.Close, which AuthAppEvent handles by going to the main page.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using Lorlatra.Common.FormModels;
using Lorlatra.Auth.Extentions;
using Lorlatra.Auth.State;
using Lorlatra.Auth.Types;
using Lorlatra.Layout.Types;

namespace Lorlatra.Auth.ViewModels
{
    public class UserNameViewModel : ViewModel
    {
        private const int MIN_NAME_LENGTH = 3;

        public UserNameViewModel(INavigationService navigationService, IAppEvent appEvent, IAuthState auth)
            : base(navigationService)
        {
            Title = LanguageProvider.Get(TextType.SignUp);
            CanBack = true;
            CanClose = true;
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Close);
            });
            // SignupUser is not created here, so it must already be set in the shared state when
            // Next runs.
            NextCommand = ReactiveCommand.Create(async () =>
            {
                auth.SignupUser.FirstName = FirstName;
                auth.SignupUser.LastName = LastName;
                await _navigationService.NavigateAsync(AuthViewType.SignupEmail);
            });
            FirstNameChangedCommand = ReactiveCommand.Create(() =>
            {
                // For example, "Al" gives invalid with the error message shown, "Alex" gives
                // valid, and an empty or null name gives invalid with no error.
                FirstNameValid = !string.IsNullOrEmpty(FirstName) && FirstName.Length >= MIN_NAME_LENGTH;
                if (!FirstNameValid && !string.IsNullOrEmpty(FirstName) && FirstName.Length > 0)
                {
                    FirstNameError = true;
                    if (FirstName.Length < MIN_NAME_LENGTH)
                    {
                        FirstNameErrorMessage = LanguageProvider.Get(TextType.ErrorNameInvalid);
                    }
                }
                else
                {
                    // Empty names and valid names both clear the error flag.
                    FirstNameError = false;
                }

                // Only FirstNameValid changed here; LastNameValid keeps the value from the last
                // LastNameChangedCommand.
                FormValid = FirstNameValid && LastNameValid;
            });
            LastNameChangedCommand = ReactiveCommand.Create(() =>
            {
                // The same three-character rule as the first name, with its own error text.
                LastNameValid = !string.IsNullOrEmpty(LastName) && LastName.Length >= MIN_NAME_LENGTH;
                if (!LastNameValid && !string.IsNullOrEmpty(LastName) && LastName.Length > 0)
                {
                    LastNameError = true;
                    if (LastName.Length < MIN_NAME_LENGTH)
                    {
                        LastNameErrorMessage = LanguageProvider.Get(TextType.ErrorLastNameInvalid);
                    }
                }
                else
                {
                    LastNameError = false;
                }

                FormValid = FirstNameValid && LastNameValid;
            });
        }

        public UserSignupForm User { get; set; }

        /// <summary>
        /// [Reactive] makes Fody weave change notification into the property, so bindings see each
        /// assignment from the commands.
        /// </summary>
        [Reactive]
        public string FirstName { get; set; }

        [Reactive]
        public bool FirstNameValid { get; set; }

        [Reactive]
        public bool FirstNameError { get; set; }

        [Reactive]
        public string FirstNameErrorMessage { get; set; }

        [Reactive]
        public string LastName { get; set; }

        [Reactive]
        public bool LastNameValid { get; set; }

        [Reactive]
        public bool LastNameError { get; set; }

        [Reactive]
        public string LastNameErrorMessage { get; set; }

        [Reactive]
        public bool FormValid { get; set; }

        public System.Windows.Input.ICommand NextCommand { get; }
        public System.Windows.Input.ICommand FirstNameChangedCommand { get; }
        public System.Windows.Input.ICommand LastNameChangedCommand { get; }
    }
}
