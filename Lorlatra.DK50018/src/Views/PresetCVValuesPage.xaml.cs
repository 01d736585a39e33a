/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PresetCVValuesPage : ContentPage
    {
        public PresetCVValuesPage()
        {
            // Creates the XAML-defined controls, which must exist before any code uses them.
            InitializeComponent();
        }
    }
}
