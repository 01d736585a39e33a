/*
 * A ListView subclass whose layout comes from build-time-compiled XAML, loaded by its constructor.
 */
using System.Reactive.Linq;
using Prism.Services;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanList : ListView
    {
        public ScanList()
        {
            // Without this call, none of the XAML markup is applied.
            InitializeComponent();
        }

    }
}
