/*
 * Code-behind for a Xamarin.Forms page built from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressConfigurationPage : ContentPage
    {
        public AddressConfigurationPage()
        {
            // Builds the XAML-defined controls, so code must touch them only after this call.
            InitializeComponent();
        }
    }
}
