using Xamarin.Forms;

namespace Lorlatra.Nrf.Views
{
	public partial class MainPage : ContentPage
	{
		/// <summary>
		/// Loads the page layout defined in XAML.
		/// </summary>
		public MainPage()
		{
			InitializeComponent();
		}
	}
}
