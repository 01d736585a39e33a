using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Auth.Views
{
	// Learn more about making custom code visible in the Xamarin.Forms previewer
	// by visiting https://aka.ms/xamarinforms-previewer
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UserPasswordPage : ContentPage
	{
		/// <summary>
		/// Code-behind holds no logic; password state, toggles, validation and the next button come
		/// from the bound view model.
		/// </summary>
		public UserPasswordPage ()
		{
			// Loads the compiled XAML; the named entries Password1 and Password2 exist only after
			// this call.
			InitializeComponent ();
		}
	}
}
