/*
 * Edits one signal inside the shared edit configuration held by IDK50018State. Each output tap
 * adds or removes a SignalModel for that signal right away, and UpdateView then copies the
 * configuration's per-output flags back onto sixteen list items. OnNavigatedTo sets SignalId and
 * snapshots the signal's existing entries and type. Only after that does it turn on the
 * SelectedType subscription, which rewrites the type of every entry for this signal. Save just
 * navigates back because changes are already in place, Cancel restores the snapshot, and Remove
 * deletes every entry for the signal.
 */
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.ViewModels.Items;
using Prism.Navigation;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using Lorlatra.DK50018.Dictionaries;
using ReactiveUI;
using System.Windows.Input;
using Acr.UserDialogs;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Collections;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using System.Linq;
using DynamicData;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.DK50018.ViewModels
{
    public class SignalConfigurationViewModel : ViewModel
    {
        private IDK50018State _dK50018State;
        private PresetType adjustPresetType;
        private IList<SignalModel> savedOutputList;

        public SignalConfigurationViewModel(INavigationService navigationService, IAppEvent appEvent, IDK50018State dK50018State) : base(navigationService)
        {
            _dK50018State = dK50018State;
            CanBack = true;
            CanClose = true;
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Close);
            });

            // Outputs must be filled before anything calls UpdateView, which indexes
            // Outputs[0..15] directly.
            Outputs = new List<ListItemViewModel>();
            SignalTypes = new List<SignalTypeModel>();
            InitOutputs();
            InitSignals();

            // Like the address configuration, a tap changes the edit configuration at once: the
            // tapped output's group of four is given to this signal or taken from it.
            OutputSelectedCommand = ReactiveCommand.Create<int>(i =>
            {
                var group = OutputTypes.Items[i].GetGroup();
                // An entry counts as this output's only when both its AddressGroup (SignalId cast
                // to AddressGroupType) and its OutputGroup match, so a second tap on the same
                // output removes what the first tap added.
                var signal = _dK50018State.EditConfiguration.Signals.FirstOrDefault(x => x.AddressGroup == (AddressGroupType)SignalId && x.OutputGroup == group);
                if (signal != null)
                    _dK50018State.EditConfiguration.Signals.Remove(signal);
                else
                    _dK50018State.EditConfiguration.Signals.Add(new SignalModel { PresetItem = PresetItemType.Custom, SignalType = SelectedType.Type, AddressGroup = (AddressGroupType)SignalId, OutputGroup = group });
                UpdateView();
            });

            RemoveCommand = ReactiveCommand.Create(() =>
            {
                // Every entry for this signal is dropped before going back, so the signal ends
                // with no outputs.
                foreach (var item in _dK50018State.EditConfiguration.GetSignals(SignalId))
                    _dK50018State.EditConfiguration.Signals.Remove(item);
                navigationService.GoBackAsync();
            });

            ParametersCommand = ReactiveCommand.Create(() =>
            {
                navigationService.NavigateAsync(DK50018ViewType.SignalParameters, new NavigationParameters { { "Signals", _dK50018State.EditConfiguration.Signals } });
            });

            SaveCommand = ReactiveCommand.Create(() =>
            {
                // Nothing is written here; every tap and type change has already changed the edit
                // configuration.
                navigationService.GoBackAsync();
            });

            // Puts back the signals and the type the screen was opened with.
            CancelCommand = ReactiveCommand.Create(() =>
            {
                foreach (var item in _dK50018State.EditConfiguration.GetSignals(SignalId))
                    _dK50018State.EditConfiguration.Signals.Remove(item);
                foreach (var item in OldSignals)
                {
                    // The type is reset on each restored entry because the SelectedType
                    // subscription may have rewritten types while the screen was open.
                    item.SignalType = OldSignalType;
                    _dK50018State.EditConfiguration.Signals.Add(item);
                }
                navigationService.GoBackAsync();
            });

            this.WhenAnyValue(x => x.SelectedType).Subscribe(x =>
            {
                // IsNavigated keeps the assignments made in InitSignals and OnNavigatedTo from
                // overwriting stored types before a real user choice. A null type, which can come
                // from an unmatched FirstOrDefault, is ignored.
                if (IsNavigated && x != null)
                    foreach (var item in _dK50018State.EditConfiguration.GetSignals(SignalId))
                        item.SignalType = x.Type;
            });
        }

        private void InitOutputs()
        {
            // Item i is shown as i+1, so index 0 reads "1" and index 15 reads "16". The count must
            // match the loop in UpdateView.
            for (var i = 0; i < 16; i++)
                this.Outputs.Add(new ListItemViewModel
                {
                    Name = (i+1).ToString(),
                    IsSelected = false,
                    IsEnabled = true,
                    IsVisible = true
                });
        }

        private void InitSignals()
        {
            SignalTypes.Add(new SignalTypeModel(SignalType.DbDistantSignal, "DB_VR(German pre signal)"));
            SignalTypes.Add(new SignalTypeModel(SignalType.DbFrontAndMainSignal, "DB_VRHP(German pre- and main signal)"));
            SignalTypes.Add(new SignalTypeModel(SignalType.DbMainSignal, "DB_HP(German main signal)"));
            SignalTypes.Add(new SignalTypeModel(SignalType.NmbsSignal, "NMBS(Belgian Railway)"));
            SignalTypes.Add(new SignalTypeModel(SignalType.NsTripleColor, "NS(Dutch)"));
            // The first entry is the default, and it is the type given to new entries when the
            // signal had none before.
            SelectedType = SignalTypes[0];
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            if (parameters.ContainsKey("SignalId"))
            {
                SignalId = parameters.GetValue<int>("SignalId");
                // SignalId is zero-based, so SignalId 0 gets the title "Signal 1" in the current
                // language.
                Title = $"{LanguageProvider.Get(TextType.Signal)} {SignalId + 1}";
                
                // This snapshot and the type read below are what Cancel puts back. IsEdit becomes
                // true only when the signal already had entries.
                OldSignals = _dK50018State.EditConfiguration.GetSignals(SignalId);
                if (OldSignals.Count > 0)
                {
                    IsEdit = true;
                    SelectedType = SignalTypes.FirstOrDefault(x => x.Type == OldSignals[0].SignalType);
                    OldSignalType = OldSignals[0].SignalType;
                }
            }

            if (parameters.ContainsKey("cvResult"))
            {
                adjustPresetType = parameters.GetValue<PresetType>("cvResult");
            }

            var tempList = PresetFactory.GetSignal(adjustPresetType);

            savedOutputList = new List<SignalModel>();
            foreach (var s in tempList)
            {
                savedOutputList.Add(s);
            }
            

            UpdateView();
            // Set last, so the SelectedType assignment above does not rewrite the signal's entries
            // during setup.
            IsNavigated = true;


        }

        private void UpdateView()
        {
            for (int i = 0; i < 16; i++)
            {
                // Each of the sixteen outputs takes its selected and enabled flags from the edit
                // configuration's answer for this signal and output index, keeping the list in
                // step after every change.
                var signal = _dK50018State.EditConfiguration.FromSignalOutput(SignalId, i);
                Outputs[i].IsSelected = signal.IsSelected;
                Outputs[i].IsEnabled = signal.IsEnabled;
            }
        }

        private int SignalId { get; set; }

        private bool IsNavigated { get; set; }

        private SignalType OldSignalType { get; set; }

        private IList<SignalModel> OldSignals { get; set; }

        [Reactive]
        public SignalTypeModel SelectedType { get; set; }

        [Reactive]
        public IList<SignalTypeModel> SignalTypes { get; set; }

        [Reactive]
        public bool IsEdit { get; set; }

        public IList<ListItemViewModel> Outputs { get; }

        public ICommand OutputSelectedCommand { get; }
        
        public ICommand RemoveCommand { get; }

        public ICommand ParametersCommand { get; }

        public ICommand SaveCommand { get; }

        public ICommand CancelCommand { get; }




    }

    /// <summary>
    /// Pairs a SignalType value with a readable label for the list of selectable signal types.
    /// </summary>
    public class SignalTypeModel
    {
        public SignalType Type { get; set; }
        public string Name { get; set; }
        public SignalTypeModel(SignalType type, string name)
        {
            Type = type;
            Name = name;
        }
    }
}
