/*
 * Builds the header from its XAML, then requests a 60-unit main grid height on displays at most
 * 750 pixels wide.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HeaderControl : Grid
	{
		#region Constructors
		public HeaderControl()
		{
			// Runs first because it assigns MainGrid, which the width check below uses.
			InitializeComponent();

			if (DeviceDisplay.MainDisplayInfo.Width <= 750)
			{
				MainGrid.HeightRequest = 60;
			}
		}
        #endregion
    }
}
