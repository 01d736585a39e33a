/*
 * Edits the signals that belong to one preset inside the shared EditConfiguration. OnNavigatedTo
 * takes a "PresetItem" parameter, and UpdateView uses it to fill the address and output choices
 * and, for a preset that is already selected, to collect its current signals in oldSignals. Save
 * and Adjust both remove oldSignals and then build one signal list from PresetFactory for each
 * selected, enabled output, bound to the chosen address. Save adds that list to the configuration.
 * Adjust instead gathers it in adjustSignals and opens SignalParameters with it. Coming back to
 * this page sets isPresetAdjusted, and from then on Save stores the returned adjusted signals in
 * place of fresh ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Helpers;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.ViewModels.Items;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.DK50018.ViewModels
{
    public class PresetSignalViewModel : ViewModel
    {
        private IDK50018State _dK50018State;

        /// <summary>
        /// Set on the first back navigation, and nothing in this class clears it again. From then
        /// on SaveCommand takes its signals from adjustSignals.
        /// </summary>
        private bool isPresetAdjusted;

        /// <summary>
        /// Filled by AdjustCommand, cleared on back navigation, then replaced by the list passed
        /// back under "AdjustSignals".
        /// </summary>
        private IList<SignalModel> adjustSignals = new List<SignalModel>();

        private PresetItemViewModel PresetItem { get; set; }
        /// <summary>
        /// Stays null unless the preset was already selected when the page loaded. Save, Adjust and
        /// Remove therefore delete signals only when an existing preset is being edited.
        /// </summary>
        private IList<SignalModel> oldSignals;

        [Reactive] public AddressItem SelectedAddress { get; set; }

        public AddressList AddressGroups { get; set; } = new AddressList();
        public OutputList OutputGroups { get; set; } = new OutputList();

        [Reactive] public bool IsEdit { get; set; }

        public PresetSignalViewModel(INavigationService navigationService, IAppEvent appEvent, IUserDialogs dialogs, ILocalHost localHost, IDK50018State dK50018State) : base(navigationService)
        {
            _dK50018State = dK50018State;
            Title = LanguageProvider.Get(TextType.DK50018_OutputMode_Preset);
            CanBack = true;
            CanClose = true;

            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Navigating);
            });

            RemoveCommand = ReactiveCommand.Create(() =>
            {
                if (oldSignals != null)
                    foreach (var item in oldSignals)
                        _dK50018State.EditConfiguration.Signals.Remove(item);

                navigationService.GoBackAsync();
            });

            SaveCommand = ReactiveCommand.Create(() =>
            {
                // With no address selected, Save leaves the configuration unchanged and just goes
                // back.
                if (SelectedAddress != null)
                {
                    if (oldSignals != null)
                    {
                        foreach (var item in oldSignals)
                        {
                            _dK50018State.EditConfiguration.Signals.Remove(item);
                        }
                    }

                    var outputItems = OutputGroups.Where(x => x.IsSelected && x.IsEnabled).ToList();
                    foreach (var output in outputItems)
                    {
                        // A signal list is requested for each output. Each signal's address and
                        // output groups are then rewritten from the selected address and from this
                        // output.
                        var signals = PresetFactory.GetSignal(PresetItem.ItemType);
                        foreach (var sig in signals)
                        {
                            sig.AddressGroup = SelectedAddress.ToAddressGroup(sig.AddressGroup);
                            sig.OutputGroup = output.ToSignalGroup(sig.OutputGroup);

                            // Once the parameters page has returned, the adjusted signals that
                            // match on address and output group are stored instead of the fresh one.
                            if (isPresetAdjusted)
                            {
                                foreach (var adjustSignal in adjustSignals)
                                {
                                    // An adjusted signal is stored only when both its address
                                    // group and its output group equal those of the rebuilt
                                    // signal. It is added once for every rebuilt signal it
                                    // matches.
                                    if (adjustSignal.AddressGroup == sig.AddressGroup &&
                                        adjustSignal.OutputGroup == sig.OutputGroup)
                                    {
                                        _dK50018State.EditConfiguration.Signals.Add(adjustSignal);
                                    }
                                }

                                // Once adjusted, the fresh signal itself is never added. Only its
                                // matching adjusted counterparts are stored.
                                continue;
                            }

                            _dK50018State.EditConfiguration.Signals.Add(sig);
                        }
                    }
                }
                navigationService.GoBackAsync();
            });

            AdjustCommand = ReactiveCommand.Create(() =>
            {
                if (SelectedAddress != null)
                {
                    if (oldSignals != null)
                    {
                        foreach (var item in oldSignals)
                        {
                            _dK50018State.EditConfiguration.Signals.Remove(item);
                        }
                    }

                    var outputItems = OutputGroups.Where(x => x.IsSelected && x.IsEnabled).ToList();
                    foreach (var output in outputItems)
                    {
                        var signals = PresetFactory.GetSignal(PresetItem.ItemType);
                        foreach (var sig in signals)
                        {
                            sig.AddressGroup = SelectedAddress.ToAddressGroup(sig.AddressGroup);
                            sig.OutputGroup = output.ToSignalGroup(sig.OutputGroup);
                            // adjustSignals is not cleared here, so signals from repeated Adjust
                            // taps pile up until the next back navigation clears the list.
                            adjustSignals.Add(sig);
                        }
                    }

                    // With no output selected nothing was built, and the page stays where it is.
                    if (outputItems.Count > 0)
                    {
                        NavigationParameters navPar = new NavigationParameters()
                        {
                            {"SelectedAddress", SelectedAddress },
                            {"AdjustSignals", adjustSignals }
                        };

                        navigationService.NavigateAsync(DK50018ViewType.SignalParameters, navPar);
                    }
                }
            });

            CancelCommand = ReactiveCommand.Create(() =>
            {
                navigationService.GoBackAsync();
            });
        }

        public ICommand RemoveCommand { get; }
        public ICommand SaveCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand AdjustCommand { get; }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            if (parameters.GetNavigationMode().Equals(NavigationMode.Back))
            {
                // Any return to this page counts as having been adjusted. The list from the
                // previous round is discarded before the returned one, if any, is taken.
                isPresetAdjusted = true;
                adjustSignals.Clear();
                if (parameters.ContainsKey("AdjustSignals"))
                {
                    adjustSignals = parameters.GetValue<IList<SignalModel>>("AdjustSignals");
                }
            }

            // A back navigation without a "PresetItem" key keeps the previous PresetItem and skips
            // UpdateView.
            if (parameters.ContainsKey("PresetItem"))
            {
                PresetItem = parameters.GetValue<PresetItemViewModel>("PresetItem");
                UpdateView();
            }

        }

        private void UpdateView()
        {
            Title = PresetItem.Name;
            // IsEdit reflects whether this preset is already selected, and only in that case are
            // its existing signals collected for replacement.
            IsEdit = PresetItem.IsSelected;

            if (IsEdit)
            {
                oldSignals = _dK50018State.EditConfiguration.GetPresetSignals(PresetItem);
            }

            // Set reports the address to preselect through its out parameter, and that address
            // becomes SelectedAddress.
            AddressGroups.Set(_dK50018State.EditConfiguration, PresetItem, out AddressItem selected);
            SelectedAddress = selected;
            OutputGroups.Set(_dK50018State.EditConfiguration, PresetItem);
        }

    }
}
