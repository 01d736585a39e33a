/*
 * Code-behind whose constructor only loads the page's compiled XAML markup through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SlidersPage : ContentPage
    {
        public SlidersPage()
        {
            InitializeComponent();
        }
    }
}
