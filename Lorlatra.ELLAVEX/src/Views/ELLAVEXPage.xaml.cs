using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml.Diagnostics;

namespace Lorlatra.ELLAVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ELLAVEXPage : ContentPage
    {
        /// <summary>
        /// Layout and bindings live in ELLAVEXPage.xaml; its data context must expose IsBusy,
        /// Status, Action and the commands.
        /// </summary>
        public ELLAVEXPage()
        {
            // Compiled XAML builds the controls here; nothing on the page exists before this call
            // returns.
            InitializeComponent();
        }
    }
}
