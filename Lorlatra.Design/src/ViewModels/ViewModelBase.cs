/*
 * Gives every view model a Prism-bindable base that keeps the injected navigation service and a
 * title. It implements the Prism lifecycle interfaces with empty virtual hooks, so subclasses
 * override only the ones they need, such as OnNavigatedTo, and reach navigation through the
 * protected NavigationService.
 */
using System;
using Prism.Mvvm;
using Prism.Navigation;

namespace Lorlatra.Design.ViewModels
{
    public class ViewModelBase : BindableBase, IInitialize, INavigationAware, IDestructible
    {
        private INavigationService _navigationService;
        /// <summary>
        /// The setter is private, so only this class can assign it, and the constructor does so
        /// once.
        /// </summary>
        protected INavigationService NavigationService
        {
            get => _navigationService;
            private set
            {
                if (Equals(_navigationService, value))
                {
                    return;
                }

                _navigationService = value;
                OnPropertyChanged(nameof(NavigationService));
            }
        }

        private string _title;
        public string Title
        {
            get => _title;
            // The ordinal check returns before SetProperty for equal strings. SetProperty compares
            // again and raises PropertyChanged on a real change.
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _title, value);
            }
        }

        public ViewModelBase(INavigationService navigationService)
        {
            NavigationService = navigationService;
        }

        /// <summary>
        /// Prism calls Initialize, OnNavigatedTo, OnNavigatedFrom and Destroy at the matching
        /// points of a page's life. The empty bodies make overriding optional.
        /// </summary>
        public virtual void Initialize(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        public virtual void Destroy()
        {
        }
    }
}
