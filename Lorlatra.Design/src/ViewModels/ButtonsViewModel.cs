/*
 * Holds no state and only passes the navigation service to ViewModelBase.
 */
using Prism.Navigation;

namespace Lorlatra.Design.ViewModels
{
    public class ButtonsViewModel : ViewModelBase
    {
        public ButtonsViewModel(INavigationService navigationService) : base(navigationService)
        {
        }
    }
}
