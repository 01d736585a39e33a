/*
 * Xamarin.Forms page whose XAML is compiled at build time; the code-behind adds no behavior.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanListPage : ContentPage
    {
        public ScanListPage()
        {
            InitializeComponent();
        }
    }
}
