/*
 * Code-behind for a Xamarin.Forms page whose layout is compiled from XAML at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DecoderAddressPage : ContentPage
    {
        public DecoderAddressPage()
        {
            // Loads the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
