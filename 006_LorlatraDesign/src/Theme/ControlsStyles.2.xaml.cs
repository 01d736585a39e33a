using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlsStyles : ResourceDictionary
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ControlsStyles()
        {
        }
    }
}
