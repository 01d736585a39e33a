/*
 * Lets the user adjust the light, fade, flash, pulse and random settings for a group of address
 * outputs and sends them to the board. On navigation it fills savedOutputList from parameters or
 * from a preset, copies the first model's values into the reactive properties through UpdateView
 * and keeps a snapshot in savedConfig. After that, changing an effect flag or using a slider
 * writes the current values into each saved model, replaces that output's entry in
 * EditConfiguration and sends a live configuration with a mode number. IsBusy, isViewUpdated and
 * isCancelSettings decide whether a send runs. Save and Cancel end the session, and
 * OnNavigatedFrom passes the list back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Lorlatra.DK50018.Collections;
using Lorlatra.DK50018.Dictionaries;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Helpers;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.DK50018.ViewModels
{
    public class OutputConfigurationViewModel : ViewModel
    {
        /// <summary>
        /// The command TryCommand sends on its next run. It flips between Green and Red after each
        /// run, so repeated presses alternate.
        /// </summary>
        private AddressCommandType defaultAddresCommandType = AddressCommandType.Green;
        private IDK50018State _dK50018State;
        /// <summary>
        /// Set at the end of UpdateView. ApplyEffects does nothing until it is true, so the
        /// subscriptions that fire during construction never touch savedOutputList while it is
        /// still null.
        /// </summary>
        private bool isViewUpdated;
        /// <summary>
        /// True when the outputs came from navigation parameters. It selects the Save branch and,
        /// when false, lets UpdateView set AddressState from the first model.
        /// </summary>
        private bool isCurrentConfigEdit;
        private bool isEditFromSwitchConfig;
        /// <summary>
        /// Set when "AdjustPerOutputs" is passed. In this mode Save only updates the models and
        /// goes back, with no naming step, and OnNavigatedFrom removes the outputs' entries.
        /// </summary>
        private bool isConfigPerOutput;
        /// <summary>
        /// True only while CancelCommand restores values. It keeps the property subscriptions and
        /// slider commands from sending each restored value one by one, so Cancel can send them all
        /// once.
        /// </summary>
        private bool isCancelSettings;
        /// <summary>
        /// Read from "cvResult". It is used only when no outputs were passed, to build the list
        /// from PresetFactory.
        /// </summary>
        private PresetType adjustPresetType;
        /// <summary>
        /// The models being edited. CreateConfig(model) writes the current property values into
        /// these models, and every send and save goes through this list.
        /// </summary>
        private IList<AddressOutputModel> savedOutputList;
        /// <summary>
        /// This list is set on navigation but never read.
        /// </summary>
        private IList<AddressOutputModel> savedOldConfigs;
        /// <summary>
        /// A snapshot of the first model's values, taken by UpdateView. CancelCommand restores the
        /// properties from it.
        /// </summary>
        private OutputConfigurationModel savedConfig;

        /// <summary>
        /// Builds every command and the property subscriptions. The lambdas capture the injected
        /// services and use them later, after navigation has filled the lists.
        /// </summary>
        public OutputConfigurationViewModel(
                            INavigationService navigationService,
                            IUserDialogs dialogs,
                            DK50018ConfigurationCollection configCollection,
                            IAppEvent appEvent,
                            IDK50018State dK50018State)
                                    : base(navigationService)
        {
            _dK50018State = dK50018State;
            // This is the default title. OnNavigatedTo adds the output number when an OutputId is
            // passed.
            Title = LanguageProvider.Get(TextType.Output);
            CanBack = true;
            CanClose = true;
            CloseCommand = ReactiveCommand.Create(
                () =>
                {
                    // Only raises the app event; this command does not navigate by itself.
                    appEvent.OnEvent.Execute(AppEventType.AdjustOutputSettingsClose);
                });
            // Deletes the EditConfiguration entry for OutputId, if there is one, and then goes
            // back.
            RemoveCommand = ReactiveCommand.Create(() =>
            {
                var AdressOutput = _dK50018State.EditConfiguration.GetByOutput(OutputId);
                if (AdressOutput != null)
                {
                    _dK50018State.EditConfiguration.AddressOutputs.Remove(AdressOutput);
                }
                navigationService.GoBackAsync();
            });
            // Switches each address in savedOutputList with the current command. A HashSet keeps
            // each address to one call: outputs on addresses 5, 5 and 7 give two calls. IsBusy
            // blocks a second run while the first is still awaiting the board.
            TryCommand = ReactiveCommand.Create(
                 async () =>
                 {
                     if (!IsBusy)
                     {
                         IsBusy = true;
                         var savedUniqueList = new HashSet<AddressType>();
                         foreach (var item in savedOutputList)
                         {
                             savedUniqueList.Add(item.Address);
                         }
                         foreach (AddressType savedUniqueConfig in savedUniqueList)
                         {
                             await _dK50018State.Board.SetSwitchAddress(savedUniqueConfig, defaultAddresCommandType);
                         }
                         if (defaultAddresCommandType == AddressCommandType.Green)
                         {
                             defaultAddresCommandType = AddressCommandType.Red;
                         }
                         else
                         {
                             defaultAddresCommandType = AddressCommandType.Green;
                         }
                         IsBusy = false;
                     }
                 });
            // Each slider sends with its own mode. Light uses "setEffects" (mode 0), fade and
            // flash use "setSpeed" (mode 1), and pulse uses "setPulseSpeed" (mode 2).
            LightSliderCommand = ReactiveCommand.Create(async () => {
                if (!isCancelSettings)
                {
                    await ApplyEffects("setEffects");
                }
            });

            FadeSliderCommand = ReactiveCommand.Create(async () => {

                if (!isCancelSettings)
                {
                    await ApplyEffects("setSpeed");
                }
            });
            FlashSliderCommand = ReactiveCommand.Create(async () => {
                if (!isCancelSettings)
                {
                    await ApplyEffects("setSpeed");
                }
            });
            PulseSliderCommand = ReactiveCommand.Create(async () => {
                if (!isCancelSettings)
                {
                    await ApplyEffects("setPulseSpeed");
                }
            });

            // Writes the current values into every saved model first. In per-output mode each
            // output's entry is removed and not re-added, and then the page goes back. The other
            // two branches both replace each output's entry with the updated model.
            SaveCommand = ReactiveCommand.Create(async () =>
            {
                if (isConfigPerOutput)
                {
                    foreach (var adresOut in savedOutputList)
                    {
                        var AdressOutput = _dK50018State.EditConfiguration.GetByOutput((int)adresOut.Output);
                        if (AdressOutput != null)
                        {
                            _dK50018State.EditConfiguration.AddressOutputs.Remove(AdressOutput);
                        }
                        CreateConfig(adresOut);
                    }
                    await navigationService.GoBackAsync();
                }
                else if (isCurrentConfigEdit)
                {
                    foreach (var adresOut in savedOutputList)
                    {
                        var AdressOutput = _dK50018State.EditConfiguration.GetByOutput((int)adresOut.Output);
                        if (AdressOutput != null)
                        {
                            _dK50018State.EditConfiguration.AddressOutputs.Remove(AdressOutput);
                        }
                        var editedAdressOutput = CreateConfig(adresOut);
                        _dK50018State.EditConfiguration.AddressOutputs.Add(editedAdressOutput);
                    }
                }
                else
                {
                    foreach (var outputPreset in savedOutputList)
                    {
                        var AdressOutput = _dK50018State.EditConfiguration.GetByOutput((int)outputPreset.Output);
                        if (AdressOutput != null)
                        {
                            _dK50018State.EditConfiguration.AddressOutputs.Remove(AdressOutput);
                        }
                        var CurrentOutput = CreateConfig(outputPreset);
                        _dK50018State.EditConfiguration.AddressOutputs.Add(CurrentOutput);
                    }
                }

                // Runs only outside per-output mode. If a live send still holds IsBusy, the naming
                // and storing step is skipped for this press.
                if (!IsBusy && !isConfigPerOutput)
                {
                    IsBusy = true;
                    var config = _dK50018State.EditConfiguration;
                    var result = await dialogs.PromptAsync(
                                                new PromptConfig
                                                {
                                                    Title = LanguageProvider.Get(TextType.Name),
                                                    Placeholder = LanguageProvider.Get(TextType.Text),
                                                    Text = config.Name
                                                });
                    // A cancelled prompt stores nothing. An empty name shows an alert and also
                    // stores nothing.
                    if (result.Ok)
                    {
                        if (string.IsNullOrEmpty(result.Text))
                        {
                            await dialogs.AlertAsync(
                                                    LanguageProvider.Get(TextType.NameIsEmpty),
                                                    LanguageProvider.Get(TextType.Text));
                        }
                        else
                        {
                            config.Name = result.Text;
                            // An empty Id marks a configuration not yet in the collection, so it
                            // is added; otherwise it is updated. The matching app event is raised
                            // in each case.
                            if (config.Id == Guid.Empty)
                            {
                                await configCollection.AddAsync(config);
                                appEvent.OnEvent.Execute(AppEventType.DK50018ConfigurationAdded);
                            }
                            else
                            {
                                await configCollection.UpdateAsync(config);
                                appEvent.OnEvent.Execute(AppEventType.DK50018ConfigurationUpdated);
                            }
                            // The configuration is already stored by this point, whether or not
                            // the board accepts it. On failure only an alert is shown and the page
                            // stays open.
                            if (await dK50018State.Board.SetConfiguration(config))
                            {
                                await navigationService.NavigateAsync(DK50018ViewType.ConfigurationActions);
                            }
                            else
                            {
                                await dialogs.AlertAsync(
                                        LanguageProvider.Get(TextType.Error),
                                        null,
                                        null);
                            }
                        }
                    }
                    IsBusy = false;
                }
            });

            // The order matters here. The flag is set first so the eight assignments do not each
            // trigger a send. Then the values are written back into the models, sent once in mode
            // 3, the flag is cleared and the page goes back. If IsBusy is set, ApplyEffects skips
            // that final send.
            CancelCommand = ReactiveCommand.Create(async () => {
                isCancelSettings = true;

                FadeEffect = savedConfig.FadeEffect;
                FlashEffect = savedConfig.FlashEffect;
                PulseMode = savedConfig.PulseMode;
                RandomEffect = savedConfig.RandomEffect;
                FadeSpeed = savedConfig.FadeSpeed;
                FlashSpeed = savedConfig.FlashSpeed;
                Light = savedConfig.Light;
                PulseSpeed = savedConfig.PulseSpeed;

                foreach (var savedOutputItem in savedOutputList)
                {
                    CreateConfig(savedOutputItem);
                }

                await ApplyEffects("cancelingProcess");

                isCancelSettings = false;

                await navigationService.GoBackAsync();

            });

            // WhenAnyValue also emits the current value when it subscribes. At construction
            // isViewUpdated is false, so nothing is sent. After that, each change of these four
            // flags sends in mode 0.
            this.WhenAnyValue(x => x.FlashEffect).Subscribe(async x => {
                if (!isCancelSettings)
                {
                    await ApplyEffects("setEffects");
                }
            });
            this.WhenAnyValue(x => x.RandomEffect).Subscribe(async x => {
                if (!isCancelSettings)
                {
                    await ApplyEffects("setEffects");
                }
            });
            this.WhenAnyValue(x => x.FadeEffect).Subscribe(async x => {
                if (!isCancelSettings)
                {
                    await ApplyEffects("setEffects");
                }
            });
            this.WhenAnyValue(x => x.PulseMode).Subscribe(async x => {
                if (!isCancelSettings)
                {
                    await ApplyEffects("setEffects");
                }
            });
        }

        public ICommand RemoveCommand { get; }

        public ICommand TryCommand { get; }

        public ICommand SaveCommand { get; }

        public ICommand CancelCommand { get; }

        public ICommand LightSliderCommand { get; }

        public ICommand FadeSliderCommand { get; }

        public ICommand FlashSliderCommand { get; }

        public ICommand PulseSliderCommand { get; }


        /// <summary>
        /// The output index used for GetByOutput and OutputTypes.Items. The title shows it plus
        /// one, so 0 appears as "Output 1".
        /// </summary>
        private int OutputId { get; set; }

        /// <summary>
        /// Cast to AddressType when the parameterless CreateConfig builds a model.
        /// </summary>
        private int AddressId { get; set; }

        [Reactive]
        public bool FadeEffect { get; set; }

        [Reactive]
        public byte FadeSpeed { get; set; }

        [Reactive]
        public bool FlashEffect { get; set; }

        [Reactive]
        public byte FlashSpeed { get; set; }

        [Reactive]
        public byte Light { get; set; }

        [Reactive]
        public bool PulseMode { get; set; }

        [Reactive]
        public byte PulseSpeed { get; set; }

        [Reactive]
        public bool RandomEffect { get; set; }

        [Reactive]
        public bool IsEdit { get; set; }

        /// <summary>
        /// Set by IsNotPresetItem3. When false, CreateConfig(model) leaves each model's PulseMode
        /// as it was.
        /// </summary>
        [Reactive]
        public bool IsNotItem3Preset { get; set; }
        /// <summary>
        /// True stands for Green and false for Red in the parameterless CreateConfig.
        /// </summary>
        [Reactive]
        public bool AddressState { get; set; }

        /// <summary>
        /// Builds a new Custom model from the current properties. OutputId must be a valid index
        /// into OutputTypes.Items, because both Output and Type are read from it.
        /// </summary>
        private AddressOutputModel CreateConfig()
        {
            return new AddressOutputModel()
            {
                Address = (AddressType)AddressId,
                Output = OutputTypes.Items[OutputId],
                PresetItem = PresetItemType.Custom,
                AddressCommand = AddressState ? AddressCommandType.Green : AddressCommandType.Red,
                OutputConfiguration = new OutputConfigurationModel
                {
                    FadeEffect = FadeEffect,
                    FadeSpeed = FadeSpeed,
                    FlashEffect = FlashEffect,
                    FlashSpeed = FlashSpeed,
                    Light = Light,
                    PulseMode = PulseMode,
                    PulseSpeed = PulseSpeed,
                    RandomEffect = RandomEffect,
                    Type = OutputTypes.Items[OutputId]
                }
            };
        }

        /// <summary>
        /// Changes the given model in place and returns the same reference. Address, Output,
        /// PresetItem and AddressCommand stay untouched. PulseMode is copied only while
        /// IsNotItem3Preset is true.
        /// </summary>
        private AddressOutputModel CreateConfig(AddressOutputModel savedModel)
        {
            savedModel.OutputConfiguration.FadeEffect = FadeEffect;
            savedModel.OutputConfiguration.FadeSpeed = FadeSpeed;
            savedModel.OutputConfiguration.FlashEffect = FlashEffect;
            savedModel.OutputConfiguration.FlashSpeed = FlashSpeed;
            savedModel.OutputConfiguration.Light = Light;
            if (IsNotItem3Preset)
            {
                savedModel.OutputConfiguration.PulseMode = PulseMode;
            }
            savedModel.OutputConfiguration.PulseSpeed = PulseSpeed;
            savedModel.OutputConfiguration.RandomEffect = RandomEffect;

            return savedModel;
        }

        /// <summary>
        /// Builds a new Custom model from the eight current values.
        /// </summary>
        private AddressOutputModel CreateConfig(int output)
        {
            return new AddressOutputModel()
            {
                PresetItem = PresetItemType.Custom,
                OutputConfiguration = new OutputConfigurationModel
                {
                    FadeEffect = FadeEffect,
                    FadeSpeed = FadeSpeed,
                    FlashEffect = FlashEffect,
                    FlashSpeed = FlashSpeed,
                    Light = Light,
                    PulseMode = PulseMode,
                    PulseSpeed = PulseSpeed,
                    RandomEffect = RandomEffect
                }
            };
        }

        /// <summary>
        /// Returns false without doing anything while the view is not yet filled or another send
        /// holds IsBusy, so a change made during a send is not sent. "initialConfig" sends the
        /// whole configuration with SetConfiguration. An unknown string still replaces the entries
        /// but returns false.
        /// </summary>
        private async Task<bool> ApplyEffects(string effectType)
        {
            if (isViewUpdated && !IsBusy)
            {
                bool result = false;
                IsBusy = true;

                // The old entry for each output is removed before the updated model is added, so
                // EditConfiguration keeps one entry per output.
                foreach (var savedOutput in savedOutputList)
                {
                    var AdressOutput = _dK50018State.EditConfiguration.GetByOutput((int)savedOutput.Output);
                    if (AdressOutput != null)
                    {
                        _dK50018State.EditConfiguration.AddressOutputs.Remove(AdressOutput);
                    }
                    var editedAdressOutput = CreateConfig(savedOutput);
                    _dK50018State.EditConfiguration.AddressOutputs.Add(editedAdressOutput);
                }

                var config = _dK50018State.EditConfiguration;

                if (effectType.Equals("setEffects"))
                {
                    result = await _dK50018State.Board.SetLiveConfiguration(config, 0);
                }
                else if (effectType.Equals("setSpeed"))
                {
                    result = await _dK50018State.Board.SetLiveConfiguration(config, 1);
                }
                else if (effectType.Equals("setPulseSpeed"))
                {
                    result = await _dK50018State.Board.SetLiveConfiguration(config, 2);
                }
                else if (effectType.Equals("cancelingProcess"))
                {
                    result = await _dK50018State.Board.SetLiveConfiguration(config, 3);
                }
                else if (effectType.Equals("initialConfig"))
                {
                    result = await _dK50018State.Board.SetConfiguration(config);
                }

                IsBusy = false;
                return result;
            }
            return false;
        }

        public OutputList OutputGroups;

        /// <summary>
        /// Assigns the current values to outputs 0 to 15. The entries it builds have no Address,
        /// Output or Type set. It is not called.
        /// </summary>
        private async Task<bool> ApplyEffectsValue() {
            if (isViewUpdated && !IsBusy)
            {
                IsBusy = true;
                for (int outputId = 0; outputId < 16; outputId++)
                {
                    var AdressOutput = _dK50018State.EditConfiguration.GetByOutput(outputId);
                    if (AdressOutput != null)
                    {
                        _dK50018State.EditConfiguration.AddressOutputs.Remove(AdressOutput);
                    }
                    var editedAdressOutput = CreateConfig(outputId);
                    _dK50018State.EditConfiguration.AddressOutputs.Add(editedAdressOutput);
                }

                var config = _dK50018State.EditConfiguration;

                var result = await _dK50018State.Board.SetLiveConfiguration(config, 1);

                IsBusy = false;
                return result;
            }
            return false;
        }

        /// <summary>
        /// Runs on every visit and rebuilds both lists, so nothing carries over from an earlier
        /// visit. The parameters are read in a fixed order before the view is filled.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            savedOutputList = new List<AddressOutputModel>();
            savedOldConfigs = new List<AddressOutputModel>();

            #region Check if per Output Parameter exists
            // Sets both the per-output flag and isCurrentConfigEdit.
            if (parameters.ContainsKey("AdjustPerOutputs"))
            {
                isConfigPerOutput = true;
                var savedConfigs = parameters.GetValue<IList<AddressOutputModel>>("AdjustPerOutputs");
                isCurrentConfigEdit = true;
                foreach (var item in savedConfigs)
                {
                    savedOutputList.Add(item);
                }
            }
            #endregion

            #region Check if frommEdit Parameter exists
            if (parameters.ContainsKey("isEdit"))
            {
                isEditFromSwitchConfig = parameters.GetValue<bool>("isEdit");
            }
            #endregion

            #region Check if adressId Parameter exists
            if (parameters.ContainsKey("AddressId"))
            {
                AddressId = parameters.GetValue<int>("AddressId");
            }
            #endregion

            #region Check if outputId Parameter exists
            if (parameters.ContainsKey("OutputId"))
            {
                OutputId = parameters.GetValue<int>("OutputId");
                Title = $"{LanguageProvider.Get(TextType.Output)} {OutputId + 1}";               
            }
            #endregion

            #region Check if adjusPresetType Parameter exists
            if (parameters.ContainsKey("cvResult"))
            {
                adjustPresetType = parameters.GetValue<PresetType>("cvResult");
            }
            #endregion

            #region If settings loaded from other config => edit preset
            // These models are appended after any that came from "AdjustPerOutputs", so both
            // parameters can add to the same list.
            if (parameters.ContainsKey("AdressOutput"))
            {
                var savedConfigs = parameters.GetValue<IList<AddressOutputModel>>("AdressOutput");
                isCurrentConfigEdit = true;
                foreach (var item in savedConfigs)
                {
                    savedOutputList.Add(item);
                }
            }
            #endregion

            // UpdateView has no awaits, so it sets isViewUpdated before ApplyEffects checks it.
            // Because of this, the first full send to the board is not skipped.
            if(savedOutputList.Count != 0)
            {
                UpdateView(savedOutputList, isCurrentConfigEdit);
                await ApplyEffects("initialConfig");
            }
            else
            {
                // With no outputs passed, the list comes from the preset. UpdateView needs at
                // least one item, because it reads index 0.
                foreach (var Output in PresetFactory.GetAddressOutput(adjustPresetType))
                {
                    savedOutputList.Add(Output);
                }            
                // Being false makes UpdateView take AddressState from the first preset model's
                // command.
                isCurrentConfigEdit = false;

                UpdateView(savedOutputList, isCurrentConfigEdit);
                UpdateConfigInfo();
            }
            
        }

        /// <summary>
        /// Leaving the page by any route, including Save and Cancel, runs this step. In per-output
        /// mode it removes the outputs. With isEdit it puts every saved model in place of the
        /// output's entry. The list is passed back to the previous page as "AdjustOutputs".
        /// </summary>
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            if (isConfigPerOutput)
            {
                foreach(var adresOut in savedOutputList)
                {
                    var AdressOutput = _dK50018State.EditConfiguration.GetByOutput((int)adresOut.Output);
                    if (AdressOutput != null)
                    {
                        _dK50018State.EditConfiguration.AddressOutputs.Remove(AdressOutput);
                    }
                }
            }
            if (isEditFromSwitchConfig)
            {
                foreach (var savedOutput in savedOutputList)
                {
                    // The live updates already hold an entry for the output; it is replaced, not
                    // added a second time.
                    var AdressOutput = _dK50018State.EditConfiguration.GetByOutput((int)savedOutput.Output);
                    if (AdressOutput != null)
                    {
                        _dK50018State.EditConfiguration.AddressOutputs.Remove(AdressOutput);
                    }
                    _dK50018State.EditConfiguration.AddressOutputs.Add(savedOutput);
                }
            }      
            

            // The same list object is passed back, including the values written into its models on
            // this page.
            parameters.Add("AdjustOutputs", savedOutputList);
            base.OnNavigatedFrom(parameters);
        }

        /// <summary>
        /// This is an async void method, so callers do not wait for it. Its writes to
        /// EditConfiguration can land after the view is already shown. A decoder address or protocol
        /// read that fails leaves DecoderAddress or IsBaseAddressZ21Roco unchanged.
        /// </summary>
        private async void UpdateConfigInfo()
        {
            var decoderAddress = await _dK50018State.Board.GetDecoderAddress();

            // A failed read (null) leaves the configuration's decoder address as it is.
            if (decoderAddress != null)
            {
                _dK50018State.EditConfiguration.DecoderAddress = decoderAddress.LongAddress;
                _dK50018State.EditConfiguration.AddressType = decoderAddress.AddressType;
            }


            // Only a Success result changes the flag: true stores 1 and false stores 0.
            var protocolState = await _dK50018State.Board.GetProtocolType();
            if (protocolState.Result == Lorlatra.Layout.Models.CvResultType.Success)
            {
                if (protocolState.Value)
                {
                    _dK50018State.EditConfiguration.IsBaseAddressZ21Roco = 1;
                }
                else
                {
                    _dK50018State.EditConfiguration.IsBaseAddressZ21Roco = 0;
                }
            }
        }

        /// <summary>
        /// Reads only the first model and copies each of the eight values into both the properties
        /// and savedConfig. If that first item is null, nothing is set and isViewUpdated stays
        /// false, so live sends stay off.
        /// </summary>
        private async void UpdateView(IList<AddressOutputModel> savedAdressOutputModel, bool isCurrentConfigEdit)
        {
            var savedAdressOutputModelTemp = savedAdressOutputModel[0];

            if (savedAdressOutputModelTemp != null)
            {
                // Worked out before the values are copied, so later writes through
                // CreateConfig(model) already know whether to leave PulseMode alone.
                IsNotPresetItem3(savedAdressOutputModel);
                savedConfig = new OutputConfigurationModel();
                var savedOutputConfiguration = savedAdressOutputModelTemp.OutputConfiguration;

                FadeEffect = savedOutputConfiguration.FadeEffect;
                savedConfig.FadeEffect = savedOutputConfiguration.FadeEffect;
                FadeSpeed = savedOutputConfiguration.FadeSpeed;
                savedConfig.FadeSpeed = savedOutputConfiguration.FadeSpeed;
                FlashEffect = savedOutputConfiguration.FlashEffect;
                savedConfig.FlashEffect = savedOutputConfiguration.FlashEffect;
                FlashSpeed = savedOutputConfiguration.FlashSpeed;
                savedConfig.FlashSpeed = savedOutputConfiguration.FlashSpeed;
                Light = savedOutputConfiguration.Light;
                savedConfig.Light = savedOutputConfiguration.Light;
                PulseMode = savedOutputConfiguration.PulseMode;
                savedConfig.PulseMode = savedOutputConfiguration.PulseMode;
                PulseSpeed = savedOutputConfiguration.PulseSpeed;
                savedConfig.PulseSpeed = savedOutputConfiguration.PulseSpeed;
                RandomEffect = savedOutputConfiguration.RandomEffect;
                savedConfig.RandomEffect = savedOutputConfiguration.RandomEffect;
                if (isCurrentConfigEdit == false)
                {
                    AddressState = savedAdressOutputModelTemp.AddressCommand == AddressCommandType.Green;
                }                
                IsEdit = true;
                // Set last, so the property assignments above do not start sends through the
                // subscriptions.
                isViewUpdated = true;
            }

        }

        /// <summary>
        /// Compares only the first two models. A first model of Item3 gives false, and two Custom
        /// models whose PulseMode differs also give false. A list with one item gives true.
        /// </summary>
        public void IsNotPresetItem3(IList<AddressOutputModel> savedAdressOutputModel)
        {
            if (savedAdressOutputModel.Count > 1)
            {
                bool isPulseModeNotDifferent = (savedAdressOutputModel[0].OutputConfiguration.PulseMode == savedAdressOutputModel[1].OutputConfiguration.PulseMode);
                IsNotItem3Preset = !(savedAdressOutputModel[0].PresetItem == PresetItemType.Item3) && isPulseModeNotDifferent;
            }
            else
            {
                IsNotItem3Preset = true;
            }
        }
    }

}
