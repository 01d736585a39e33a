/*
 * A settings popup page whose layout comes from compiled XAML; tapping the account, security,
 * update or change-time rows closes it by popping the popup stack.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : PopupPage
    {
        public SettingsPage()
        {
            // Creates the controls defined in the XAML, so it must run before any of them are
            // used.
            InitializeComponent();
        }

        private void Account_Tapped(object sender, EventArgs e)
        {
            // Pops the topmost popup, which is this page while it is showing.
            Navigation.PopPopupAsync();
        }

        private void Security_Tapped(object sender, EventArgs e)
        {
            Navigation.PopPopupAsync();
        }

        private void About_Tapped(object sender, EventArgs e)
        {

        }

        private void Language_Tapped(object sender, EventArgs e)
        {

        }

        private void Update_Tapped(object sender, EventArgs e)
        {
            Navigation.PopPopupAsync();

        }

        private void ChangeTime_Tapped(object sender, EventArgs e)
        {
            Navigation.PopPopupAsync();
        }
    }
}
