/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time; the constructor just
 * builds that layout.
 */
using System.Reactive.Disposables;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Board.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanPage : ContentPage
    {
        public ScanPage()
        {
            InitializeComponent();
        }
    }
}
