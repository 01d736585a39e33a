/*
 * Declares asynchronous account operations, each returning its typed payload wrapped in a
 * RequestResult.
 */
using Lorlatra.Common.FormModels;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.FormModels;
using System.Threading.Tasks;

namespace Lorlatra.Auth.Services
{
    public interface IAuthService
    {
        Task<RequestResult<EmailExistModel>> CheckExist(string email);

        Task<RequestResult<SigninResult>> Login(UserSigninForm form);

        Task<RequestResult<EmailResetModel>> ResetPassword(EmailResetForm form);

        Task<RequestResult<Common.Models.UserModel>> CreateAccount(UserSignupForm form);

        /// <summary>
        /// Identifies the account by a user token string rather than by a form.
        /// </summary>
        Task<RequestResult<AccountRemoveResult>> RemoveAccount(string userToken);
    }
}
