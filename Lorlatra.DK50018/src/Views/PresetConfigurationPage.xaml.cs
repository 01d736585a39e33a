/*
 * Xamarin.Forms page whose constructor loads its compiled XAML layout and then runs the
 * address-section setup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PresetConfigurationPage : ContentPage
    {
        public PresetConfigurationPage()
        {
            // InitializeComponent builds the elements declared in the XAML, so it has to run
            // before any code that touches them.
            InitializeComponent();
            InitAddressesSection();
        }

        private void InitAddressesSection()
        {
            for (int i = 0; i < 16; i++)
            {
            }
        }

        private void InitAddressButtons()
        {
        }
        private void InitSignalButtons()
        {
        }
    }
}
