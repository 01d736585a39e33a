/*
 * Cloud reachability as reported by CloudHost.Status: not yet known, on or off.
 */
namespace Lorlatra.Layout.Types
{
    public enum CloudStatusType
    {
        Unknown,
        On,
        Off
    }
}
