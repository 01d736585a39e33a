/*
 * Exposes the dark blue theme's XAML resource dictionary through a lazily created shared instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkBlueTheme : ResourceDictionary
    {

        private static DarkBlueTheme instance;
        public static DarkBlueTheme Instance
        {
            get
            {
                // Created on first access; every later call returns that same dictionary.
                if (instance == null)
                {
                    instance = new DarkBlueTheme();
                }
                return instance;
            }
        }



        /// <summary>
        /// Public, so other code can still create separate instances beside the shared one.
        /// </summary>
        public DarkBlueTheme()
        {
          InitializeComponent();
        }
    }
}
