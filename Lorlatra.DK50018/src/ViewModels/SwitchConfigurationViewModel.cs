/*
 * Lets the user pick an address and a set of outputs for one preset, then writes the resulting
 * address/output pairs into the shared edit configuration held by IDK50018State. A PresetItem
 * arriving through navigation fills the address and output lists. When that preset is already
 * selected, its existing pairs are recorded so remove, save and adjust can take them out first.
 * Adjust builds pairs for the selected outputs and sends them to the output configuration page;
 * after returning, save stores the edited entries instead of fresh preset pairs. Save, remove and
 * cancel all finish by navigating back.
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
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.DK50018.ViewModels
{
    public class SwitchConfigurationViewModel : ViewModel
    {
        private IDK50018State _dK50018State;
        /// <summary>
        /// Preset being configured, set from the "PresetItem" navigation parameter; Save and Adjust
        /// read its ItemType to get template pairs.
        /// </summary>
        private PresetItemViewModel PresetItem { get; set; }
        /// <summary>
        /// Set when the page is reached by back navigation, and from then on SaveCommand stores
        /// matching entries of adjustAddressOutputs instead of the preset's template pairs.
        /// </summary>
        private bool isPresetAdjusted;
        /// <summary>
        /// Pairs the preset already had in the configuration, loaded only in edit mode; while it
        /// stays null, the removal steps of the commands do nothing.
        /// </summary>
        private IList<AddressOutputModel> oldAddressOutputs;
        /// <summary>
        /// Pairs built by AdjustCommand and passed to the output configuration page, then replaced
        /// by the list that arrives under "AdjustOutputs".
        /// </summary>
        private IList<AddressOutputModel> adjustAddressOutputs = new List<AddressOutputModel>();
        public AddressList AddressGroups { get; set; } = new AddressList();
        public OutputList OutputGroups { get; set; } = new OutputList();

        public SwitchConfigurationViewModel(INavigationService navigationService, IAppEvent appEvent, IUserDialogs dialogs, ILocalHost localHost,
            IDK50018State dK50018State)
            : base(navigationService)
        {
            _dK50018State = dK50018State;
            Title = LanguageProvider.Get(TextType.ConfigureSwitch);
            CanBack = true;
            CanClose = true;

            // Closing goes through the app event rather than this page's navigation and leaves the
            // edit configuration as it is.
            CloseCommand = ReactiveCommand.Create(() => {
                appEvent.OnEvent.Execute(AppEventType.CloseConfig);
            });

            // Removes the preset's existing pairs by reference; outside edit mode nothing is
            // removed and the page just navigates back.
            RemoveCommand = ReactiveCommand.Create(() => {
                if(oldAddressOutputs != null)
                {
                    foreach (AddressOutputModel addressOutput in oldAddressOutputs)
                    {
                        _dK50018State.EditConfiguration.AddressOutputs.Remove(addressOutput);
                    }
                }

                navigationService.GoBackAsync();
            });

            SaveCommand = ReactiveCommand.Create(() =>
            {
                // Without a selected address nothing is changed, but the page still navigates
                // back.
                if (SelectedAddress != null)
                {
                    if (oldAddressOutputs != null)
                    {
                        foreach (AddressOutputModel adressOutput in oldAddressOutputs)
                        {
                            // Each old pair is matched by its output number rather than by
                            // reference, and the entry found on that output, if any, is removed.
                            var configuration = _dK50018State.EditConfiguration.GetByOutput((int)adressOutput.Output);
                            if (configuration != null)
                            {
                                _dK50018State.EditConfiguration.AddressOutputs.Remove(configuration);
                            }
                        }
                    }

                    // Only outputs that are both selected and enabled get pairs, and ToList takes
                    // the selection as a list before the configuration is changed.
                    foreach (var item in OutputGroups.Where(x => x.IsSelected && x.IsEnabled).ToList())
                    {
                        // The preset type yields template pairs, which are shifted by the chosen
                        // address's Position and by this output item's Position, giving one set
                        // per selected output.
                        foreach (AddressOutputModel addressOutput in PresetFactory.GetAddressOutput(PresetItem.ItemType))
                        {
                            addressOutput.Address = addressOutput.Address.Add(SelectedAddress.Position);
                            addressOutput.Output = addressOutput.Output.Add(item.Position);

                            // After an adjustment the shifted template pair only serves as a key:
                            // adjusted entries with the same address and output are stored
                            // instead, and if none match, nothing is stored for that slot.
                            if (isPresetAdjusted)
                            {
                                foreach (AddressOutputModel adjustAddressOutput in adjustAddressOutputs)
                                {
                                    if (adjustAddressOutput.Address == addressOutput.Address &&
                                        adjustAddressOutput.Output == addressOutput.Output)
                                    {
                                        _dK50018State.EditConfiguration.AddressOutputs.Add(adjustAddressOutput);
                                    }
                                }

                                continue;
                            }

                            _dK50018State.EditConfiguration.AddressOutputs.Add(addressOutput);
                        }
                    }
                }

                navigationService.GoBackAsync();
            });

            // Builds pairs for the selected outputs, carries over earlier settings, and opens the
            // output configuration page to edit them.
            AdjustCommand = ReactiveCommand.Create(() => {
                if (SelectedAddress != null)
                {
                    AddressOutputModel temp = null;

                    // The old pairs are taken out of the configuration here, before the output
                    // page opens, and the first one becomes the source of settings.
                    if (oldAddressOutputs != null)
                    {
                        foreach (AddressOutputModel adressOutput in oldAddressOutputs)
                        {
                            _dK50018State.EditConfiguration.AddressOutputs.Remove(adressOutput);
                        }

                        temp = oldAddressOutputs[0];
                    }
                    // A previous adjustment takes precedence over the old pairs as the source of
                    // settings, and temp keeps that entry even after the list is cleared below.
                    if (adjustAddressOutputs.Count != 0)
                    {
                        temp = adjustAddressOutputs[0];
                    }

                    var outputs = OutputGroups.Where(x => x.IsSelected && x.IsEnabled).ToList();

                    // The list is rebuilt from scratch on every adjust, so outputs that are no
                    // longer selected drop out.
                    adjustAddressOutputs.Clear();

                    foreach (OutputItem outputItem in outputs)
                    {
                        foreach (AddressOutputModel addressOutput in PresetFactory.GetAddressOutput(PresetItem.ItemType))
                        {
                            addressOutput.Address = addressOutput.Address.Add(SelectedAddress.Position);
                            addressOutput.Output = addressOutput.Output.Add(outputItem.Position);

                            if (temp != null)
                            {
                                // For Item3 only the light and effect settings are copied field by
                                // field into the new pair's OutputConfiguration, while other
                                // preset types take temp's OutputConfiguration as a whole.
                                if (PresetItem.ItemType == PresetItemType.Item3)
                                {
                                    addressOutput.OutputConfiguration.Light = temp.OutputConfiguration.Light;
                                    addressOutput.OutputConfiguration.FadeEffect = temp.OutputConfiguration.FadeEffect;
                                    addressOutput.OutputConfiguration.FadeSpeed = temp.OutputConfiguration.FadeSpeed;
                                    addressOutput.OutputConfiguration.FlashEffect = temp.OutputConfiguration.FlashEffect;
                                    addressOutput.OutputConfiguration.FlashSpeed = temp.OutputConfiguration.FlashSpeed;
                                    addressOutput.OutputConfiguration.RandomEffect = temp.OutputConfiguration.RandomEffect;
                                    addressOutput.OutputConfiguration.PulseSpeed = temp.OutputConfiguration.PulseSpeed;
                                }
                                else
                                {
                                    addressOutput.OutputConfiguration = temp.OutputConfiguration;
                                }
                            }

                            adjustAddressOutputs.Add(addressOutput);
                        }
                    }

                    // With no selected, enabled output the page does not navigate and the adjust
                    // list stays empty.
                    if (outputs.Count != 0)
                    {
                        // The list is sent as "AdjustPerOutputs", and OnNavigatedTo reads the
                        // returned list under "AdjustOutputs".
                        NavigationParameters navParams = new NavigationParameters
                        {
                            {"SelectedAddress", SelectedAddress},
                            {"AdjustPerOutputs", adjustAddressOutputs},
                            {"isEdit", IsEdit}
                        };

                        navigationService.NavigateAsync(DK50018ViewType.OutputConfiguration, navParams);
                    }
                }
            });

            // Goes back without changing the edit configuration.
            CancelCommand = ReactiveCommand.Create(() => {
                navigationService.GoBackAsync();
            });
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Returning here by back navigation marks the preset as adjusted. The list arriving as
            // "AdjustOutputs" replaces the local one; if none arrives, the list stays empty, so a
            // later save stores no pairs for this preset.
            if (parameters.GetNavigationMode().Equals(NavigationMode.Back))
            {
                isPresetAdjusted = true;

                adjustAddressOutputs.Clear();

                if (parameters.ContainsKey("AdjustOutputs"))
                {
                    adjustAddressOutputs = parameters.GetValue<IList<AddressOutputModel>>("AdjustOutputs");
                }
            }

            // The view is rebuilt only when a PresetItem is passed, so a navigation without one
            // keeps the current selections.
            if (parameters.ContainsKey("PresetItem"))
            {
                PresetItem = parameters.GetValue<PresetItemViewModel>("PresetItem");

                UpdateView();
            }
        }

        /// <summary>
        /// Fills the page from PresetItem and the shared edit configuration, and the address list
        /// also reports which address starts selected.
        /// </summary>
        private void UpdateView()
        {
            Title = PresetItem.Name;

            // A preset already marked selected is treated as existing, so its stored pairs are
            // loaded for later removal or replacement.
            IsEdit = PresetItem.IsSelected;

            if (IsEdit)
            {
                oldAddressOutputs = _dK50018State.EditConfiguration.GetAddressOutputs(PresetItem);
            }

            AddressGroups.Set(_dK50018State.EditConfiguration, PresetItem, out AddressItem temp);

            SelectedAddress = temp;

            OutputGroups.Set(_dK50018State.EditConfiguration, PresetItem);
        }

        /// <summary>
        /// Address the pairs are placed on; Save and Adjust change nothing in the configuration
        /// while it is null.
        /// </summary>
        [Reactive]
        public AddressItem SelectedAddress { get; set; }

        /// <summary>
        /// Mirrors PresetItem.IsSelected and is passed on to the output configuration page as
        /// "isEdit".
        /// </summary>
        [Reactive]
        public bool IsEdit { get; set; }

        public ICommand RemoveCommand { get; }

        public ICommand SaveCommand { get; }

        public ICommand CancelCommand { get; }

        public ICommand AdjustCommand {get;}
    }
}
