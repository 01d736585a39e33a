/*
 * Supplies a XAML-compiled resource dictionary of control styles, shared through a lazily built
 * instance or created fresh via the public constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlsStyles : ResourceDictionary
    {
        private static ControlsStyles instance;
        public static ControlsStyles Instance
        {
            get
            {
                // First access builds the dictionary, and later reads return that same object.
                if (instance == null)
                {
                    instance = new ControlsStyles();
                }
                return instance;
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ControlsStyles()
        {
            InitializeComponent();
        }
    }
}
