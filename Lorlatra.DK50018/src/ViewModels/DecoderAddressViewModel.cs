/*
 * Reads the decoder's address from the board when the screen opens and no other operation is
 * running, shows it for editing, and writes the edited address back when the user confirms. The
 * field _decoderAddress is the shared state. OnNavigatedTo fills it from the board, the
 * DecoderAddress subscription updates its type and value as the user edits, and ConfigureDevice
 * sends it to the board. IsNavigated gates that subscription so that only changes made after
 * loading alter the field. IsBusy keeps the read, the write and the cancel from overlapping.
 */
using DLToolkit.Forms.Controls;
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.ViewModels.Items;
using Lorlatra.DK50018.Types;
using Prism;
using Prism.AppModel;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using ReactiveUI.Fody.Helpers;
using System;
using System.Reactive.Disposables;
using System.Windows.Input;
using Xamarin.Forms;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Layout.State;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Types;
using ReactiveUI;
using TextType = Lorlatra.Layout.Types.TextType;

namespace Lorlatra.DK50018.ViewModels
{
    /// <summary>
    /// Reads the decoder's current address from the board when the screen opens and shows it for
    /// editing.
    /// </summary>
    public class DecoderAddressViewModel : ViewModel
    {
        private const int MAX_SHORT_ADDRESS = 255;
        private const int MAX_LONG_ADDRESS = 9999;

        private bool IsNavigated { get; set; }

        private IDK50018State _dK50018State;

        public DecoderAddressViewModel(INavigationService navigationService, IAppEvent appEvent, IDK50018State dK50018State) : base(navigationService)
        {
            _dK50018State = dK50018State;

            Title = LanguageProvider.Get(TextType.DecoderAddress);
            CanClose = true;
            CanBack = true;
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Close);
            });

            // Sends the edited address to the board. On success it shows the success status and
            // goes back; if the call throws, the user stays on this screen with the failure
            // status.
            ConfigureDevice = ReactiveCommand.Create(async () =>
            {
                if (IsBusy)
                {
                    return;
                }

                IsBusy = true;
                // Cleared first so that a status from an earlier attempt is not shown while this
                // write runs.
                Status = "";
                Action = LanguageProvider.Get(TextType.WriteDecoderAddress);

                try
                {
                    await _dK50018State.Board.SetDecoderAddress(_decoderAddress);
                    Status = LanguageProvider.Get(TextType.Bcu_BoardSendSucces);
                    await navigationService.GoBackAsync();
                }
                catch
                {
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
                // Held busy during the back navigation so that ConfigureDevice cannot start a
                // write while the screen is leaving.
                IsBusy = true;
                await navigationService.GoBackAsync();
                IsBusy = false;
            });

            // Addresses up to 127 are short and anything above long, as DecoderAddress splits them.
            this.WhenAnyValue(x => x.DecoderAddress).Subscribe(address =>
            {
                if (IsNavigated)
                {
                    _decoderAddress.AddressType = address <= 127 ? BoardAddressType.Short : BoardAddressType.Long;
                    _decoderAddress.Value = address;
                }
            });
        }

        /// <summary>
        /// async void, since the navigation override returns void; an exception thrown by the board
        /// call is caught here, as the caller does not observe it.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The IsBusy guard keeps a second navigation from starting another read while one is
            // still pending.
            if (!IsBusy)
            {
                IsBusy = true;
                Status = "";
                Action = LanguageProvider.Get(TextType.SearchForDigitalDecoders);

                try
                {
                    // Replaces the whole object, including the address type the board reports.
                    _decoderAddress = await _dK50018State.Board.GetDecoderAddress();
                }
                catch
                {
                    _decoderAddress = null;
                }

                // A null result, or a read that throws, means no decoder answered; the address and
                // entry text then keep their earlier values.
                if (_decoderAddress != null)
                {
                    // This assignment fires the subscription, but IsNavigated is still false here,
                    // so the type read from the board is kept instead of being reset by the 127
                    // split. A long address of 100 therefore stays long.
                    DecoderAddress = _decoderAddress.Value;
                    EntryText = $"{DecoderAddress}";
                    Status = LanguageProvider.Get(TextType.WriteDecoderAddress);
                }
                else
                {
                    Status = LanguageProvider.Get(TextType.DigtalDecoderNotFound);
                }

                IsBusy = false;
            }

            // Set even when the read failed or was skipped because another operation was busy, so
            // every later change to DecoderAddress reaches _decoderAddress.
            IsNavigated = true;
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // Cleared on leaving, so that loading on the next OnNavigatedTo is again not treated
            // as a user edit.
            IsNavigated = false;
        }

        [Reactive]
        public string Status { get; set; }

        [Reactive]
        public string Action { get; set; }

        [Reactive]
        public int DecoderAddress { get; set; }
        [Reactive]
        public int MaxAddress { get; set; }
        [Reactive]
        public int StartAddress { get; set; }
        [Reactive]
        public string EntryText { get; set; }

        /// <summary>
        /// The board's own address object. The read fills it, the subscription edits it in place,
        /// and ConfigureDevice passes it whole to SetDecoderAddress. It is null before any read and
        /// after a failed one.
        /// </summary>
        DecoderAddress _decoderAddress;

        public ICommand ConfigureDevice { get; }
        public ICommand CancelCommand { get; }
    }
}
