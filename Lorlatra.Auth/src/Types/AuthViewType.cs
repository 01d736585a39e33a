/*
 * Enumerates the auth views, with signup split into separate email, name and password steps.
 */
namespace Lorlatra.Auth.Types
{
    public enum AuthViewType
    {
        Navigation,
        Main,
        SignIn,
        SignupPassword,
        SignupEmail,
        ResetPassword,
        SignupName
    }
}
