using Acr.UserDialogs;
using DLToolkit.Forms.Controls;
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Exceptions;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.ViewModels.Items;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lorlatra.DK50018.ViewModels
{
    /// <summary>
    /// Edits the start address of the board's 16 outputs, their four groups and four signals,
    /// reading from and writing back to the shared edit configuration.
    /// </summary>
    public class CustomConfigurationViewModel : ViewModel
    {
        private const int MAX_SHORT_ADDRESS = 255;
        private const int MAX_LONG_ADDRESS = 9999;



        private bool IsNavigated { get; set; }

        IDK50018State _dK50018State;

        [Reactive]
        public bool UseLongAddress { get; set; }
        [Reactive]
        public int MaxAddress { get; set; }
        [Reactive]
        public int StartAddress { get; set; }
        [Reactive]
        public string AddressPlaceholder { get; set; }
        [Reactive]
        public string EntryText { get; set; }

        public IList<ListItemViewModel> Addresses { get; }
        public IList<ListItemViewModel> AddressGroups { get; }
        public IList<ListItemViewModel> Signals { get; }


        void UpdateMaxAddress(bool x)
        {
            // Fifteen are subtracted because the board takes 16 consecutive addresses from the
            // start, so the last one must still fit: a short start of 240 covers 240 to 255, a
            // long start of 9984 covers 9984 to 9999.
            MaxAddress = x ? MAX_LONG_ADDRESS - 15 : MAX_SHORT_ADDRESS - 15;
            AddressPlaceholder = "(" + LanguageProvider.Get(x ? TextType.ThousendRange : TextType.TwoHundentFourtySixRange) + ")";
        }

        /// <summary>
        /// Relabels the 16 output rows with consecutive addresses from x; a start of 100 names them
        /// 100 to 115. Assumes InitAddresses has already filled all 16 rows, or indexing fails.
        /// </summary>
        void UpdateAddresses(int x)
        {
            for (var i = 0; i < 16; i++)
            {
                Addresses[i].Name = $"{(x + i)}";
            }
        }

        /// <summary>
        /// Builds the 16 rows once with placeholder names 1 to 16; UpdateAddresses later overwrites
        /// the names, and UpdateView overwrites the flags.
        /// </summary>
        void InitAddresses()
        {
            for (var i = 0; i < 16; i++)
            {
                var item = new ListItemViewModel
                {
                    Name = (i + 1).ToString(),
                    IsSelected = false,
                    IsEnabled = true,
                    IsVisible = true
                };

                Addresses.Add(item);
            }
        }

        void InitAddressGroups()
        {
            for (var i = 0; i < 4; i++)
            {
                var item = new ListItemViewModel
                {
                    Name = $" {LanguageProvider.Get(TextType.Output)} {(i + 1)}",
                    IsVisible = false,
                    IsEnabled = true
                };

                AddressGroups.Add(item);
            }
        }

        void InitSignals()
        {
            for (var i = 0; i < 4; i++)
            {
                var item = new ListItemViewModel
                {
                    Name = (i + 1).ToString(),
                    IsSelected = false,
                    IsEnabled = true,
                    IsVisible = true
                };

                Signals.Add(item);
            }
        }

        public ICommand AddressSelectedCommand { get; }
        public ICommand SignalSelectedCommand { get; }

        public ICommand PreviewOutputs { get; }
        public ICommand SaveAndConfigure { get; }
        public ICommand CancelCommand { get; }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The long flag must be set before UpdateMaxAddress, which reads it to pick the range
            // and its placeholder text.
            UseLongAddress = _dK50018State.EditConfiguration.AddressType == BoardAddressType.Long;
            StartAddress = _dK50018State.EditConfiguration.StartAddress;

            UpdateMaxAddress(UseLongAddress);
            UpdateAddresses(StartAddress);

            // Mirrors the start address into the entry text so that the field shows the value
            // stored in the configuration when the screen opens.
            EntryText = $"{StartAddress}";

            UpdateView();

            // Set last so that anything checking IsNavigated sees the screen as shown only after
            // every field above holds the configuration's values.
            IsNavigated = true;
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            IsNavigated = false;
        }

        /// <summary>
        /// Copies visibility, enabled and selected state from the edit configuration onto the bound
        /// rows, index for index.
        /// </summary>
        void UpdateView()
        {
            for (var i = 0; i < 16; i++)
            {
                var item = _dK50018State.EditConfiguration.FromAddress(i);

                Addresses[i].IsVisible = item.IsVisible;
                Addresses[i].IsEnabled = item.IsEnabled;
                Addresses[i].IsSelected = item.IsSelected;
            }

            for (var i = 0; i < 4; i++)
            {
                var item = _dK50018State.EditConfiguration.FromAddressGroup(i);

                AddressGroups[i].IsVisible = item.IsVisible;
                AddressGroups[i].IsEnabled = item.IsEnabled;
                AddressGroups[i].IsSelected = item.IsSelected;
            }

            for (var i = 0; i < 4; i++)
            {
                var item = _dK50018State.EditConfiguration.FromSignal(i);

                // Signals take no visibility from the configuration; they keep the visibility set
                // in InitSignals.
                Signals[i].IsEnabled = item.IsEnabled;
                Signals[i].IsSelected = item.IsSelected;
            }
        }
    }
}
