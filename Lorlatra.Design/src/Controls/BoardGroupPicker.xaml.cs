/*
 * Code-behind for a CollectionView whose content is defined in compiled XAML and loaded when the
 * constructor runs.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardGroupPicker : CollectionView
    {
        public BoardGroupPicker()
        {
            // Loads the compiled XAML markup into this view.
            InitializeComponent();
        }
    }
}
