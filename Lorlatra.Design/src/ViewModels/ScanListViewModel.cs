/*
 * Offers a fixed list of sample scan results for the scan-list page and returns to the previous
 * page when a result is picked.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Prism.Navigation;

using ReactiveUI;

namespace Lorlatra.Design.ViewModels
{
    public class ScanListViewModel : ViewModelBase
    {
        public ObservableCollection<ScanResult> Items { get; }

        public ICommand ItemSelected { get; }

        public ScanListViewModel(INavigationService navigationService) : base(navigationService)
        {
            // Four entries share the name DK50018, so the Uuid tells entries apart; it is freshly
            // generated on every construction. Rssi values run from 12 to 92.
            Items = new ObservableCollection<ScanResult>
            {
                new ScanResult { Uuid = Guid.NewGuid(), Name = "DK50018", Rssi = 72 },
                new ScanResult { Uuid = Guid.NewGuid(), Name = "DK5056", Rssi = 36 },
                new ScanResult { Uuid = Guid.NewGuid(), Name = "DK50044", Rssi = 28 },
                new ScanResult { Uuid = Guid.NewGuid(), Name = "DK50018", Rssi = 92 },
                new ScanResult { Uuid = Guid.NewGuid(), Name = "DK50018", Rssi = 12 },
                new ScanResult { Uuid = Guid.NewGuid(), Name = "DK50018", Rssi = 90 },
            };

            // Any selection leads to GoBackAsync, whichever result was chosen.
            ItemSelected = ReactiveCommand.CreateFromTask<ScanResult>(async (selected) =>
            {
                await navigationService.GoBackAsync();
            });
        }
    }

    /// <summary>
    /// A plain data holder with no change notifications, so edits made after binding are not shown.
    /// </summary>
    public class ScanResult
    {
        public Guid Uuid { get; set; }

        public string Name { get; set; }

        public int Rssi { get; set; }
    }
}
