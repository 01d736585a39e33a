// Stands in for the Nordic DFU library's progress listener interface, DfuServiceListenerHelper (register,
// unregister) and DfuServiceController. A registered listener hears every device's update; as on Android, where the
// library's broadcasts reach listeners on the main thread, each callback runs on the thread that
// registered the listener (its SynchronizationContext; directly when it had none).
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;

namespace NO.Nordicsemi.Android.Dfu
{
    public interface IDfuProgressListener
    {
        void OnDeviceConnecting(string deviceAddress);
        void OnDeviceConnected(string deviceAddress);
        void OnDfuProcessStarting(string deviceAddress);
        void OnDfuProcessStarted(string deviceAddress);
        void OnEnablingDfuMode(string deviceAddress);
        void OnProgressChanged(string deviceAddress, int percent, float speed, float avgSpeed, int currentPart, int partsTotal);
        void OnFirmwareValidating(string deviceAddress);
        void OnDeviceDisconnecting(string deviceAddress);
        void OnDeviceDisconnected(string deviceAddress);
        void OnDfuCompleted(string deviceAddress);
        void OnDfuAborted(string deviceAddress);
        void OnError(string deviceAddress, int error, int errorType, string message);
    }

    public static class DfuServiceListenerHelper
    {
        private static readonly List<(IDfuProgressListener Listener, SynchronizationContext Thread)> Listeners =
            new List<(IDfuProgressListener, SynchronizationContext)>();

        public static void RegisterProgressListener(Context context, IDfuProgressListener listener)
        {
            lock (Listeners) Listeners.Add((listener, SynchronizationContext.Current));
        }

        public static void UnregisterProgressListener(Context context, IDfuProgressListener listener)
        {
            lock (Listeners) Listeners.RemoveAll(l => l.Listener == listener);
        }

        /// <summary>Tells every listener, each on its thread (in order there).</summary>
        internal static void Report(Action<IDfuProgressListener> callback)
        {
            (IDfuProgressListener Listener, SynchronizationContext Thread)[] listeners;
            lock (Listeners) listeners = Listeners.ToArray();
            foreach (var (listener, thread) in listeners)
            {
                if (thread == null) callback(listener);
                else thread.Post(_ => callback(listener), null);
            }
        }
    }

    /// <summary>Only named as the type MDfu.Start returns.</summary>
    public class DfuServiceController
    {
    }
}
