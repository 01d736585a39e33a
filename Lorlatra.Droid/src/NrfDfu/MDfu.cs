/*
 * Launches the Nordic DFU service for a zip firmware file. StartDFU swaps in a fresh
 * DfuProgressListener wired to this object's events, records the device's name and address, and
 * sets the transfer options. It then drops the plugin's own connection, registers the listener and
 * calls Start. Start packs every field into intent extras and starts DfuService, in the foreground
 * with a notification channel on newer Android. All settings live in instance fields, so StartDFU
 * must run before Start for the extras to describe the current device and file.
 */
using System;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Lorlatra.Nrf;
using NO.Nordicsemi.Android.Dfu;
using Plugin.BluetoothLE;

namespace Lorlatra.Droid.NrfDfu
{
    public class MDfu : IDfu
    {

        /// <summary>
        /// Read into numberOfPackets when an instance is built, so changing it affects only
        /// instances created afterwards.
        /// </summary>
        public static int DEFAULT_PRN_VALUE = 12;

        /// <summary>
        /// Read into mbrSize when an instance is built, in the same way as DEFAULT_PRN_VALUE.
        /// </summary>
        public static int DEFAULT_MBR_SIZE = 4096;

        public static int SCOPE_SYSTEM_COMPONENTS = 1;

        public static int SCOPE_APPLICATION = 2;

        /// <summary>
        /// Replaced on every StartDFU call after the previous one is unregistered from the service.
        /// </summary>
        public DfuProgressListener DfuProgressListener;

        private string deviceAddress;

        private string deviceName;

        private bool disableNotification;

        private Android.Net.Uri fileUri;

        private string filePath;

        private int fileResId;

        private Android.Net.Uri initFileUri;

        private string initFilePath;

        private int initFileResId;

        private string mimeType;

        private bool keepBond;

        private bool restoreBond;

        private bool forceDfu;

        private bool enableUnsafeExperimentalButtonlessDfu;

        private bool disableResume;

        /// <summary>
        /// Never assigned in this class, so EXTRA_MAX_DFU_ATTEMPTS always receives 0.
        /// </summary>
        private int numberOfRetries;

        /// <summary>
        /// Sent as EXTRA_DATA_OBJECT_DELAY; StartDFU sets it to 500 on every call.
        /// </summary>
        private long dataObjectDelay;

        private bool packetReceiptNotificationsEnabled;

        public event OnChange2 OnProgressChanged;
        
        public event OnChange2 OnComplete;

        public event OnChange3 OnNotify;

        public event OnChange2 OnInitChange;

        public event OnChange3 OnError;

        public bool StartDFU(string pathToFile, IDevice _device)
        {
            try
            {
                // The listener of an earlier update stops hearing the service.
                if (DfuProgressListener != null)
                    DfuServiceListenerHelper.UnregisterProgressListener(Application.Context, DfuProgressListener);
                DfuProgressListener = new DfuProgressListener();
                // Copies each event's current handler list into the listener, so handlers added to
                // this object after StartDFU returns never receive this update's callbacks.
                DfuProgressListener.OnprogressChanged += this.OnProgressChanged;
                DfuProgressListener.NotificationChanged += this.OnNotify;
                DfuProgressListener.OnInitProggressChanged += this.OnInitChange;
                DfuProgressListener.OnErrorHappened += this.OnError;
                DfuProgressListener.OnDfuUpdateCompleted += this.OnComplete;

                // A simulated board has no native device; its own name and id stand for it.
                BluetoothDevice dev = _device.NativeDevice as BluetoothDevice;
                deviceName = dev?.Name ?? _device.Name;
                // Falls back to the plugin's Uuid string when there is no native device, so the
                // service always gets some identifier.
                deviceAddress = dev?.Address ?? _device.Uuid.ToString();
                dataObjectDelay = 500;

                filePath = pathToFile;
                fileUri = null;
                fileResId = 0;
                // Overrides the field's default of -1 with 0 before Start puts it into
                // EXTRA_FILE_TYPE.
                fileType = 0;


                mimeType = "application/zip";



                startAsForegroundService= true;
                forceDfu = false;
                enableUnsafeExperimentalButtonlessDfu = true;
                keepBond = false;
                packetReceiptNotificationsEnabled = true;

                // Drops the plugin's connection; the service connects by address on its own, and
                // the listener reports that as connecting and connected.
                _device.CancelConnection();

                // Registered before Start, so callbacks from the service's earliest stages reach
                // the listener.
                DfuServiceListenerHelper.RegisterProgressListener(Application.Context, DfuProgressListener);
                Start(Application.Context);
                return true;
            }
            catch (Exception e)
            {
                // Any exception, including the one Start rethrows after raising OnError, ends here
                // as false.
                return false;
            }
        }

