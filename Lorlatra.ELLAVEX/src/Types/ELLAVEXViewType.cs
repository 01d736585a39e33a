/*
 * Lists the app's views; only Navigation is set explicitly, so the others count up from one.
 */
namespace Lorlatra.ELLAVEX.Types
{
    public enum ELLAVEXViewType
    {
        Navigation = 0,
        MainPage,
        ConfigurationMenu,
        Settings,
        NewAutomation,
        SavedAutomations,
        SavedAutomationsMenu,
        Help,
        ELLAVEX
    }
}
