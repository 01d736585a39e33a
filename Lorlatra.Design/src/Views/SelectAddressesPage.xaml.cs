/*
 * Xamarin.Forms page code-behind whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectAddressesPage : ContentPage
    {
        public SelectAddressesPage()
        {
            // Builds the XAML-declared controls; they are unavailable until this runs.
            InitializeComponent();
        }
    }
}
