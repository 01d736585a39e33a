using System.Runtime.CompilerServices;
using System.Windows.Input;
using Prism.AppModel;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.Layout.ViewModels
{
    /// <summary>
    /// Base of the modules' view models: the page title, the busy flag and the navigation header's
    /// buttons, with Prism's navigation and page lifecycle hooks as overridable methods.
    /// </summary>
    public abstract class ViewModel : ReactiveObject, INavigationAware, IPageLifecycleAware
    {
        protected INavigationService _navigationService;

        protected ViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            // The header's back button goes back unless a page sets its own command.
            BackCommand = ReactiveCommand.CreateFromTask(() => _navigationService.GoBackAsync());
        }

        [Reactive] public string Title { get; set; }
        [Reactive] public bool IsBusy { get; set; }
        [Reactive] public bool CanBack { get; set; }
        [Reactive] public bool CanClose { get; set; }
        [Reactive] public bool CanSettings { get; set; }
        [Reactive] public ICommand BackCommand { get; protected set; }
        [Reactive] public ICommand CloseCommand { get; protected set; }
        [Reactive] public ICommand SettingsCommand { get; protected set; }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            IReactiveObjectExtensions.RaisePropertyChanged(this, propertyName);
        }

        public virtual void OnNavigatedTo(INavigationParameters parameters) { }
        public virtual void OnNavigatedFrom(INavigationParameters parameters) { }
        public virtual void OnAppearing() { }
        public virtual void OnDisappearing() { }
    }
}
