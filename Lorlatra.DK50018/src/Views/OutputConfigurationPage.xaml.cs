/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Lorlatra.DK50018.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OutputConfigurationPage : ContentPage
    {
        public OutputConfigurationPage()
        {
            // Loads the compiled XAML, so named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
