/*
 * A single ReactiveCommand takes an AppEventType and drives the dispatcher, the settings and
 * navigation in response. It reads CurrentUser from the shared IAuthState. For that reason,
 * whoever raises SignIn or AccountSignedIn must set CurrentUser first, as the password step of
 * sign-up does.
 */
using Lorlatra.Auth.Extentions;
using Lorlatra.Auth.Services;
using Lorlatra.Auth.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using System;
using System.Reactive;
using System.Threading.Tasks;

namespace Lorlatra.Auth.State
{
    /// <summary>
    /// Maps app events: start and resume connect, sleep disconnects, a sign-in keeps the user in the
    /// settings, and every other event goes to the main page.
    /// </summary>
    public class AuthAppEvent : IAppEvent
    {
        public System.Windows.Input.ICommand OnEvent { get; }
        public AuthAppEvent(INavigationService navigation, IAppDispatcher appDispatcher, ISettings settings, IAuthState auth)
        {
            // The async lambda's Task is only the command's result value, so Execute returns
            // before the navigation finishes.
            OnEvent = ReactiveCommand.Create<AppEventType, Task>(async e =>
            {
                switch (e)
                {
                    case AppEventType.Start:
                    case AppEventType.Resume:
                        appDispatcher.Start();
                        break;
                    // Sleep stops the dispatcher and, unlike the other events, does not navigate.
                    case AppEventType.Sleep:
                        appDispatcher.Stop();
                        break;
                    case AppEventType.AccountSignedIn:
                    case AppEventType.SignIn:
                        settings.SignIn(auth.CurrentUser);
                        appDispatcher.OnSignIn();
                        // Jumping to default makes a sign-in also navigate to the main page after
                        // recording the user.
                        goto default;
                    default:
                        {
                            await navigation.NavigateAsync(AuthViewType.Main);
                        }
                        break;
                }
            });
        }
    }
}
