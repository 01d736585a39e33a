/*
 * Code-behind that only loads the page's XAML-defined layout.
 */
using Xamarin.Forms;

namespace Lorlatra.Auth.Views
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
