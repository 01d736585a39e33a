// Stands in for Mono.Android's Android.Content: a Context and the Intents it starts services with.
// Starting a service by an Intent naming its class (new Intent(context, typeof(S))) creates S and
// hands it the Intent, as Android does (Android.App.IntentService).
using System;
using Android.App;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";

        /// <summary>
        /// Only the notification service exists here, and every call gives a new manager; any other
        /// name gives null.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) =>
            name == NotificationService ? new NotificationManager() : null;

        /// <summary>
        /// A new service object is created for every Intent, whereas Android reuses the running
        /// service instance and only creates it when none is running.
        /// </summary>
        public void StartService(Intent service) =>
            ((IntentService)Activator.CreateInstance(service.Component)).Start(service);

        public void StartForegroundService(Intent service) => StartService(service);
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
    }

    public class Intent : Java.Lang.Object
    {
        public Intent(Context packageContext, Type type) { Component = type; }

        internal Type Component { get; }

        public Bundle Extras { get; private set; }

        /// <summary>
        /// The flags are ignored in this stub, unlike Android, which adds them to the Intent.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent PutExtras(Bundle extras)
        {
            foreach (var extra in extras.Values) Put(extra.Key, extra.Value);
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        public string GetStringExtra(string name) => Extras?.Values.TryGetValue(name, out var value) == true ? value as string : null;

        public int GetIntExtra(string name, int defaultValue) =>
            Extras?.Values.TryGetValue(name, out var value) == true && value is int number ? number : defaultValue;

        private Intent Put(string name, object value)
        {
            if (Extras == null) Extras = new Bundle();
            Extras.Values[name] = value;
            return this;
        }
    }
}
