/*
 * Holds no state; it only forwards the navigation service to ViewModelBase.
 */
using Prism.Navigation;

namespace Lorlatra.Design.ViewModels
{
    public class EntriesViewModel : ViewModelBase
    {
        public EntriesViewModel(INavigationService navigationService) : base(navigationService)
        {
        }
    }
}
