/*
 * Holds the signed-in user and the sign-up form being filled in, shared as a singleton across the
 * auth pages.
 */
using System.Reactive.Subjects;
using Lorlatra.Common.FormModels;
using Lorlatra.Common.Models;
using Lorlatra.Layout.State;

namespace Lorlatra.Auth.State
{
    public class AuthState : IAuthState
    {
        public UserInfoModel CurrentUser { get; set; }

        public UserSignupForm SignupUser { get; set; }
    }
}
