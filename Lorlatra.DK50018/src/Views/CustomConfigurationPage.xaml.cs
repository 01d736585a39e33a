/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomConfigurationPage : ContentPage
    {
        public CustomConfigurationPage()
        {
            // Builds the XAML layout; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
