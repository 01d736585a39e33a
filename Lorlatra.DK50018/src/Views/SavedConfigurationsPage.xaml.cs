/*
 * Xamarin.Forms page code-behind whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SavedConfigurationsPage : ContentPage
    {
        public SavedConfigurationsPage()
        {
            // Creates the controls declared in XAML; they cannot be used before this runs.
            InitializeComponent();
        }
    }
}
