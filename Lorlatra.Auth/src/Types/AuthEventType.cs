/*
 * Names the two outcomes of registration: canceled or account registered.
 */
namespace Lorlatra.Auth.Types
{
    public enum AuthEventType
    {
        RegistrationCanceled,
        AccountRegistered
    }
}
