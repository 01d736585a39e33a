/*
 * Xamarin.Forms page whose layout comes from compiled XAML; this code-behind only loads it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lorlatra.DK50018.Views;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardAddressPage : ContentPage
    {
        public BoardAddressPage()
        {
            
            // Builds the controls declared in the XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }
    }
}
