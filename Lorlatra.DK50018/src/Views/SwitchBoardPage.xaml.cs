/*
 * Code-behind for a Xamarin.Forms content page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchBoardPage : ContentPage
    {
        public SwitchBoardPage()
        {
            // Loads the XAML-defined controls; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
