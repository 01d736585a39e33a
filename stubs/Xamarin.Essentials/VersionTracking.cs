// Stands in for Xamarin.Essentials' VersionTracking: the app's version is the environment variable
// LORLATRA_APP_VERSION (the phone stand-in sets it from the App's assembly), default "1.0.0";
// Track() keeps the versions seen in Preferences, as the real one does.
using System;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        const string VersionsKey = "VersionTracking.Versions";

        public static string CurrentVersion
        {
            get
            {
                var version = Environment.GetEnvironmentVariable("LORLATRA_APP_VERSION");
                return string.IsNullOrEmpty(version) ? "1.0.0" : version;
            }
        }

        public static void Track()
        {
            var seen = Preferences.Get(VersionsKey, "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (seen.Contains(CurrentVersion)) return;
            seen.Add(CurrentVersion);
            Preferences.Set(VersionsKey, string.Join("|", seen));
        }
    }
}
