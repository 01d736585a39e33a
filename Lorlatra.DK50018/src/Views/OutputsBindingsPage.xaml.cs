/*
 * Xamarin Forms page whose content and behavior come entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OutputsBindingsPage : ContentPage
    {
        public OutputsBindingsPage()
        {
            // Loads the XAML-defined controls and assigns their named fields.
            InitializeComponent();
        }
    }
}
