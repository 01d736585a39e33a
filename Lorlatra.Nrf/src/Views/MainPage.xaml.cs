using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Nrf.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Loads the page layout defined in XAML.
        /// The page sets no BindingContext; ScanBoardsCommand resolves against whatever context is
        /// assigned.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
