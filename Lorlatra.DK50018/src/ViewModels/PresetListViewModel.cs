/*
 * Lists one item for each PresetType value and lets the user read the preset that is active on the
 * board, set a different one, and go on to adjust its CVs. OnNavigatedTo runs the read every time
 * the page appears. A successful read or set marks the matching item, keeps the preset in
 * cvResultAllOutputs and sets IsEdit, and AdjustCVs passes that preset on to the next page.
 * Feedback goes into two text lines, Status and Action, and a one-shot timer clears them three
 * seconds later. SetTimer chooses which of the two lines gets cleared. Tapping an item and reading
 * the preset both do nothing while IsBusy is set.
 */
using System;
using System.Windows.Input;
using Lorlatra.DK50018.Board;
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Types;
using ReactiveUI;
using System.Collections.ObjectModel;
using Acr.UserDialogs;
using System.Reactive;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.Extentions;
using Prism.Navigation;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.State;
using Lorlatra.Layout.MarkupExtension;
using ReactiveUI.Fody.Helpers;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.Layout.Models;
using System.Timers;
using Lorlatra.DK50018.Collections;

namespace Lorlatra.DK50018.ViewModels
{
    public class PresetListViewModel : ViewModel
    {
        private DK50018ConfigurationCollection _configCollection;
        private System.Timers.Timer Timer { get; set; }
        /// <summary>
        /// Records which lines to clear, then starts the countdown again. Stopping and restarting
        /// an enabled timer begins a new full 3000 ms interval, so a new message gets the whole
        /// three seconds rather than whatever was left of the previous one.
        /// </summary>
        private void SetTimer(bool status, bool action)
        {
            this.status = status;
            this.action = action;
            if (Timer.Enabled)
            {
                Timer.Stop();
                Timer.Start();
            }
            else
            {
                Timer.Start();
            }
        }
        /// <summary>
        /// Holds the last preset confirmed by a read or a set. Until one succeeds it keeps the
        /// default value of PresetType. AdjustCVs uses it to pick and parameterize the next page.
        /// </summary>
        private PresetType cvResultAllOutputs;
        /// <summary>
        /// The Elapsed handler reads these flags. True means Status or Action, respectively, is
        /// blanked when the timer fires.
        /// </summary>
        private bool status, action;

        [Reactive] public string Status { get; set; }
        [Reactive] public string Action { get; set; }

        public ObservableCollection<PresetListItemViewModel> Items { get; } = new ObservableCollection<PresetListItemViewModel>();

