// Stands in for Mono.Android's Android.App: the activity, application, service and notification
// types 002 uses. Activities are plain objects here (nothing shows them); an IntentService started
// by Context.StartService handles its Intent on a worker thread, as Android's does.
using System;
using System.Threading;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class Activity : Context
    {
        public Intent Intent { get; set; }

        /// <summary>
        /// Always true here, whereas Android's IsTaskRoot tells whether this activity is the root
        /// of its task.
        /// </summary>
        public bool IsTaskRoot => true;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        /// <summary>
        /// Starts nothing in this stub, unlike Android, which launches the given activities.
        /// </summary>
        public void StartActivities(Intent[] intents) { }

        public void Finish() { }
    }

    public class Application : Context
    {
        /// <summary>The application's context.</summary>
        public static Context Context { get; } = new Application();
    }

    public abstract class IntentService : Context
    {
        protected abstract void OnHandleIntent(Intent intent);

        /// <summary>
        /// Each Intent goes to its own thread-pool work item, so several may run at once, unlike
        /// Android's IntentService, which handles them one at a time on a single worker thread.
        /// </summary>
        internal void Start(Intent intent) => ThreadPool.QueueUserWorkItem(_ => OnHandleIntent(intent));
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }

    public enum NotificationImportance
    {
        Default = 3,
    }

    public enum NotificationVisibility
    {
        Private = 0,
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { }

        public string Description { get; set; }
        public NotificationVisibility LockscreenVisibility { get; set; }

        public void SetShowBadge(bool showBadge) { }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void CreateNotificationChannel(NotificationChannel channel) { }
    }
}
