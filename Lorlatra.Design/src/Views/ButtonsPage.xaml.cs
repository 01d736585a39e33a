/*
 * Code-behind for a page whose XAML is compiled at build time; construction only loads the markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ButtonsPage : ContentPage
    {
        public ButtonsPage()
        {
            InitializeComponent();
        }
    }
}