        public PresetListViewModel(INavigationService navigationService, ILocalHost host, IAppEvent appEvent, IDK50018State dK50018State, IUserDialogs dialogs, DK50018ConfigurationCollection configCollection) : base(navigationService)
        {
            _configCollection = configCollection;
            Timer = new System.Timers.Timer();
            Timer.Interval = 3000;
            // System.Timers.Timer raises Elapsed on a thread-pool thread because no
            // SynchronizingObject is set here, so these property changes come from off the UI
            // thread.
            Timer.Elapsed += (s, e) =>
            {
                if (status) Status = "";
                if (action) Action = "";
            };
            // With AutoReset false the timer fires once per Start, so each message is cleared once
            // rather than every three seconds.
            Timer.AutoReset = false;
            // Items gets one entry per PresetType value, in the enum's declaration order, before
            // any command exists.
            Init();

            Title = LanguageProvider.Get(TextType.DK50018Cv_Title);
            CanBack = true;
            CanClose = true;

            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Navigating);
            });

            ItemTappedCommand = ReactiveCommand.CreateFromTask(async (PresetListItemViewModel item) =>
            {
                if (!IsBusy)
                {
                    IsBusy = true;

                    Status = "";
                    Action = $"{LanguageProvider.Get(TextType.SetPreset)} {item.Type.GetNumberOfThePreset()}";

                    // A null address is reported the same way as a failed upload, and no preset is
                    // set.
                    var address = await dK50018State.Board.GetBoardAddress();
                    // A failed read (null) is reported like a failed upload, and nothing is set.
                    if (address == null)
                    {
                        Status = LanguageProvider.Get(TextType.AppCloud_UploadError);
                        SetTimer(true, true);
                        IsBusy = false;
                        return;
                    }
                    // This is the highest long address at which the preset's whole block of
                    // addresses still fits under MAX_ADDRESS. For example, with a maximum of 100
                    // and a preset that uses 4 addresses, the limit is 100 − 4 + 1 = 97, which
                    // covers addresses 97 to 100.
                    var currentPresetMaxAddress = DK50018Board.MAX_ADDRESS - item.Type.GetPresetAddressCount() + 1;

                    if (address.LongAddress > currentPresetMaxAddress)
                    {

                        var msg = $"{LanguageProvider.Get(TextType.DK50018Cv_AddressInvalidPreset)}\n{LanguageProvider.Get(TextType.DK50018Cv_AdressInPresetHasToBeMax)} {currentPresetMaxAddress.ToString()}";
                        // In Acr.UserDialogs the second argument is the title and the third is the
                        // OK text. A true result therefore means the user chose the button that
                        // offers to move the address to the limit.
                        var result = await dialogs.ConfirmAsync(msg, LanguageProvider.Get(TextType.AddressChange_Continue), $"{LanguageProvider.Get(TextType.DK50018Cv_AdressChange_To)} {currentPresetMaxAddress.ToString()}", null);
                        if (result)
                        {
                            // The short and long parts are both set to the limit, and the address
                            // type is Long.
                            var newAddress = new BoardAddress()
                            {
                                AddressType = BoardAddressType.Long,
                                ShortAddress = currentPresetMaxAddress,
                                LongAddress = currentPresetMaxAddress
                            };
                            await dK50018State.Board.SetBoardAddress(newAddress);
                        }
                        else
                        {
                            // If the user declines, the address stays as it was and no preset is
                            // sent. Both text lines are cleared after three seconds.
                            IsBusy = false;
                            SetTimer(true, true);
                            return;
                        }
                    }

                    var cvResult = await dK50018State.Board.SetPreset(item.Type);

                    if (cvResult.Result == CvResultType.Success)
                    {
                        Status = LanguageProvider.Get(TextType.AppCloud_UploadSuccessful);
                        SetTimer(true, true);
                        // Each item is told which preset is now applied so it can update its own
                        // selection state.
                        foreach (var i in Items)
                        {
                            i.OnSelectionChange(cvResult.Value);
                        }
                        cvResultAllOutputs = cvResult.Value;
                        // IsEdit turns on the option to adjust the CVs of the preset just applied.
                        IsEdit = true;

                    }
                    else
                    {
                        Status = LanguageProvider.Get(TextType.AppCloud_UploadError);
                        SetTimer(true, true);
                    }

                    IsBusy = false;
                }
            });

            GetCurrentPeset = ReactiveCommand.Create(async () =>
            {
                if (!IsBusy)
                {
                    IsBusy = true;

                    Status = "";
                    Action = LanguageProvider.Get(TextType.GetCurrentPreset);
                    CvResult<PresetType?> result;
                    try
                    {
                        result = await dK50018State.Board.GetCurrentPreset();
                    }
                    catch
                    {
                        // A read that throws (the connection lost) is reported as a failed read.
                        result = new CvResult<PresetType?>() { Result = CvResultType.Error };
                    }

                    if (result.Result == CvResultType.Success)
                    {
                        // A successful read with no value means the board holds no preset. Instead
                        // of marking an item, the user is asked to choose one. The request starts
                        // with the selected configuration's name, or becomes a different message
                        // when there is no name.
                        if (result.Value.HasValue)
                        {
                            Status = LanguageProvider.Get(TextType.AppCloud_UploadSuccessful);
                            SetTimer(true, true);
                            foreach (var item in Items)
                            {
                                item.OnSelectionChange(result.Value.Value);
                            }

                            cvResultAllOutputs = result.Value.Value;

                            IsEdit = true;
                        }
                        else
                        {
                            var cfg = await _configCollection.FindSelectedConfig();
                            string cfgName = "";
                            if (cfg != null)
                            {
                                cfgName = cfg.Name;
                            }
                            if (string.IsNullOrWhiteSpace(cfgName))
                            {
                                Action = LanguageProvider.Get(TextType.DK50018Cv_ConfigIsntSelected);
                            }
                            else
                            {
                                Action = $"{cfgName}{LanguageProvider.Get(TextType.DK50018Cv_SelectPreset)}";
                            }
                            // Only Status is cleared, so the instruction in Action stays visible
                            // until the user acts.
                            SetTimer(true, false);
                            foreach (var item in Items)
                            {
                                // Every item becomes selectable and none is marked, because there
                                // is no current preset to highlight.
                                item.CanSelect = true;
                                item.IsSelected = false;
                            }

                        }
                    }
                    else
                    {
                        Status = LanguageProvider.Get(TextType.AppCloud_UploadError);
                        SetTimer(true, true);
                    }

                    IsBusy = false;
                }
            });
            // These two commands only navigate, and only when no board operation is running. They
            // never set IsBusy themselves.
            SwitchBoard = ReactiveCommand.Create(async () => {
                if (!IsBusy)
                {
                    await navigationService.NavigateAsync(DK50018ViewType.SwitchBoard);
                }
            });
            BoardAddress = ReactiveCommand.Create(async () => {
                if (!IsBusy)
                {
                    await navigationService.NavigateAsync(DK50018ViewType.BoardAddress);
                }
            });
            AdjustCVs = ReactiveCommand.Create(async () => {
                // The address is read, and the shared edit configuration is replaced with a new
                // preset configuration marked unsaved, each time this command runs, before the
                // IsBusy check.
                var address = await dK50018State.Board.GetBoardAddress();
                dK50018State.EditConfiguration = ConfigurationFactory.CreatePreset();
                dK50018State.IsSavedConfiguration = false;
                if (!IsBusy)
                {
                    IsBusy = true;

                    // The next page receives the board address value, output 0, and the last
                    // confirmed preset.
                    NavigationParameters navPar = new NavigationParameters()
                    {
                        {"AddressId", address.Value },
                        {"OutputId", 0 },
                        {"cvResult", cvResultAllOutputs }
                    };
                    // Presets 7 through 12 open the signal parameters page. Every other value,
                    // including the default when nothing has been read, opens the output
                    // configuration page.
                    if (cvResultAllOutputs == PresetType.Preset7 ||
                        cvResultAllOutputs == PresetType.Preset8 ||
                        cvResultAllOutputs == PresetType.Preset9 ||
                        cvResultAllOutputs == PresetType.Preset10 ||
                        cvResultAllOutputs == PresetType.Preset11 ||
                        cvResultAllOutputs == PresetType.Preset12)
                    {
                        await navigationService.NavigateAsync(DK50018ViewType.SignalParameters, navPar);
                    }
                    else
                    {
                        await navigationService.NavigateAsync(DK50018ViewType.OutputConfiguration, navPar);
                    }

                    IsBusy = false;
                }
            });
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Re-reads the preset from the board every time the page appears, including when
            // returning from another page; the read sets IsEdit when the board holds a preset.
            IsEdit = false;
            GetCurrentPeset.Execute(null);
        }

        void Init()
        {
            foreach (PresetType item in Enum.GetValues(typeof(PresetType)))
            {
                Items.Add(new PresetListItemViewModel(item));
            }
        }

        public ICommand SwitchBoard { get; }
        public ICommand BoardAddress { get; }
        public ICommand GetCurrentPeset { get; }
        public ICommand ItemTappedCommand { get; }
        public ICommand AdjustCVs { get; }

        [Reactive] public bool IsEdit { get; set; }
    }
}
