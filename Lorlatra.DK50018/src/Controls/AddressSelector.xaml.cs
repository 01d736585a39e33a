/*
 * Code-behind for a XAML control whose markup is compiled at build time and loaded when the
 * control is constructed.
 */
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressSelector
    {
        public AddressSelector()
        {
            InitializeComponent();
        }
    }
}
