/*
 * View model for the main page; it only sets the page title.
 */
using Prism.Navigation;

namespace Lorlatra.Layout.ViewModels
{
    public class MainPageViewModel : ViewModel
    {

        public MainPageViewModel(INavigationService navigationService) 
            : base(navigationService)
        {
            Title = "Main Page";
        }
    }
}
