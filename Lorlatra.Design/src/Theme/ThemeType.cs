/*
 * Names the two visual themes, a light White and a Dark.
 */
namespace Lorlatra.Design.Theme
{
    public enum ThemeType
    {
        White,
        Dark
    }
}
