/*
 * Xamarin.Forms page whose XAML is compiled at build time; the code-behind only loads it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavHeaderPage : ContentPage
    {
        public NavHeaderPage()
        {
            InitializeComponent();
        }
    }
}
