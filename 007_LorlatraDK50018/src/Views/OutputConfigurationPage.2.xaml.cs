using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OutputConfigurationPage : ContentPage
    {
    }
}
