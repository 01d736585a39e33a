/*
 * Supplies the title and the button-visibility flags of a sample navigation header, plus a back
 * command that pops the navigation stack.
 */
using System;
using System.Windows.Input;
using Prism.Navigation;
using ReactiveUI;

namespace Lorlatra.Design.ViewModels
{
    public class NavHeaderViewModel : ViewModelBase
    {
        private string title;
        /// <summary>
        /// Hides ViewModelBase.Title with a property of its own; it has the same ordinal guard but
        /// raises through OnPropertyChanged.
        /// </summary>
        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                {
                    return;
                }

                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        private bool canBack;
        /// <summary>
        /// CanBack, CanSettings and CanClose each raise PropertyChanged only when the value
        /// actually flips.
        /// </summary>
        public bool CanBack
        {
            get => canBack;
            set
            {
                if (canBack == value)
                {
                    return;
                }

                canBack = value;
                OnPropertyChanged(nameof(CanBack));
            }
        }

        private bool canSettings;
        public bool CanSettings
        {
            get => canSettings;
            set
            {
                if (canSettings == value)
                {
                    return;
                }

                canSettings = value;
                OnPropertyChanged(nameof(CanSettings));
            }
        }

        private bool canClose;
        public bool CanClose
        {
            get => canClose;
            set
            {
                if (canClose == value)
                {
                    return;
                }

                canClose = value;
                OnPropertyChanged(nameof(CanClose));
            }
        }

        /// <summary>
        /// Starts as a back-and-close header without a settings button. BackCommand uses
        /// CreateFromTask, so the command awaits GoBackAsync, and ReactiveUI keeps it from
        /// executing again while that task runs.
        /// </summary>
        public NavHeaderViewModel(INavigationService navigationService) : base(navigationService)
        {
            Title = "Create Account";
            CanBack = true;
            CanClose = true;
            CanSettings = false;

            BackCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                await navigationService.GoBackAsync();
            });
        }

        public ICommand BackCommand { get; }

        public ICommand SettingsCommand { get; }

        public ICommand CloseCommand { get; }
    }
}
