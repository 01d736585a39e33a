/*
 * Edits the board configuration held in shared state as EditConfiguration, presenting it as 16
 * address items, 4 output group items and 4 signal items. The constructor builds those lists and
 * wires subscriptions that write the address type and start address back to EditConfiguration only
 * while IsNavigated is true. OnNavigatedTo loads the configuration into the properties and items
 * and then sets IsNavigated; OnNavigatedFrom clears it. The commands navigate to detail screens by
 * index, and SaveAndConfigure names the configuration, stores it and then sends it to the board.
 */
using Acr.UserDialogs;
using Lorlatra.DK50018.Collections;
using DLToolkit.Forms.Controls;
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.ViewModels.Items;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using TextType = Lorlatra.Layout.Types.TextType;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lorlatra.DK50018.ViewModels
{
    public class CustomConfigurationViewModel : ViewModel
    {
        /// <summary>
        /// Upper limits of a board address; MaxAddress subtracts 15 from these so that a block of
        /// 16 consecutive addresses starting at StartAddress still fits.
        /// </summary>
        private const int MAX_SHORT_ADDRESS = 255;
        private const int MAX_LONG_ADDRESS = 9999;



        /// <summary>
        /// Gate for the subscriptions: while false, property changes only update the view and are
        /// not copied into EditConfiguration.
        /// </summary>
        private bool IsNavigated { get; set; }

        IDK50018State _dK50018State;

        public CustomConfigurationViewModel(INavigationService navigationService, IAppEvent appEvent, IUserDialogs dialogs,
            DK50018ConfigurationCollection configCollection, IDK50018State dK50018State) : base(navigationService)
        {
            _dK50018State = dK50018State;
            Title = LanguageProvider.Get(TextType.CustomConfiguration);
            CanBack = true;
            CanClose = true;
            // Closing raises the app-wide Close event, unlike CancelCommand, which only goes back
            // one page.
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Close);
            });

            Addresses = new List<ListItemViewModel>();
            AddressGroups = new List<ListItemViewModel>();
            Signals = new List<ListItemViewModel>();
            InitAddresses();
            InitAddressGroups();
            InitSignals();

            // Only changes made once the screen shows the configuration are written back to it.
            this.WhenAnyValue(x => x.UseLongAddress).Subscribe(x =>
            {
                // WhenAnyValue also emits the current value on subscription, so MaxAddress and the
                // placeholder are set here before the page is first shown.
                UpdateMaxAddress(x);
                if (IsNavigated)
                    _dK50018State.EditConfiguration.AddressType = x ? BoardAddressType.Long : BoardAddressType.Short;
            });
            this.WhenAnyValue(x => x.StartAddress).Subscribe(x =>
            {
                if (IsNavigated)
                {
                    _dK50018State.EditConfiguration.StartAddress = x;
                    // Before IsNavigated is set, OnNavigatedTo relabels the addresses itself, so
                    // both paths leave the labels in step with StartAddress.
                    UpdateAddresses(x);
                }
            });

            // The int parameter is passed on unchanged as "AddressId" for the address
            // configuration page to read.
            AddressSelectedCommand = ReactiveCommand.Create<int>(i =>
            {
                navigationService.NavigateAsync(DK50018ViewType.AddressConfiguration, new NavigationParameters { { "AddressId", i } });
            });
            SignalSelectedCommand = ReactiveCommand.Create<int>(i =>
            {
                navigationService.NavigateAsync(DK50018ViewType.SignalConfiguration, new NavigationParameters { { "SignalId", i } });
            });
            PreviewOutputs = ReactiveCommand.Create(() =>
            {
                navigationService.NavigateAsync(DK50018ViewType.OutputsBindings);
            });

            // Same steps as the preset configuration: name, store, then write to the board.
            SaveAndConfigure = ReactiveCommand.CreateFromTask(async () =>
            {
                // Ignores repeated invocations while the prompt, save or board write of an earlier
                // run is still pending.
                if (IsBusy == false)
                {
                    IsBusy = true;
                    var config = _dK50018State.EditConfiguration;
                    var prompt = await dialogs.PromptAsync(new PromptConfig { Title = LanguageProvider.Get(TextType.EntryDialogNewPresetTitle),
                        Placeholder = LanguageProvider.Get(TextType.Name), Text = config.Name });
                    if (prompt.Ok)
                    {
                        // An empty name shows an alert and ends the run without storing anything;
                        // cancelling the prompt also ends it.
                        if (string.IsNullOrEmpty(prompt.Text))
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.NameIsEmpty), LanguageProvider.Get(TextType.Name));
                        }
                        else
                        {
                            config.Name = prompt.Text;
                            // An empty Guid marks a configuration that has never been stored, so
                            // it is added; any other Id updates the existing entry.
                            if (config.Id == System.Guid.Empty)
                            {
                                await configCollection.AddAsync(config);
                                appEvent.OnEvent.Execute(AppEventType.DK50018ConfigurationAdded);
                            }
                            else
                            {
                                await configCollection.UpdateAsync(config);
                                appEvent.OnEvent.Execute(AppEventType.DK50018ConfigurationUpdated);
                            }

                            // The configuration is stored before the board write, so it stays in
                            // the collection even when SetConfiguration returns false and the
                            // failure alert is shown.
                            if (await dK50018State.Board.SetConfiguration(config))
                                await navigationService.NavigateAsync(DK50018ViewType.ConfigurationActions);
                            else
                                await dialogs.AlertAsync(LanguageProvider.Get(TextType.BoardAddedFailed));
                        }
                    }
                    // Reached after a cancel, an empty name, a success or a failure, so the
                    // command becomes usable again in each of those cases.
                    IsBusy = false;
                }
            });
            CancelCommand = ReactiveCommand.Create(() =>
            {
                navigationService.GoBackAsync();
            });
        }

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
            // Long addressing gives 9999 - 15 = 9984 and short gives 255 - 15 = 240; a start of
            // 240 puts the 16th address at 255.
            MaxAddress = x ? MAX_LONG_ADDRESS - 15 : MAX_SHORT_ADDRESS - 15;
            AddressPlaceholder = "(" + LanguageProvider.Get(x ? TextType.ThousendRange : TextType.TwoHundentFourtySixRange) + ")";
        }

        /// <summary>
        /// Relabels the 16 address items as x to x + 15, for example 100 gives 100 to 115; it
        /// relies on InitAddresses having already created all 16 items.
        /// </summary>
        void UpdateAddresses(int x)
        {
            for (var i = 0; i < 16; i++)
            {
                Addresses[i].Name = $"{(x + i)}";
            }
        }

        /// <summary>
        /// Creates the 16 items with labels 1 to 16; these labels are replaced by UpdateAddresses
        /// once a start address is known.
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

        /// <summary>
        /// Output group items start hidden and only become visible when UpdateView copies the flags
        /// from the configuration.
        /// </summary>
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

        /// <summary>
        /// Properties are assigned while IsNavigated is still false, so the subscriptions do not
        /// write the values just read back into EditConfiguration; the helpers are therefore called
        /// directly here.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            UseLongAddress = _dK50018State.EditConfiguration.AddressType == BoardAddressType.Long;
            StartAddress = _dK50018State.EditConfiguration.StartAddress;

            UpdateMaxAddress(UseLongAddress);
            UpdateAddresses(StartAddress);

            // Seeds the entry text with the loaded start address.
            EntryText = $"{StartAddress}";

            UpdateView();

            // Set last, so only edits made after loading reach EditConfiguration.
            IsNavigated = true;
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // After leaving, changes to these properties no longer reach EditConfiguration until
            // the next OnNavigatedTo.
            IsNavigated = false;
        }

        /// <summary>
        /// Copies the visible, enabled and selected flags for each index from the configuration
        /// into the matching list item.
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

            // Signals take only the enabled and selected flags, so they keep the visibility set in
            // InitSignals.
            for (var i = 0; i < 4; i++)
            {
                var item = _dK50018State.EditConfiguration.FromSignal(i);

                Signals[i].IsEnabled = item.IsEnabled;
                Signals[i].IsSelected = item.IsSelected;
            }
        }
    }
}
