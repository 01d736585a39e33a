/*
 * Member names serve as navigation keys, so renaming one changes its route.
 */
namespace Lorlatra.Types
{
    public enum LorlatraViewType
    {
        Navigation,
        Main,
        Settings,
        MainSwitchBoard,
    }
}
