/*
 * Four configuration modes with explicit values 0 through 3.
 */
namespace Lorlatra.DK50018.Types
{
    public enum ConfigurationType
    {
        Preset = 0,
        Custom = 1,
        Expert = 2,
        Adjust = 3,
    }
}
