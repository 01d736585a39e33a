/*
 * A Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Board.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpdateFirmwarePage : ContentPage
	{
		public UpdateFirmwarePage()
		{
			// Builds the page's XAML-declared controls; must run before they are accessed.
			InitializeComponent ();
		}
	}
}
