/*
 * Code-behind for a Xamarin.Forms page; its constructor only loads the XAML-defined layout.
 */
using Xamarin.Forms;

namespace Lorlatra.Board.Views
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
