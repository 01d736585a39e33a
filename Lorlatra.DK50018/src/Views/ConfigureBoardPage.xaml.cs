/*
 * Code-behind for a Xamarin.Forms page whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfigureBoardPage : ContentPage
    {
        public ConfigureBoardPage()
        {
            // Builds the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
