/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.ELLAVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfigurationMenuPage : ContentPage
    {
        public ConfigurationMenuPage()
        {
            // Builds the XAML-declared controls; skipping it leaves the page empty.
            InitializeComponent();
        }
    }
}
