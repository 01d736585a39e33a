/*
 * Bridges the DFU library's progress callbacks to the app's delegates, turning library stages into
 * init-progress values and status messages. The init flag, set once the device enters DFU mode,
 * splits the connection events into a first and a second round; nothing resets it, so each update
 * needs a fresh instance, which MDfu creates on every start.
 */
using Lorlatra.Nrf;
using Java.Interop;
using NO.Nordicsemi.Android.Dfu;

namespace Lorlatra.Droid.NrfDfu
{
    public class DfuProgressListener : Java.Lang.Object, IDfuProgressListener
    {
        public OnChange2 OnprogressChanged;
        public OnChange3 NotificationChanged;
        public OnChange2 OnInitProggressChanged;
        public OnChange3 OnErrorHappened;
        public OnChange2 OnDfuUpdateCompleted;
        private bool init;

        public JniManagedPeerStates JniManagedPeerState { get; set; }

        /// <summary>
        /// These JNI peer members do nothing; SetJniManagedPeerState below does not update the
        /// JniManagedPeerState property either.
        /// </summary>
        public void Disposed()
        {
        }

        public void DisposeUnlessReferenced()
        {
        }

        public void Finalized()
        {
        }

        /// <summary>
        /// Before DFU mode, connecting then connected report 15 and 30; after OnEnablingDfuMode
        /// reports 45, the same events report 57 and 77, followed by validation at 85 and process
        /// start at 100.
        /// </summary>
        public void OnDeviceConnected(string p0)
        {
            if (!init)
            {
                OnInitProggressChanged?.Invoke(30);
                NotificationChanged?.Invoke("Enabling DFU mode...");
            }
            else
            {
                OnInitProggressChanged?.Invoke(77);
                NotificationChanged?.Invoke("Starting DFU...");
            }
        }

        public void OnDeviceConnecting(string p0)
        {
            if (!init)
            {
                OnInitProggressChanged?.Invoke(15);
            }
            else
            {
                OnInitProggressChanged?.Invoke(57);
            }
        }

        public void OnDeviceDisconnected(string p0)
        {

        }

        public void OnDeviceDisconnecting(string p0)
        {

        }

        public void OnDfuAborted(string p0)
        {
            NotificationChanged?.Invoke("Aborted");
        }

        public void OnDfuCompleted(string p0)
        {
            // Always passes 0; the argument carries no progress here.
            OnDfuUpdateCompleted?.Invoke(0);
        }

        public void OnDfuProcessStarted(string p0)
        {
            OnInitProggressChanged?.Invoke(100);
        }

        public void OnDfuProcessStarting(string p0)
        {

        }

        public void OnEnablingDfuMode(string p0)
        {
            OnInitProggressChanged?.Invoke(45);
            init = true;
        }

        public void OnError(string deviceAddress, int error, int errorType, string message)
        {
            // Only the message text is passed on; the address, error code and error type are
            // dropped.
            OnErrorHappened?.Invoke(message);
        }

        public void OnFirmwareValidating(string p0)
        {
            OnInitProggressChanged?.Invoke(85);
            NotificationChanged?.Invoke("Validating DFU...");
        }

        public void OnProgressChanged(string deviceAddress, int percent, float speed, float avgSpeed, int currentPart, int partsTotal)
        {
            // Only the percentage is passed on; speeds and part counts are dropped.
            OnprogressChanged?.Invoke(percent);
        }

        public void SetJniIdentityHashCode(int value)
        {
        }

        public void SetJniManagedPeerState(JniManagedPeerStates value)
        {
        }

        public void SetPeerReference(JniObjectReference reference)
        {
        }
    }
}
