using Lorlatra.Nrf.NrfDfu.Dfu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Nrf.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateFirmwarePage : ContentPage
    {
        /// <summary>
        /// Loads the page layout defined in XAML.
        /// Code-behind only loads XAML; state and commands come from the bound view model.
        /// </summary>
        public UpdateFirmwarePage()
        {
            // Compiled XAML, so binding markup errors surface at build time.
            InitializeComponent();
        }
    }
}
