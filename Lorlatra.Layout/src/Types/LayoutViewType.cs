/*
 * The two layout view kinds: Navigation and Main.
 */
namespace Lorlatra.Layout.Types
{
    public enum LayoutViewType
    {
        Navigation,
        Main
    }
}
