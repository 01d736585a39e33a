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
    /// Maps app events: start and resume connect, sleep disconnects, and every other event goes to
    /// the main page.
    /// </summary>
    public class AuthAppEvent : IAppEvent
    {
        public System.Windows.Input.ICommand OnEvent { get; }
        public AuthAppEvent(INavigationService navigation, IAppDispatcher appDispatcher)
        {
            OnEvent = ReactiveCommand.Create<AppEventType, Task>(async e =>
            {
                switch (e)
                {
                    case AppEventType.Start:
                    case AppEventType.Resume:
                        appDispatcher.Start();
                        break;
                    case AppEventType.Sleep:
                        appDispatcher.Stop();
                        break;
                    // Close and SignIn both arrive here, so both end on the Main page.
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
