/*
 * Xamarin Forms page whose layout is declared in XAML; this code only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ReactiveUI;
using Prism.Navigation;
using Lorlatra.Design.Controls;

namespace Lorlatra.Board.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardsPage : ContentPage
    {
        public BoardsPage()
        {
            // Builds the controls declared in XAML; without this call the page shows none of them.
            InitializeComponent();
        }
    }
}
