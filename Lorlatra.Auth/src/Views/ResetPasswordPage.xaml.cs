/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace Lorlatra.Auth.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordPage
    {
        /// <summary>
        /// InitializeComponent builds the controls declared in the paired XAML file.
        /// </summary>
        public ResetPasswordPage() => InitializeComponent();
    }
}
