/*
 * Applies the app's resource dictionaries: a color theme (DarkBlueTheme when the OS reports dark,
 * WhiteTheme otherwise), followed by ControlsStyles. InitTheme adds them once and subscribes to
 * RequestedThemeChanged, so later OS theme changes rebuild the set. SetTheme rebuilds it for a
 * chosen theme the same way.
 */
using Lorlatra.Design.Theme;
using Xamarin.Forms;

namespace Lorlatra.Layout.Extentions
{
    public static class ThemeExtention
    {
        public static void InitTheme(this Application app)
        {
            // Each call adds another subscription, so InitTheme should run once, or every theme
            // change is applied more than once.
            Application.Current.RequestedThemeChanged += Current_RequestedThemeChanged;
            if (Application.Current.RequestedTheme == OSAppTheme.Dark)
            {
                app.Resources.MergedDictionaries.Add(new DarkBlueTheme());
            }
            else
            {
                app.Resources.MergedDictionaries.Add(new WhiteTheme());
            }
            // ControlsStyles is added after the color theme, the same order ChangeTheme rebuilds.
            app.Resources.MergedDictionaries.Add(new ControlsStyles());
        }

        private static void Current_RequestedThemeChanged(object sender, AppThemeChangedEventArgs e)
        {
            ChangeTheme(e.RequestedTheme);
        }

        public static void SetTheme(this Application app, OSAppTheme theme)
        {
            ChangeTheme(theme);
        }

        private static void ChangeTheme(OSAppTheme theme)
        {
            // Uses Application.Current rather than a passed application, so it acts on whichever
            // application is current.
            var mergedDictionaries = Application.Current.Resources.MergedDictionaries;
            if (mergedDictionaries != null)
            {
                // Clears every merged dictionary, including any merged elsewhere, before adding
                // the theme and styles again.
                mergedDictionaries.Clear();

                if (theme == OSAppTheme.Dark)
                {
                    mergedDictionaries.Add(new DarkBlueTheme());
                }
                else
                {
                    mergedDictionaries.Add(new WhiteTheme());
                }
                mergedDictionaries.Add(new ControlsStyles());
            }
        }
    }
}
