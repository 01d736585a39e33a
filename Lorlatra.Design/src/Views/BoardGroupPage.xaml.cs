/*
 * Code-behind for a page whose XAML is compiled at build time; the constructor only loads that
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardGroupPage : ContentPage
    {
        public BoardGroupPage()
        {
            InitializeComponent();
        }
    }
}
