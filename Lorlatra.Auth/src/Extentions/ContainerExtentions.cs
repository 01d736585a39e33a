/*
 * Registers the auth module's services and pages with the Prism container. Each page is registered
 * under a key built from ModuleType.Auth and the name of an AuthViewType member.
 * RegisterNavigation adds the navigation and main pages and then calls RegisterAuth. RegisterAuth
 * adds the shared auth state and the auth service as singletons, plus the sign-in, reset-password
 * and three sign-up pages. The two private overloads turn the enum value into a string with
 * ToString and hand it to the Layout module's registration, so renaming an enum member changes the
 * page's key.
 */
using Lorlatra.Auth.ViewModels;
using Lorlatra.Auth.Views;
using Lorlatra.Layout.Extentions;
using Prism.Ioc;
using Prism.Navigation;
using Lorlatra.Auth.Types;
using Lorlatra.Common.Types;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lorlatra.Auth.Services;
using Lorlatra.Auth.State;

namespace Lorlatra.Auth.Extentions
{
    public static class ContainerExtentions
    {
        internal static void RegisterNavigation(this IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<NavigationPage>(AuthViewType.Navigation);
            containerRegistry.RegisterForNavigation<MainPage, MainPageViewModel>(AuthViewType.Main);
            // RegisterAuth is public and can also be called on its own; calling it here means
            // RegisterNavigation registers both sets.
            containerRegistry.RegisterAuth();
        }

        public static void RegisterAuth(this IContainerRegistry containerRegistry)
        {
            // As singletons, one AuthState is shared by every view model that takes IAuthState,
            // which is how the sign-up pages pass the form from step to step.
            containerRegistry.RegisterSingleton<IAuthState, AuthState>();
            containerRegistry.RegisterSingleton<IAuthService, AuthService>();
            containerRegistry.RegisterForNavigation<SignInPage, SignInViewModel>(AuthViewType.SignIn);
            containerRegistry.RegisterForNavigation<ResetPasswordPage, ResetPasswordViewModel>(AuthViewType.ResetPassword);
            containerRegistry.RegisterForNavigation<UserNamePage, UserNameViewModel>(AuthViewType.SignupName);
            containerRegistry.RegisterForNavigation<UserEmailPage, UserEmailViewModel>(AuthViewType.SignupEmail);
            containerRegistry.RegisterForNavigation<UserPasswordPage, UserPasswordViewModel>(AuthViewType.SignupPassword);
        }

        static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, AuthViewType view) where TView : Page
        {
            // The full class name is needed because this class has the same name, and unqualified
            // lookup would find these private overloads first.
            Lorlatra.Layout.Extentions.ContainerExtentions.RegisterForNavigation<TView>(containerRegistry, ModuleType.Auth, view.ToString());

        }

        static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, AuthViewType view)
            where TView : Page
            where TViewModel : class
        {
            Lorlatra.Layout.Extentions.ContainerExtentions.RegisterForNavigation<TView, TViewModel>(containerRegistry, ModuleType.Auth, view.ToString());
        }
    }
}
