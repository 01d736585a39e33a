using System.ComponentModel;
using System.Runtime.CompilerServices;
using Lorlatra.Board;
using Lorlatra.Common;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.DK50018.ViewModels
{
    public abstract class ViewModelBase : ReactiveObject, IInitialize, INotifyPropertyChanged
    {
        /// <summary>
        /// UserDialogsProvider stays null when no provider is passed.
        /// </summary>
        protected ViewModelBase(INavigationService navigationService, IUserDialogsProvider userDialogsProvider= null)
        {
            NavigationService = navigationService;
            UserDialogsProvider = userDialogsProvider;
        }

        #region Implementation of IInitialize

        public virtual void Initialize(INavigationParameters parameters) { }

        #endregion

        public INavigationService NavigationService { get; }
        public IUserDialogsProvider UserDialogsProvider { get; }

        [Reactive]
        public string Title { get; set; }

        [Reactive]
        public bool IsBusy { get; set; }

        /// <summary>
        /// This is read from BoardManager on each access and raises no change notification, so
        /// bindings do not refresh on connect or disconnect.
        /// </summary>
        public bool IsConnected => BoardManager.Current.CurrentBoard != null;
    }
}
