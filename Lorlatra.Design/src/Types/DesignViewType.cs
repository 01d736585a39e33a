/*
 * Names the design views, such as navigation, buttons, entries, sliders and settings.
 */
namespace Lorlatra.Design.Types
{
    public enum DesignViewType
    {
        Main,
        Navigation,
        Buttons,
        Entries,
        BoardGroup,
        SliderList,
        ScanList,
        Settings,
        Header,
        Sliders,
        NavHeader,
        SelectAddresses
    }
}
