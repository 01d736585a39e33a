/*
 * Xamarin.Forms page whose layout comes from compiled XAML, with no added logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchConfigurationPage : ContentPage
    {
        public SwitchConfigurationPage()
        {
            // Builds the XAML-declared controls and layout.
            InitializeComponent();
        }
    }
}
