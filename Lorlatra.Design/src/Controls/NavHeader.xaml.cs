/*
 * Loads the header grid from its XAML, then sets its inner grid's height to 60 on narrow displays.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace Lorlatra.Design.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NavHeader : Grid
	{
		public NavHeader()
		{
			InitializeComponent();

			// Essentials reports display width in physical pixels, so whether this applies also
			// depends on screen density.
			if (DeviceDisplay.MainDisplayInfo.Width <= 750)
			{

				MainGrid.HeightRequest = 60;
			}

		}
	}
}
