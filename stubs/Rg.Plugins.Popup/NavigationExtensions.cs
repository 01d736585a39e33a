// Stand-in for Rg.Plugins.Popup's navigation extensions (package not served here): PopPopupAsync
// closes the popup on top of the modal stack, which is where popups are shown in this stand-in.
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtensions
    {
        /// <summary>
        /// Closes the top popup. Popups live on the application's modal stack, so when the given
        /// navigation does not see it (a page not attached to the application) the main page's is used.
        /// Does nothing when no popup is shown.
        /// </summary>
        public static Task PopPopupAsync(this INavigation navigation, bool animate = true)
        {
            if (!(navigation.ModalStack.LastOrDefault() is PopupPage))
                navigation = Application.Current?.MainPage?.Navigation;
            if (navigation?.ModalStack.LastOrDefault() is PopupPage)
                return navigation.PopModalAsync(animate);
            return Task.CompletedTask;
        }
    }
}
