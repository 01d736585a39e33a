/*
 * A Xamarin.Forms page whose layout comes from compiled XAML, with no extra behavior in code.
 */
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignalConfigurationPage : ContentPage
    {
        public SignalConfigurationPage()
        {
            // Builds the XAML-defined elements; any code using them must come after this call.
            InitializeComponent();
        }
    }
}
