using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.ELLAVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// The page RegisterNavigation names as ELLAVEX.MainPage; its view model has no state or
        /// commands, so the page shows only its title.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
