/*
 * Keys for the stored settings: gadget id, theme and language.
 */
namespace Lorlatra.Layout.Types
{
    public enum SettingType
    {
        GadgetId,
        Theme,
        Language
    }
}
