/*
 * Wraps one Bluetooth LE device as a client for its settings and actions GATT services. It reads
 * and writes single characteristics and also runs request-reply exchanges. Every public operation
 * awaits Init, either directly or through WriteAsync. Init reconnects when needed and lazily looks
 * up the two services and five characteristics, caching them in properties. Replies to macro and
 * pack requests arrive as notifications on the macros characteristic, where the one subscription
 * made in Init stores them in readResult or readListResult and cancels tokenSource, ending the
 * delay the caller waits on. Callers reset those fields before sending so the handler files the
 * reply correctly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

using Lorlatra.ELLAVEX.Extentions;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.Types;
using Lorlatra.ELLAVEX.Types;

using Plugin.BluetoothLE;

using Xamarin.Forms;

using IDevice = Plugin.BluetoothLE.IDevice;

namespace Lorlatra.ELLAVEX.Board
{
    public class ELLAVEXProxy
    {
        /// <summary>
        /// Milliseconds that ReadAsync and MacrosCharacteristicReadAsync wait for a reply
        /// notification before returning whatever readResult holds.
        /// </summary>
        private const int TIMEOUT = 1000;

        /// <summary>
        /// Milliseconds that MacrosCharacteristicReadListAsync keeps collecting notifications,
        /// unless the handler sees the end packet sooner and cancels the wait.
        /// </summary>
        private const int LIST_TIMEOUT = 15000;

        /// <summary>
        /// Default number of bytes a ReadAsync pack asks for.
        /// </summary>
        private const byte PACK_LENGTH = 16;

        /// <summary>
        /// Limit for direct characteristic reads. A slower read throws, and the read methods turn
        /// that into an Error result.
        /// </summary>
        private readonly TimeSpan READ_TIMEOUT = new TimeSpan(0, 0, 1);

        private IDevice Device { get; set; }

        private IGattService SettingsService { get; set; }

        private IGattService ActionService { get; set; }

        private IGattCharacteristic AddressChasracteristic { get; set; }

        private IGattCharacteristic InputCountCharacteristic { get; set; }

        private IGattCharacteristic ThresholdSetupCharacteristic { get; set; }

        private IGattCharacteristic LockCharacteristic { get; set; }

        private IGattCharacteristic MacrosCharacteristic { get; set; }

        /// <summary>
        /// Shared by the waiting methods and the notification handler. Each request replaces it,
        /// and the handler cancels whichever source is current to end that wait early.
        /// </summary>
        private CancellationTokenSource tokenSource;

        /// <summary>
        /// Reply slot for one request. Null means a single reply is awaited, and any non-null
        /// value, including the empty array set by the list read, sends later notifications to
        /// readListResult instead.
        /// </summary>
        private byte[] readResult;

        /// <summary>
        /// Collects each notification of a list request in arrival order.
        /// </summary>
        private List<byte[]> readListResult;

        /// <summary>
        /// Subscription to macros notifications. Init disposes it when the connection is found
        /// dropped and before replacing it.
        /// </summary>
        private IDisposable NotifyService { get; set; }

        public ELLAVEXProxy(IDevice device)
        {
            this.Device = device;
            // Init is started without awaiting, so construction returns before connecting. Each
            // method awaits Init again, which reuses any handles already cached.
            this.Init();
        }

        #region CvAddressChasracteristic

        public async Task<CvResult<ushort>> AddressChasracteristicReadAsync()
        {
            await this.Init();

            try
            {
                // The ushort is decoded from the reply bytes by GetInt. If the read takes longer
                // than READ_TIMEOUT, it throws and the catch returns Error.
                var result = await this.AddressChasracteristic.Read().Timeout(READ_TIMEOUT).GetAwaiter();
                if (result != null && result.Data != null && result.Data.Length > 0)
                {
                    return new CvResult<ushort>()
                    {
                        Result = CvResultType.Success,
                        Value = result.Data.GetInt()
                    };
                }
                return new CvResult<ushort>() { Result = CvResultType.Error };
            }
            catch
            {
                 return new CvResult<ushort>() { Result = CvResultType.Error, Value = 0 };
            }
        }

        public async Task<bool> AddressChasracteristicWriteAsync(ushort model)
        {
            await this.Init();

            try
            {
                // BitConverter uses the machine byte order, so on a little-endian device 0x0102
                // becomes {0x02, 0x01}.
                var v = BitConverter.GetBytes(model);
                var result = await this.AddressChasracteristic.Write(v).GetAwaiter();

                // On iOS a non-null result counts as success. Elsewhere the reply must carry Data,
                // and a null result throws here so the catch returns false.
                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
                {
                    return result != null;
                }
                return result.Data != null;
            }
            catch(Exception)
            {
                return false;
            }
        }

        #endregion

        #region CvInputCountCharacteristic

        public async Task<CvResult<byte>> InputCountCharacteristicReadAsync()
        {
            await this.Init();

            try
            {
                var result = await this.InputCountCharacteristic.Read().Timeout(READ_TIMEOUT).GetAwaiter();

                if (result != null&& result.Data != null && result.Data.Length > 0)
                {
                    // Only the first byte of the reply is used, and any further bytes are ignored.
                    return new CvResult<byte>()
                    {
                        Result = CvResultType.Success,
                        Value = result.Data[0]
                    };
                }
                return new CvResult<byte>() { Result = CvResultType.Error };
            }
            catch
            {
                return new CvResult<byte>() { Result = CvResultType.Error, Value = 0 };
            }
        }

        public async Task<bool> InputCountCharacteristicWriteAsync(byte model)
        {
            await this.Init();

            try
            {
                // The single byte is wrapped into an array by the ToArray extension before
                // writing.
                var v = model.ToArray();

                var result = await this.InputCountCharacteristic.Write(v).GetAwaiter();

                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
                {
                    return result != null;
                }
                return result.Data != null;
            }
            catch(Exception)
            {
                return false;
            }
        }

        #endregion

        #region CvThresholdSetupCharacteristic

        public async Task<CvResult<byte>> ThresholdSetupCharacteristicReadAsync()
        {
            await this.Init();

            try
            {
                var result = await this.ThresholdSetupCharacteristic.Read().Timeout(READ_TIMEOUT).GetAwaiter();
                if (result != null && result.Data != null && result.Data.Length > 0)
                {
                    return new CvResult<byte>()
                    {
                        Result = CvResultType.Success,
                        Value = result.Data[0]
                    };
                }
                return new CvResult<byte>() { Result = CvResultType.Error };
            }
            catch
            {
                return new CvResult<byte>() { Result = CvResultType.Error, Value = 0 };
            }
        }

        public async Task<bool> ThresholdSetupCharacteristicWriteAsync(byte model)
        {
            await this.Init();

            try
            {
                var v = model.ToArray();

                var result = await this.ThresholdSetupCharacteristic.Write(v).GetAwaiter();

                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
                {
                    return result != null;
                }
                return result.Data != null;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region CvLockCharacteristic

        public async Task<CvResult<bool>> LockCharacteristicReadAsync()
        {
            await this.Init();
            try
            {
                var result = await this.LockCharacteristic.Read().Timeout(READ_TIMEOUT).GetAwaiter();

                // An empty Data passes this test and then throws on Data[0], so the catch returns
                // Error.
                if (result != null && result.Data != null)
                {
                    // Convert.ToBoolean maps any nonzero first byte to true and zero to false.
                    return new CvResult<bool>()
                    {
                        Result = CvResultType.Success,
                        Value = Convert.ToBoolean(result.Data[0])
                    };
                }
                return new CvResult<bool>() { Result = CvResultType.Error };
            }
            catch
            {
                return new CvResult<bool>() { Result = CvResultType.Error };
            }
        }

        public async Task<bool> LockCharacteristicWriteAsync(byte model)
        {
            await this.Init();

            try
            {
                // The byte is widened to short, so two bytes are sent. On a little-endian device,
                // 1 becomes {0x01, 0x00}.
                var v = BitConverter.GetBytes((short)model);
                var result = await this.LockCharacteristic.Write(v).GetAwaiter();

                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
                {
                    return result != null;
                }
                return result.Data != null;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region CvMacrosCharacteristic

        public async Task<byte[]> MacrosCharacteristicReadAsync(byte[] model)
        {
            await this.Init();

            // Reset before writing so the handler treats the next notification as this reply. A
            // reset placed after the write would wipe a reply that had already arrived.
            this.readResult = null;
            this.tokenSource = new CancellationTokenSource();
            // The request goes out through the macros characteristic, and its reply comes back as
            // a notification on that same characteristic.
            var status = await this.MacrosCharacteristicWriteAsync(model);
            if (status)
            {
                try
                {
                    // The handler cancels this delay on the first notification. Otherwise it runs
                    // the full TIMEOUT.
                    await Task.Delay(TIMEOUT, tokenSource.Token);
                }
                catch (TaskCanceledException) when (tokenSource.Token.IsCancellationRequested)
                {

                }
            }

            // Null when the write failed or no notification arrived within TIMEOUT.
            return this.readResult;
        }

        public async Task<List<byte[]>> MacrosCharacteristicReadListAsync(byte[] model)
        {
            await this.Init();

            // A fresh list for each call. The subscription appends to it only while readResult
            // holds a value, so readResult is filled first: every reply then goes to the list
            // instead of ending the wait as the reply to a single read.
            this.readResult = new byte[0];
            this.readListResult = new List<byte[]>();
            this.tokenSource = new CancellationTokenSource();
            var status = await this.MacrosCharacteristicWriteAsync(model);
            if (status)
            {
                try
                {
                    // Waits the full LIST_TIMEOUT unless the notification handler cancels the token.
                    await Task.Delay(LIST_TIMEOUT, tokenSource.Token);
                }
                catch (TaskCanceledException) when (tokenSource.Token.IsCancellationRequested)
                {

                }
            }

            // May be empty when nothing arrived. When the end packet did arrive, it is the last
            // element, because the handler adds it before cancelling.
            return this.readListResult;
        }

        public async Task<bool> MacrosCharacteristicWriteAsync(byte[] model)
        {
            await this.Init();

            try
            {
                var result = await this.MacrosCharacteristic.Write(model).GetAwaiter();

                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
                {
                    return result != null;
                }
                return result.Data != null;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// Builds a Read pack starting at startAddress whose Values are count zero bytes (16 by
        /// default) and sends it through WriteAsync(CvPack). The reply is then picked up from
        /// macros notifications.
        /// </summary>
        public async Task<byte[]> ReadAsync(byte startAddress, int count = PACK_LENGTH)
        {
            // Reset before sending, as in MacrosCharacteristicReadAsync, so the next notification
            // completes this read rather than being added to a list.
            this.readResult = null;
            this.tokenSource = new CancellationTokenSource();
            var status = await this.WriteAsync(new CvPack
            {
                ActionType = CvActionType.Read,
                StartAddress = startAddress,
                Values = new byte[count]
            });
            if (status)
            {
                try
                {
                    await Task.Delay(TIMEOUT, tokenSource.Token);
                }
                catch (TaskCanceledException) when (tokenSource.Token.IsCancellationRequested)
                {

                }
            }

            // Null when the pack write failed or no notification arrived within TIMEOUT.
            return this.readResult;
        }

        public async Task<bool> WriteAsync(CvValue value)
        {
            await this.Init();

            try
            {
                // CvValue supplies its own conversion to bytes. This write goes to the address
                // characteristic with a two-second limit, twice READ_TIMEOUT.
                var v = (byte[])value;
                var result = await this.AddressChasracteristic.Write(v).Timeout(new TimeSpan(0, 0, 2)).GetAwaiter();

                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
                {
                    return result != null;
                }
                return result.Data != null;
            }
            catch
            {
                return false;
            }
        }

        public async Task<bool> WriteAsync(CvPack model)
        {
            await this.Init();

            try
            {
                var v = (byte[])model;

                // Packs are written to the input count characteristic, while ReadAsync takes their
                // reply from macros notifications.
                var result = await this.InputCountCharacteristic.Write(v).GetAwaiter();

                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
                {
                    return result != null;
                }
                return result.Data != null;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        public async Task Init()
        {
            // A dropped connection invalidates every cached handle. All of them are cleared and
            // the subscription disposed before reconnecting, so the null checks below fetch fresh
            // ones.
            if (this.Device.Status != ConnectionStatus.Connected)
            {
                this.SettingsService = null;
                this.ActionService = null;
                this.AddressChasracteristic = null;
                this.InputCountCharacteristic = null;
                this.ThresholdSetupCharacteristic = null;
                this.LockCharacteristic = null;
                this.NotifyService?.Dispose();
                this.NotifyService = null;
                this.MacrosCharacteristic = null;

                await this.Device.ConnectWait(new ConnectionConfig { AutoConnect = false });
            }

            // Services are fetched before characteristics because each characteristic lookup runs
            // on one of them. Every handle is fetched only while null, so Init on a live
            // connection does no lookups.
            if (this.SettingsService is null)
            {
                this.SettingsService = (await this.Device.GetKnownService(GattConfiguration.SETTINGS_SERVICE));
            }

            if (this.ActionService is null)
            {
                this.ActionService = (await this.Device.GetKnownService(GattConfiguration.ACTIONS_SERVICE));
            }

            if (this.AddressChasracteristic is null)
            {
                // The address, input count and threshold characteristics come from the settings
                // service, and the lock and macros characteristics from the actions service.
                this.AddressChasracteristic = (await this.SettingsService.GetKnownCharacteristics(GattConfiguration.ADDRESS_CHARACTERITIC));
            }

            if (this.InputCountCharacteristic is null)
            {
                this.InputCountCharacteristic = (await this.SettingsService.GetKnownCharacteristics(GattConfiguration.INPUT_COUNT_CHARACTERITIC));
            }

            if (this.LockCharacteristic is null)
            {
                this.LockCharacteristic = (await this.ActionService.GetKnownCharacteristics(GattConfiguration.LOCK_CHARACTERISTIC));
            }

            if (this.ThresholdSetupCharacteristic is null)
            {
                this.ThresholdSetupCharacteristic = (await this.SettingsService.GetKnownCharacteristics(GattConfiguration.THRESHOLD_SETUP_CHARACTERITIC));
            }

            if (this.MacrosCharacteristic is null)
            {
                this.MacrosCharacteristic = (await this.ActionService.GetKnownCharacteristics(GattConfiguration.MACROS_CHARACTERISTIC));
                // Notifications are enabled and the handler attached only when the macros handle
                // was missing, which means once per connection.
                await this.MacrosCharacteristic.EnableNotifications(true);

                // Two Init runs at once (the constructor's and a method's) both get here: the
                // later subscription replaces the earlier one.
                this.NotifyService?.Dispose();
                this.NotifyService = this.MacrosCharacteristic.WhenNotificationReceived().Subscribe((x) =>
                    {
                        // The first notification after a reset fills readResult and ends the
                        // current wait. Later ones go to readListResult when a list request is active.
                        if (this.readResult == null)
                        {
                            this.readResult = x.Data;
                            // Cancelling the pending delay lets the waiting method return at once
                            // instead of after TIMEOUT.
                            this.tokenSource?.Cancel();
                        }
                        else if (this.readListResult != null)
                        {
                            // Data is appended as received, so the closing packet becomes part of
                            // the returned list.
                            this.readListResult.Add(x.Data);
                            // A single packet-end byte (0) closes the list.
                            if (x.Data != null && x.Data.Length == 1 && x.Data[0] == (byte)BLEMacrosCommandEnum.MacrosBlePacketEnd)
                            {
                                this.tokenSource?.Cancel();
                            }
                        }
                    });
            }
        }
    }
}
