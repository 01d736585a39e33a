/*
 * Logging sink that takes one message string per call.
 */
namespace Lorlatra.Layout.Core
{
    public interface ILogger
    {
        void Log(string message);
    }
}
