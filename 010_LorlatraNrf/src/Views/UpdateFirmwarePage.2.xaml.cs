using Lorlatra.Nrf.NrfDfu.Dfu;
using Xamarin.Forms;

namespace Lorlatra.Nrf.Views
{
    public partial class UpdateFirmwarePage : ContentPage
    {
        /// <summary>
        /// Loads the page layout defined in XAML.
        /// </summary>
        public UpdateFirmwarePage()
        {
            InitializeComponent();
        }
    }
}
