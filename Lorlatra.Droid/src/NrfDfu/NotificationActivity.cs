/*
 * Receives taps on DFU service notifications and always closes itself at once. When it is the root
 * of its task, so that no other activity sits beneath it, it first starts a new-task activity
 * followed by a second one carrying this intent's extras.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace Lorlatra.Droid.NrfDfu
{
    public class NotificationActivity : Activity
    {
        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (IsTaskRoot)
            {
                var activityIntent = new Intent(this, typeof(Activity));
                activityIntent.AddFlags(ActivityFlags.NewTask);

                var mainActivityIntent = new Intent(this, typeof(Activity));
                if (Intent != null && Intent.Extras != null)
                {
                    mainActivityIntent.PutExtras(Intent.Extras);
                }

                StartActivities(new[] { activityIntent, mainActivityIntent });
            }
            Finish();
        }
    }
}
