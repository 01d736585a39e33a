/*
 * A Button whose look comes from its XAML, which InitializeComponent loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LightButton : Button
    {

        public LightButton()
        {
            InitializeComponent();
        }
    }
}
