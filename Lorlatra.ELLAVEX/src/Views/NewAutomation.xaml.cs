/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Lorlatra.ELLAVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewAutomation : ContentPage
    {
        public NewAutomation()
        {
            // Builds the page's controls from its XAML.
            InitializeComponent();
        }
    }
}
