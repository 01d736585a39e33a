/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace Lorlatra.DK50018.Views {
  [XamlCompilation (XamlCompilationOptions.Compile)]
  public partial class SignalParametersPage : Xamarin.Forms.ContentPage
  {
    
    public SignalParametersPage ()
    {
      // Creates the XAML-declared controls, which can't be used before this call.
      InitializeComponent();
    }
  }
}