        /// <summary>
        /// Builds an explicit intent for DfuService carrying every setting as an extra under the
        /// library's key names, then starts the service.
        /// </summary>
        public DfuServiceController Start(Context context)
        {
            try
            {
                Intent intent = new Intent(context, typeof(DfuService));

                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_DEVICE_ADDRESS", deviceAddress);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_DEVICE_NAME", deviceName);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_DISABLE_NOTIFICATION", disableNotification);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_FOREGROUND_SERVICE", startAsForegroundService);

                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_MIME_TYPE", mimeType);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_FILE_TYPE", fileType);

                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_FILE_URI", fileUri);

                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_FILE_PATH", filePath);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_FILE_RES_ID", fileResId);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_INIT_FILE_URI", initFileUri);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_INIT_FILE_PATH", initFilePath);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_INIT_FILE_RES_ID", initFileResId);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_KEEP_BOND", keepBond);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_RESTORE_BOND", restoreBond);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_FORCE_DFU", forceDfu);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_DISABLE_RESUME", disableResume);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_MAX_DFU_ATTEMPTS", numberOfRetries);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_MBR_SIZE", mbrSize);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_DATA_OBJECT_DELAY", dataObjectDelay);
                // mtu starts at 517, so this extra is sent unless the field is set to 0 or below;
                // currentMtu is sent either way.
                if (mtu > 0)
                {
                    intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_MTU", mtu);
                }
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_CURRENT_MTU", currentMtu);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_UNSAFE_EXPERIMENTAL_BUTTONLESS_DFU",
                    enableUnsafeExperimentalButtonlessDfu);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_PRN_ENABLED", packetReceiptNotificationsEnabled);
                intent.PutExtra("no.nordicsemi.android.dfu.extra.EXTRA_PRN_VALUE", numberOfPackets);


                // From Android O onward a foreground service needs a notification channel, so the
                // dfu channel is created first; if no NotificationManager is returned, the service
                // is still started.
                if (global::Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.O && startAsForegroundService)
                {

                    var channel = new NotificationChannel("dfu", "DFU", NotificationImportance.Default)
                    {
                        Description = "Shows DFU progress."
                    };

                    channel.SetShowBadge(false);
                    channel.LockscreenVisibility = NotificationVisibility.Private;

                    var manager = (NotificationManager)context.GetSystemService(Context.NotificationService);
                    if (manager != null)
                    {
                        OnNotify?.Invoke("Creating notification chanel");
                        manager.CreateNotificationChannel(channel);
                    }

                    context.StartForegroundService(intent);
                }
                else
                {
                    context.StartService(intent);
                }
            }
            catch (Exception e)
            {
                OnError?.Invoke(e.Message);
                // Rethrows after reporting, so StartDFU's catch turns the failure into false.
                throw;
            }

            // Always null; no DfuServiceController is built here.
            return null;

        }

        /// <summary>
        /// StartDFU also sets this to true, so the foreground branch is taken on Android O and
        /// later.
        /// </summary>
        private bool startAsForegroundService = true;

        private int fileType = -1;


        /// <summary>
        /// Requested MTU; a value of 0 or below leaves EXTRA_MTU out of the intent.
        /// </summary>
        private int mtu = 517;

        private int currentMtu = 23;
        private int mbrSize = DEFAULT_MBR_SIZE;
        private int numberOfPackets = DEFAULT_PRN_VALUE;

        private Android.OS.Parcelable[] legacyDfuUuids;

        private Android.OS.Parcelable[] secureDfuUuids;

        private Android.OS.Parcelable[] experimentalButtonlessDfuUuids;

        private Android.OS.Parcelable[] buttonlessDfuWithoutBondSharingUuids;

        private Android.OS.Parcelable[] buttonlessDfuWithBondSharingUuids;
    }
}
