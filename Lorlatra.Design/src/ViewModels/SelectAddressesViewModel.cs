/*
 * Builds sample data for an address-selection page: sixteen numbered addresses, four signal groups
 * and four signals, each a ListItemViewModel row whose flags the commands toggle.
 * AddressSelectedCommand and SignalSelectedCommand take a zero-based index from the view and flip
 * the matching row. The signal command also changes the visibility of the first four addresses and
 * the name and visibility of the first group. Two WhenAnyValue subscriptions tie the first
 * address's name to StartAddress and derive MaxAddress and AddressPlaceholder from UseLongAddress.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Prism.Navigation;

using ReactiveUI;

namespace Lorlatra.Design.ViewModels
{
    public class SelectAddressesViewModel : ViewModelBase
    {
        private bool useLongAddress;
        public bool UseLongAddress
        {
            get => useLongAddress;
            set
            {
                if (useLongAddress == value)
                {
                    return;
                }

                useLongAddress = value;
                OnPropertyChanged(nameof(UseLongAddress));
            }
        }

        private int maxAddress;
        public int MaxAddress
        {
            get => maxAddress;
            set
            {
                if (maxAddress == value)
                {
                    return;
                }

                maxAddress = value;
                OnPropertyChanged(nameof(MaxAddress));
            }
        }

        private int startAddress;
        public int StartAddress
        {
            get => startAddress;
            set
            {
                if (startAddress == value)
                {
                    return;
                }

                startAddress = value;
                OnPropertyChanged(nameof(StartAddress));
            }
        }

        private string addressPlaceholder;
        public string AddressPlaceholder
        {
            get => addressPlaceholder;
            set
            {
                if (string.Equals(addressPlaceholder, value, StringComparison.Ordinal))
                {
                    return;
                }

                addressPlaceholder = value;
                OnPropertyChanged(nameof(AddressPlaceholder));
            }
        }

        public IList<ListItemViewModel> Addresses { get; } = new List<ListItemViewModel>();

        public ICommand AddressSelectedCommand { get; }

        public IList<ListItemViewModel> AddressGroups { get; } = new List<ListItemViewModel>();

        public IList<ListItemViewModel> Signals { get; } = new List<ListItemViewModel>();

        public ICommand SignalSelectedCommand { get; }

        public SelectAddressesViewModel(INavigationService navigationService) : base(navigationService)
        {
            // i / 4 is integer division, so only i from 8 to 11 gives 2; the rows named 9 to 12
            // start hidden and the other twelve start visible.
            for (var i = 0; i < 16; i++)
            {
                Addresses.Add(new ListItemViewModel
                {
                    Name = (i + 1).ToString(),
                    IsSelected = true,
                    IsEnabled = true,
                    IsVisible = !(i / 4 == 2)
                });
            }

            // Only the third group, "Signal 3", starts visible.
            for (var i = 0; i < 4; i++)
            {
                AddressGroups.Add(new ListItemViewModel
                {
                    Name = $"Signal {i + 1}",
                    IsVisible = i == 2
                });
            }

            // i indexes Addresses directly, so a value outside 0..15 makes the List indexer throw
            // ArgumentOutOfRangeException. Each call also toggles the first address's IsEnabled,
            // whatever index was passed.
            AddressSelectedCommand = ReactiveCommand.Create<int>((i) =>
            {
                Addresses[i].IsSelected = !Addresses[i].IsSelected;
                Addresses[0].IsEnabled = !Addresses[0].IsEnabled;
            });

            // With i below 4, i / 4 is always 0, so all four signals start enabled, selected and
            // visible.
            for (var i = 0; i < 4; i++)
            {
                Signals.Add(new ListItemViewModel
                {
                    Name = (i + 1).ToString(),
                    IsSelected = true,
                    IsEnabled = !(i / 4 == 2),
                    IsVisible = true
                });
            }

            // i must be within 0..3 for Signals. The body also relies on index 0 of Addresses and
            // of AddressGroups existing.
            SignalSelectedCommand = ReactiveCommand.Create<int>((i) =>
            {
                Signals[i].IsSelected = !Signals[i].IsSelected;
                Signals[0].IsEnabled = !Signals[0].IsEnabled;

                // The chained assignment evaluates !Addresses[0].IsVisible once and writes that
                // value to all four rows, so they switch together and follow the first row's
                // state. For example, if rows 1 to 4 are visible, all four become hidden.
                Addresses[0].IsVisible = Addresses[1].IsVisible = Addresses[2].IsVisible = Addresses[3].IsVisible = !Addresses[0].IsVisible;

                // For i = 1 the first group is renamed "Signal 2" and its visibility flips.
                AddressGroups[0].Name = $"Signal {i + 1}";
                AddressGroups[0].IsVisible = !AddressGroups[0].IsVisible;
            });

            // WhenAnyValue emits the current value on subscribe, so the first address is renamed
            // "0" at once and then follows every StartAddress change.
            this.WhenAnyValue(x => x.StartAddress).Subscribe(x => { Addresses[0].Name = x.ToString(); });
            // Also fires immediately with false, setting MaxAddress to 239 and the placeholder to
            // "Start address (short)"; true gives 9983 and "(long)".
            this.WhenAnyValue(x => x.UseLongAddress).Subscribe(x =>
            {
                MaxAddress = x ? 9983 : 239;
                AddressPlaceholder = "Start address " + (x ? "(long)" : "(short)");
            });
            // The field already holds false, so the setter returns early and raises nothing; the
            // defaults come from the initial emission above.
            UseLongAddress = false;
        }
    }

    /// <summary>
    /// Row state shared by all three lists. Each setter first skips equal values, comparing names
    /// ordinally, and then stores and notifies through ReactiveObject's RaiseAndSetIfChanged.
    /// </summary>
    public class ListItemViewModel : ReactiveObject
    {
        private string name;
        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.RaiseAndSetIfChanged(ref name, value);
                this.RaisePropertyChanged(nameof(Name));
            }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value)
                {
                    return;
                }

                this.RaiseAndSetIfChanged(ref isSelected, value);
                this.RaisePropertyChanged(nameof(IsSelected));
            }
        }

        private bool isEnabled;
        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                {
                    return;
                }

                this.RaiseAndSetIfChanged(ref isEnabled, value);
                this.RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        private bool isVisible;
        public bool IsVisible
        {
            get => isVisible;
            set
            {
                if (isVisible == value)
                {
                    return;
                }

                this.RaiseAndSetIfChanged(ref isVisible, value);
                this.RaisePropertyChanged(nameof(IsVisible));
            }
        }
    }
}
