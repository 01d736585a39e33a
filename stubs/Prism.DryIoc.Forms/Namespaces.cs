// Stand-ins for the small parts of Prism (Prism.Core / Prism.Forms, packages not served here) whose
// namespaces the project imports: the page lifecycle hook, the page dialog service, DelegateCommand,
// and the enums of the event aggregator and the dialog service.
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Prism.AppModel
{
    /// <summary>A view model (or page) told when its page appears on and disappears from the screen.</summary>
    public interface IPageLifecycleAware
    {
        void OnAppearing();
        void OnDisappearing();
    }
}

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);
    }

    /// <summary>Shows the alert over the application's top page (modal or main).</summary>
    internal sealed class PageDialogService : IPageDialogService
    {
        private readonly Application _application;

        public PageDialogService(Application application) => _application = application;

        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            var page = _application.MainPage?.Navigation.ModalStack.LastOrDefault() ?? _application.MainPage;
            return page?.DisplayAlert(title, message, cancelButton) ?? Task.CompletedTask;
        }
    }
}

namespace Prism.Services.Dialogs
{
    public enum ButtonResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7
    }
}

namespace Prism.Events
{
    /// <summary>The thread an event aggregator subscriber is called on.</summary>
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }
}

namespace Prism.Commands
{
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public DelegateCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute ?? (() => true);
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute() => _canExecute();

        public void Execute() => _execute();

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        bool ICommand.CanExecute(object parameter) => CanExecute();

        void ICommand.Execute(object parameter) => Execute();
    }
}
