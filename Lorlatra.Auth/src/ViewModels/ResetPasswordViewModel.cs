/*
 * Asks the server to send a password reset mail for one address and reports the outcome in a
 * dialog. Every change to Email recomputes EmailValid, EmailError and FormValid. The command
 * builds an EmailResetForm from the email and the current language, then calls the auth service.
 * It maps each reset result to an alert, and it returns to the previous page only when the service
 * reported success with a value.
 */
using System;
using System.Windows.Input;
using Acr.UserDialogs;
using Lorlatra.Auth.Services;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.FormModels;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;
using TextType = Lorlatra.Layout.Types.TextType;
using System.Text.RegularExpressions;
using Lorlatra.Common.FormModels;
using Lorlatra.Common.Types;

namespace Lorlatra.Auth.ViewModels
{
    public class ResetPasswordViewModel : Layout.ViewModels.ViewModel
    {
        Regex emailRegex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,4})+)$");

        [Reactive]
        public string Email { get; set; }
        [Reactive]
        public bool EmailValid { get; set; }
        [Reactive]
        public bool EmailError { get; set; }
        [Reactive]
        public bool FormValid { get; set; }
        [Reactive]
        public bool Running { get; set; }

        public ICommand ResetPasswordCommand { get; }

        public ResetPasswordViewModel(INavigationService navigationService, IAuthService authService, IUserDialogs dialogs)
            : base(navigationService)
        {
            Title = LanguageProvider.Get(TextType.Password);
            CanBack = true;

            ResetPasswordCommand = ReactiveCommand.Create(async () => {
                // Running blocks a second tap while a request is pending, and every branch below
                // falls through to the reset at the end.
                if (Running) return;
                Running = true;

                var lang = LanguageProvider.Current;
                var model = new EmailResetForm(Email, lang);
                var result = await authService.ResetPassword(model);

                // A null result and a failed result are handled apart: null gets a generic alert,
                // while a failed one shows the service's own error text. A success with a null
                // value also takes the failed branch.
                if (result != null)
                {
                    if (result.Result == RequestResultType.Success && result.Value != null)
                    {
                        if (result.Value.EmailResetResult == EmailResetResult.ResetIsAlreadyRequested)
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.Toomanyrequests), LanguageProvider.Get(TextType.Warning),
                                     LanguageProvider.Get(TextType.Ok));
                        }
                        else if (result.Value.EmailResetResult == EmailResetResult.UserDoesNotExist)
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.EmailNotFound), LanguageProvider.Get(TextType.Warning),
                                     LanguageProvider.Get(TextType.Ok));
                        }
                        else if (result.Value.EmailResetResult == EmailResetResult.NewEmailWasSent)
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.YouWillReceiveAnEmailToChangeYourPassword), "",
                                     LanguageProvider.Get(TextType.Ok));
                        }
                        else
                        {
                            // The server and mail errors land here, and the page still goes back
                            // after the alert.
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.UnknownError), LanguageProvider.Get(TextType.UnknownError),
                                     LanguageProvider.Get(TextType.Ok));
                        }

                        // This line is reached after any of the four alerts, so the page closes
                        // even when the address was unknown or a reset was already pending.
                        await navigationService.GoBackAsync();
                    }
                    else
                    {
                        //Error show msg
                        result.ShowErrorMessage(dialogs);
                    }
                }
                else
                {
                    await dialogs.AlertAsync(LanguageProvider.Get(TextType.UnknownError), LanguageProvider.Get(TextType.UnknownError),
                                LanguageProvider.Get(TextType.Ok));
                }

                Running = false;
            });

            // WhenAnyValue also fires once at subscription with the initial null email, so all
            // three flags start out false.
            this.WhenAnyValue(x => x.Email)
              .Subscribe(y =>
              {
                  EmailValid = (!string.IsNullOrEmpty(Email) && emailRegex.IsMatch(Email));
                  EmailError = (!string.IsNullOrEmpty(Email) && Email.Length > 0 && !EmailValid);
                  FormValid = (EmailValid);
              });
        }
    }
}
