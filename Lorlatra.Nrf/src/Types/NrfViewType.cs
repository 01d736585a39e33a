/*
 * Names of the module's pages; ContainerExtentions uses each member's name as its navigation key.
 */
namespace Lorlatra.Nrf.Types
{
    public enum NrfViewType
    {
        Navigation,

        Main,

        UpdateFirmware,
    }
}
