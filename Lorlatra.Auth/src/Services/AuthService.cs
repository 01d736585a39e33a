/*
 * Wraps the sign-up and sign-in endpoints of the cloud host. Each method builds a relative URL,
 * sends a GET or POST through ICloudHost and returns the RequestResult. Apart from the injected
 * host the class keeps no state.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.State;
using Lorlatra.Layout.MarkupExtension;
using Prism.Navigation;
using Prism.Ioc;
using Lorlatra.Layout.FormModels;
using Lorlatra.Common.FormModels;
using Lorlatra.Layout.Core;
using Lorlatra.Common.Types;
using Lorlatra.Common.Models;

namespace Lorlatra.Auth.Services
{
    public class AuthService : IAuthService
    {
        ICloudHost CloudHost { get; }
        public AuthService(ICloudHost cloudHost)
        {
            CloudHost = cloudHost;
        }

        public async Task<RequestResult<EmailExistModel>> CheckExist(string email)
        {
            // The email becomes a path segment of the request URL.
            var url = $"signup/try/{email}";
            return await CloudHost.GetAsync<EmailExistModel>(url);
        }

        public async Task<RequestResult<SigninResult>> Login(UserSigninForm form)
        {
            var url = $"signin/";
            return await CloudHost.PostAsync<UserSigninForm, SigninResult>(form, url);
        }

        public async Task<RequestResult<EmailResetModel>> ResetPassword(EmailResetForm form)
        {
            var url = $"signin/resetPassword";
            // This is the only call here that passes a third argument to PostAsync.
            return await CloudHost.PostAsync<EmailResetForm, EmailResetModel>(form, url, 12000);
        }

        public async Task<RequestResult<UserModel>> CreateAccount(UserSignupForm form)
        {
            var uri = $"signup/create/";
            // The server answers with a Guid, which is repackaged as a UserModel whose only set
            // field is Id; the result code is copied across unchanged.
            var result = await CloudHost.PostAsync<UserSignupForm, System.Guid>(form, uri);
            return new RequestResult<UserModel>()
            {
                Result = result.Result,
                Value = new UserModel() { Id = result.Value }
            };
        }

        public async Task<RequestResult<AccountRemoveResult>> RemoveAccount(string userToken)
        {
            var uri = $"signup/remove?userToken={userToken}";
            // The token travels in the query string, so the body is an empty string.
            return await CloudHost.PostAsync<string, AccountRemoveResult>("", uri);
        }


    }
}
