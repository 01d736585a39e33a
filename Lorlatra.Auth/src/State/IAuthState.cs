/*
 * Holds settable auth state: the current user's info and a pending signup form.
 */
using Lorlatra.Common.FormModels;
using Lorlatra.Common.Models;

namespace Lorlatra.Auth.State
{
    public interface IAuthState
    {
        //  User
        UserInfoModel CurrentUser { get; set; }
        UserSignupForm SignupUser { get; set; }
    }
}
