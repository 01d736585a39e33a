using DLToolkit.Forms.Controls;
using Lorlatra.DK50018.Commands;
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Exceptions;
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
using Lorlatra.Layout.Events;
using Lorlatra.Layout.State;
using Lorlatra.DK50018.Messages;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.Warpper;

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

        /// <summary>
        /// async void, since the navigation override returns void; an exception thrown by the board
        /// call is not observed by the caller.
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

                _decoderAddress = await _dK50018State.Board.GetDecoderAddress();

                // A null result means no decoder answered; the address and entry text then keep
                // their earlier values.
                if (_decoderAddress != null)
                {
                    DecoderAddress = _decoderAddress.Value;
                    EntryText = $"{DecoderAddress}";
                    Status = LanguageProvider.Get(TextType.WriteDecoderAddress);
                }
                else
                {
                    Status = LanguageProvider.Get(TextType.DigtalDecoderNotFound);
                }

                // IsBusy is cleared only on the normal path, so if the await throws it stays true,
                // and later visits skip the read.
                IsBusy = false;
            }

            IsNavigated = true;
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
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

        DecoderAddress _decoderAddress;

        public ICommand ConfigureDevice { get; }
        public ICommand CancelCommand { get; }
    }
}
