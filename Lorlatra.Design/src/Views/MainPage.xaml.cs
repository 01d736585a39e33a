/*
 * Xamarin.Forms page code-behind; its layout comes entirely from the paired XAML.
 */
using Xamarin.Forms;

namespace Lorlatra.Design.Views
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
