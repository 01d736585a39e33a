/*
 * Success is 0, so a new RequestResult starts as Success rather than Unknown.
 */
namespace Lorlatra.Layout.Types
{
    public enum RequestResultType
    {
        Success,
        Unknown,
        Timeout,
        Internal,
        NoInternet,
        ServerError,
        Error
    }
}
