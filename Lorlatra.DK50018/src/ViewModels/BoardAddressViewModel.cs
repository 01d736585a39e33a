/*
 * Reads a board's address, current preset and protocol type when the page is shown, then writes
 * the chosen address and protocol back on ConfigureDevice. IsBusy keeps the read, the write and
 * Cancel from overlapping. The shared _boardAddress object is loaded on navigation and then
 * updated in place by the StartAddress subscription, which ConfigureDevice sends as is.
 * IsNavigated stays false until the read finishes, so values set from the board do not count as
 * user edits.
 */
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using TextType = Lorlatra.Layout.Types.TextType;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lorlatra.DK50018.ViewModels
{
    public class BoardAddressViewModel : ViewModel
    {
        private const int MAX_SHORT_ADDRESS = 255;
        private const int MAX_LONG_ADDRESS = 9999;
        /// <summary>
        /// Upper bound of the address range; the highest allowed start address is this minus the
        /// preset's address count plus one.
        /// </summary>
        private const int MAX_ADDRESS = 2048;
        private const int MAX_ADDRESS_PER_OUTPUT = 2033;
        /// <summary>
        /// The protocol that will be written. It is set from the board read and later from user
        /// changes to ProtocolROCO.
        /// </summary>
        private bool isROCOProtocolChoose = false;
        private IDK50018State _dK50018State;
        /// <summary>
        /// Null until a read succeeds; the StartAddress subscription changes this object and
        /// ConfigureDevice sends it.
        /// </summary>
        private BoardAddress _boardAddress;

        public BoardAddressViewModel(INavigationService navigationService, IAppEvent appEvent, IDK50018State dK50018State) : base(navigationService)
        {
            _dK50018State = dK50018State;

            Title = LanguageProvider.Get(TextType.Bcu_SetBoardAddress);
            CanClose = true;
            CanBack = true;
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Close);
            });

            ConfigureDevice = ReactiveCommand.Create(async () =>
            {
                // A second tap during a read or write is ignored rather than queued.
                if (IsBusy)
                {
                    return;
                }

                IsBusy = true;
                Status = "";
                Action = LanguageProvider.Get(TextType.Bcu_BoardWrite);

                try
                {
                    await _dK50018State.Board.SetBoardAddress(_boardAddress);
                    // The second CV byte is 0 for ROCO and 1 otherwise, which matches the read in
                    // OnNavigatedTo, where a true protocol value means not ROCO.
                    if (isROCOProtocolChoose)
                    {
                        await _dK50018State.Board.SetCVValue(new byte[] { 48, 0 });
                    }
                    else
                    {
                        await _dK50018State.Board.SetCVValue(new byte[] { 48, 1 });
                    }
                    Status = LanguageProvider.Get(TextType.Bcu_BoardSendSucces);
                    await navigationService.GoBackAsync();
                }
                catch
                {
                    // A failure in either write keeps the page open with a failure status, and
                    // IsBusy is cleared below so the user can retry.
                    Status = LanguageProvider.Get(TextType.Bcu_BoardSendFailure);
                }
                IsBusy = false;
            });

            CancelCommand = ReactiveCommand.Create(async () =>
            {
                if (IsBusy)
                {
                    return;
                }
                IsBusy = true;
                await navigationService.GoBackAsync();
                IsBusy = false;
            });

            // The board address is only modified after navigation, so the value set while the
            // board is being read does not mark it as edited; a failed read leaves none to modify.
            this.WhenAnyValue(x => x.StartAddress).Subscribe(address =>
            {
                if (IsNavigated && _boardAddress != null)
                {
                    // Addresses up to 240 are marked short and higher ones long, e.g. 200 is short
                    // and 500 is long.
                    if (address <= 240)
                    {
                        _boardAddress.AddressType = BoardAddressType.Short;
                    }
                    else
                    {
                        _boardAddress.AddressType = BoardAddressType.Long;
                    }
                    // Both fields get the same value, so the address type alone decides which one
                    // the board uses.
                    _boardAddress.LongAddress = address;
                    _boardAddress.ShortAddress = address;
                }
            });

            this.WhenAnyValue(x => x.ProtocolROCO).Subscribe(roco =>
            {
                // During the read, OnNavigatedTo sets isROCOProtocolChoose itself, so this handler
                // only records later user changes.
                if (IsNavigated)
                {
                    isROCOProtocolChoose = roco;
                }
            });
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // A read is skipped while a write or Cancel is still running, but IsNavigated is still
            // set at the end.
            if (IsBusy == false)
            {
                IsBusy = true;
                Status = "";
                Action = LanguageProvider.Get(TextType.Bcu_BoardRead);
                _boardAddress = await _dK50018State.Board.GetBoardAddress();
                var preset = await _dK50018State.Board.GetCurrentPreset();
                // When the read fails, StartAddress, MaxAddress and EntryText keep their previous
                // values and only the status changes.
                if (_boardAddress != null)
                {
                    StartAddress = _boardAddress.Value;
                    if (preset.Value != null && preset.Value.HasValue)
                    {
                        // For example, a preset with 16 addresses gives 2048 - 16 + 1 = 2033, the
                        // same as the fallback used when no preset is known.
                        MaxAddress = MAX_ADDRESS - preset.Value.Value.GetPresetAddressCount() + 1;
                    }
                    else
                    {
                        MaxAddress = MAX_ADDRESS_PER_OUTPUT;
                    }
                    EntryText = string.Format("{0}", StartAddress);
                    Status = LanguageProvider.Get(TextType.Bcu_BoardWriteWait);
                }
                else
                {
                    Status = LanguageProvider.Get(TextType.Bcu_BoardSendFailure);
                }
                var protocolRes = await _dK50018State.Board.GetProtocolType();
                // If the protocol read fails, ProtocolROCO and the pending choice keep their
                // previous values.
                if (protocolRes.Result == Layout.Models.CvResultType.Success)
                {
                    if(protocolRes.Value)
                    {
                        ProtocolROCO = false;
                        isROCOProtocolChoose = false;
                    }
                    else
                    {
                        ProtocolROCO = true;
                        isROCOProtocolChoose = true;
                    }
                }
                IsBusy = false;
            }
            // From here on, StartAddress and ProtocolROCO changes are treated as user edits.
            IsNavigated = true;
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // Stops the subscriptions from changing _boardAddress or the protocol choice while the
            // page is not shown.
            IsNavigated = false;
        }

        private bool IsNavigated { get; set; }

        [Reactive]
        public string Status { get; set; }

        [Reactive]
        public string Action { get; set; }

        [Reactive]
        public int MaxAddress { get; set; }

        [Reactive]
        public int StartAddress { get; set; }

        [Reactive]
        public string EntryText { get; set; }

        [Reactive]
        public bool ProtocolROCO { get; set; }

        public ICommand ConfigureDevice { get; }

        public ICommand CancelCommand { get; }
    }
}
