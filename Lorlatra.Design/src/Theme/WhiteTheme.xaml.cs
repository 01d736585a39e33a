/*
 * Exposes the white theme's XAML resource dictionary through a lazily created shared instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WhiteTheme : ResourceDictionary
    {

        private static WhiteTheme instance;
        public static WhiteTheme Instance
        {
            get
            {
                // Created on first access; every later call returns that same dictionary.
                if (instance == null)
                {
                    instance = new WhiteTheme();
                }
                return instance;
            }
        }



        public WhiteTheme()
        {
          // Loads the resources declared in the matching XAML file.
          InitializeComponent();
        }
    }
}
