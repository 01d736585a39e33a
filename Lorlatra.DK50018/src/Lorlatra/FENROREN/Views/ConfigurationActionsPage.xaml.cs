/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.FENROREN.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ConfigurationActionsPage : ContentPage
	{
		public ConfigurationActionsPage()
		{
			// Builds the XAML-declared controls; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
