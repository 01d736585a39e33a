/*
 * Drives the main menu of the design catalogue: each public command swaps the app-wide theme
 * resources and then navigates to one sample page. Light commands call SetLight and dark commands
 * call SetDark before awaiting NavigateAsync, so the merged dictionaries are already changed when
 * the target page is created. The settings command navigates without touching the theme. Both
 * helpers edit Application.Current.Resources.MergedDictionaries, which the whole app shares, so
 * they depend on Application.Current being set.
 */
using System.Collections.Generic;
using System.Reactive;
using System.Windows.Input;
using Lorlatra.Design.Extentions;
using Lorlatra.Design.Theme;
using Lorlatra.Design.Types;
using Prism.Navigation;
using ReactiveUI;
using Xamarin.Forms;

namespace Lorlatra.Design.ViewModels
{
    public class MainPageViewModel : ViewModelBase
    {
        private IList<MenuItem> items;
        /// <summary>
        /// Raises a change notification only when Equals reports the new list as different from the
        /// current one, so assigning the same instance does nothing.
        /// </summary>
        public IList<MenuItem> Items
        {
            get => items;
            set
            {
                if (Equals(Items, value))
                {
                    return;
                }

                items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        public MainPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            // The theme switch runs before navigation so the header page resolves its resources
            // against the light dictionaries.
            LightHeaderCommand = ReactiveCommand.Create(async () =>
            {
                SetLight();
                await navigationService.NavigateAsync(DesignViewType.Header);
            });

            LightNavHeaderCommand = ReactiveCommand.Create(async () =>
            {
                SetLight();
                await navigationService.NavigateAsync(DesignViewType.NavHeader);
            });

            LightButtonsCommand = ReactiveCommand.Create(async () =>
            {
                SetLight();
                await navigationService.NavigateAsync(DesignViewType.Buttons);
            });

            // Targets the same page as LightButtonsCommand; only the theme applied before
            // navigating differs.
            DarkButtonsCommand = ReactiveCommand.Create(async () =>
            {
                SetDark();
                await navigationService.NavigateAsync(DesignViewType.Buttons);
            });

            LightEntriesCommand = ReactiveCommand.Create(async () =>
            {
                SetLight();
                await navigationService.NavigateAsync(DesignViewType.Entries);
            });

            DarkEntriesCommand = ReactiveCommand.Create(async () =>
            {
                SetDark();
                await navigationService.NavigateAsync(DesignViewType.Entries);
            });

            LightScanListCommand = ReactiveCommand.Create(async () =>
            {
                SetLight();
                await navigationService.NavigateAsync(DesignViewType.ScanList);
            });

            LightBoardGroupCommand = ReactiveCommand.Create(async () =>
            {
                SetLight();
                await navigationService.NavigateAsync(DesignViewType.BoardGroup);
            });

            LightSlidersCommand = ReactiveCommand.Create(async () =>
            {
                SetLight();
                await navigationService.NavigateAsync(DesignViewType.Sliders);
            });

            SelectAddressesCommand = ReactiveCommand.Create(async () =>
            {
                SetLight();
                await navigationService.NavigateAsync(DesignViewType.SelectAddresses);
            });

            // Leaves whichever theme is active, so Settings opens in the theme chosen last.
            ShowSettingsPageCommand = ReactiveCommand.Create(async () =>
            {
                await navigationService.NavigateAsync(DesignViewType.Settings);
            });
        }

        /// <summary>
        /// Removes the white theme and ControlsStyles, then adds the dark theme followed by
        /// ControlsStyles. Because Add appends, ControlsStyles ends up after the theme dictionary
        /// in the merged list. The Contains checks keep a dictionary from being added twice when
        /// the dark theme is already active.
        /// </summary>
        private void SetDark()
        {
            var dict = Application.Current.Resources.MergedDictionaries;
            if (dict.Contains(WhiteTheme.Instance))
            {
                dict.Remove(WhiteTheme.Instance);
            }

            if (dict.Contains(ControlsStyles.Instance))
            {
                dict.Remove(ControlsStyles.Instance);
            }

            if (!dict.Contains(DarkBlueTheme.Instance))
            {
                dict.Add(DarkBlueTheme.Instance);
            }

            if (!dict.Contains(ControlsStyles.Instance))
            {
                dict.Add(ControlsStyles.Instance);
            }
        }

        /// <summary>
        /// Mirrors SetDark with DarkBlueTheme and WhiteTheme swapped; repeated calls add no second
        /// copy of either dictionary.
        /// </summary>
        private void SetLight()
        {
            var dict = Application.Current.Resources.MergedDictionaries;
            if (dict.Contains(DarkBlueTheme.Instance))
            {
                dict.Remove(DarkBlueTheme.Instance);
            }

            if (dict.Contains(ControlsStyles.Instance))
            {
                dict.Remove(ControlsStyles.Instance);
            }

            if (!dict.Contains(WhiteTheme.Instance))
            {
                dict.Add(WhiteTheme.Instance);
            }

            if (!dict.Contains(ControlsStyles.Instance))
            {
                dict.Add(ControlsStyles.Instance);
            }
        }

        public ICommand LightHeaderCommand { get; }

        public ICommand LightNavHeaderCommand { get; }

        public ICommand LightButtonsCommand { get; }

        public ICommand DarkButtonsCommand { get; }

        public ICommand LightEntriesCommand { get; }

        public ICommand DarkEntriesCommand { get; }

        public ICommand LightScanListCommand { get; }

        public ICommand LightBoardGroupCommand { get; }

        public ICommand LightSlidersCommand { get; }

        public ICommand SelectAddressesCommand { get; }

        public ICommand ShowSettingsPageCommand { get; }
    }

    /// <summary>
    /// Pairs a display title with the DesignViewType of the page it stands for.
    /// </summary>
    public class MenuItem
    {
        public string Title { get; set; }

        public DesignViewType ViewType { get; set; }
    }
}
