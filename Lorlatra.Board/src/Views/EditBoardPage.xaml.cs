/*
 * Code-behind for a Xamarin.Forms page whose controls are declared in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Board.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditBoardPage : ContentPage
    {
        public EditBoardPage()
        {
            // Builds the XAML controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
