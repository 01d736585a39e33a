/*
 * Built-in default cloud API base address, used by GadgetSettings.HostApi when none is stored.
 */
namespace Lorlatra.Layout.Core.Settings
{
    public class GadgetEnvironment
    {
        public const string HostApi = "https://cloud-api.example/";
    }
}
