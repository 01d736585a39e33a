/*
 * Talks to a decoder board over Bluetooth LE GATT. Init connects on demand and caches the service
 * and its four characteristics, and it clears that cache after a lost connection. Switching writes
 * to one characteristic, CV values go to the preset characteristic and CV packs go to the command
 * characteristic. ReadAsync sends a read pack and then waits. A notification handler on the read
 * characteristic stores the reply in readResult and cancels tokenSource, which ends the wait
 * early. Both fields are replaced at the start of each read.
 */
using System;
using ReactiveUI.Fody.Helpers;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Plugin.BluetoothLE;
using Lorlatra.Layout.Configuration;
using Xamarin.Forms;

namespace Lorlatra.DK50018.Board
{
    using Lorlatra.Layout.Models;

    /// <summary>
    /// Represents a decoder board with a known characteristics
    /// </summary>
    public class DK50018Proxy : Lorlatra.Layout.Models.IBoardProxy
    {
        private IDevice Device { get; set; }

        private IGattService DecoderService { get; set; }

        private IGattCharacteristic SwitchChasracteristic { get; set; }

        private IGattCharacteristic CommandCharacteristic { get; set; }

        private IGattCharacteristic ReadCharacteristic { get; set; }

        private IGattCharacteristic PresetCharacteristic { get; set; }

        private IDisposable NotifyService { get; set; }

        /// <summary>
        /// Milliseconds ReadAsync waits for the notification that carries the reply.
        /// </summary>
        private const int TIMEOUT = 1000;

        /// <summary>
        /// Created fresh by each ReadAsync and cancelled by the notification handler, so a reply
        /// ends that read's wait.
        /// </summary>
        private System.Threading.CancellationTokenSource tokenSource;

        /// <summary>
        /// Written only by the notification handler, so it stays null when no reply arrives.
        /// </summary>
        private byte[] readResult;

        /// <summary>
        /// Default number of bytes requested per read.
        /// </summary>
        private const byte PACK_LENGTH = 16;

        /// <summary>
        /// Construktor
        /// </summary>
        public DK50018Proxy(IDevice device)
        {
            this.Device = device;
        }

        public async Task<bool> SwitchAsync(byte address, byte value)
        {
            // Init runs outside the try, so connection or discovery exceptions reach the caller
            // instead of becoming false.
            await Init();

            try
            {
                // The payload is the address byte followed by the value byte, for example address
                // 3 and value 1 give {3, 1}.
                byte[] bytes = { address, value };

                await SwitchChasracteristic.Write(bytes);

                return true;
            } 
            catch
            {
                return false;
            }
        }

        public async Task<byte[]> ReadAsync(byte startAddress, int count = PACK_LENGTH)
        {
            // Cleared before sending so a reply from an earlier read can't be returned.
            readResult = null;
            tokenSource = new System.Threading.CancellationTokenSource();

            // The zero-filled Values array only sets how many bytes are requested. WriteAsync
            // calls Init, so the notification subscription exists before the wait starts.
            if (await this.WriteAsync(new CvPack
            {
                ActionType = Layout.Types.CvActionType.Read,
                StartAddress = startAddress,
                Values = new byte[count]
            }))
            {
                try
                {
                    // The filter swallows only the cancellation raised by a received notification.
                    // If 1000 ms pass without one, the delay ends normally.
                    await Task.Delay(TIMEOUT, tokenSource.Token);
                }
                catch (TaskCanceledException) when (tokenSource.Token.IsCancellationRequested)
                {

                }
            }

            // Null if the pack write failed or no notification arrived in time.
            return readResult;
        }

        public async Task<bool> WriteAsync(CvValue value)
        {
            await Init();

            try
            {
                // byte[] is sealed, so this cast uses the explicit conversion CvValue defines.
                byte[] data = (byte[])value;

                // Rx Timeout throws if no result comes within 2 seconds, and the catch turns that
                // into false.
                var result = await PresetCharacteristic.Write(data).Timeout(TimeSpan.FromSeconds(2));

                // On iOS a non-null result counts as success. On other platforms its Data must
                // also be non-null.
                if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                    return result != null;

                return result.Data != null;
            }
            catch
            {
                return false;
            }
        }

        public async Task<bool> WriteAsync(CvPack model)
        {
            await Init();

            try
            {
                byte[] data = (byte[])model;

                // Unlike the preset write, this write has no timeout.
                var result = await CommandCharacteristic.Write(data);

                if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                    return result != null;

                return result.Data != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Initialize characteristics
        /// </summary>
        public async Task Init()
        {
            // After a lost connection the cached service, the characteristics and the subscription
            // belong to the old link. They are cleared so the null checks below resolve them
            // again.
            if (Device.Status != ConnectionStatus.Connected)
            {
                DecoderService = null;
                SwitchChasracteristic = null;
                CommandCharacteristic = null;
                PresetCharacteristic = null;
                ReadCharacteristic = null;
                NotifyService?.Dispose();
                NotifyService = null;

                // Open connection
                await Device.ConnectWait(new ConnectionConfig {AutoConnect = false});
            }

            // Each lookup runs only while its cache is null, so repeated calls on a live
            // connection skip discovery.
            if (DecoderService == null)
                DecoderService = await Device.GetKnownService(GattConfiguration.CvService);

            if (SwitchChasracteristic == null)
                SwitchChasracteristic = await DecoderService.GetKnownCharacteristics(GattConfiguration.SwitchChr);

            if (CommandCharacteristic == null)
                CommandCharacteristic = await DecoderService.GetKnownCharacteristics(GattConfiguration.CmdChr);

            if (PresetCharacteristic == null)
                PresetCharacteristic = await DecoderService.GetKnownCharacteristics(GattConfiguration.PresetChr);

            if (ReadCharacteristic == null)
            {
                ReadCharacteristic = await DecoderService.GetKnownCharacteristics(GattConfiguration.ReadChr);
                // Notifications are enabled before subscribing. The handler uses tokenSource?.
                // because a notification can arrive before any read has created one.
                await ReadCharacteristic.EnableNotifications(true);
                // The subscription is kept so the reconnect path can dispose it.
                NotifyService = ReadCharacteristic.WhenNotificationReceived().Subscribe(x =>
                {
                    readResult = x.Data;
                    tokenSource?.Cancel();
                });
            }
        }
    }
}
