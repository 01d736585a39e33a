/*
 * Backs the auth entry page with two navigation commands. Sign-in only navigates, while sign-up
 * first seeds the shared auth state that the later sign-up pages fill in.
 */
using System;
using System.Windows.Input;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using Lorlatra.Auth.State;
using Lorlatra.Auth.Types;
using Lorlatra.Auth.Extentions;
using Lorlatra.Common.FormModels;

namespace Lorlatra.Auth.ViewModels
{
    public class MainPageViewModel : Layout.ViewModels.ViewModel
    {
        public MainPageViewModel(INavigationService navigationService, IAuthState auth)
            : base(navigationService)
        {
            SignInCommand = ReactiveCommand.Create(async () => {
                await navigationService.NavigateAsync(AuthViewType.SignIn);
            });

            SignUpCommand = ReactiveCommand.Create(async () => {
                // A new form replaces any form left from an earlier attempt, so the steps after
                // this one write into a new form.
                auth.SignupUser = new UserSignupForm();
                await navigationService.NavigateAsync(AuthViewType.SignupName);
            });
        }

        public ICommand SignInCommand { get; }
        public ICommand SignUpCommand { get; }
    }
}
