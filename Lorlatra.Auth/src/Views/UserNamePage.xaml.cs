/*
 * Xamarin.Forms page whose XAML layout is compiled and loaded at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Auth.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UserNamePage : ContentPage
	{
		public UserNamePage()
		{
			InitializeComponent();
		}
	}
}
