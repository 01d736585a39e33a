/*
 * Code-behind for a Button whose appearance is defined in compiled XAML loaded by the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkButton : Button
    {
        public DarkButton()
        {
            InitializeComponent();
        }
    }
}
