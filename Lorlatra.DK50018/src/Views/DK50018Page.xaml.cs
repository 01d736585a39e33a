/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Lorlatra.DK50018.ViewModels;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DK50018Page : ContentPage
    {
        public DK50018Page()
        {
            // Builds the controls declared in XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
