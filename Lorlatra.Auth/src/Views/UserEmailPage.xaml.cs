/*
 * Backs a Xamarin.Forms page whose layout comes from build-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Auth.Views {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UserEmailPage : ContentPage {
		public UserEmailPage(){
			// Builds the XAML-declared controls; needed before any are used.
			InitializeComponent();
		}
	}
}
