/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainSwitchBoardPage : ContentPage
    {
        public MainSwitchBoardPage()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
