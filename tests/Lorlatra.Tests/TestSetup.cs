using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

namespace Lorlatra.Tests
{
    /// <summary>
    /// Keeps the phone stand-in's preferences and app data in a fresh folder for each test run.
    /// </summary>
    public static class TestSetup
    {
        [ModuleInitializer]
        public static void UseTemporaryPreferences()
        {
            string folder = Path.Combine(Path.GetTempPath(), "lorlatra-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("LORLATRA_PREFERENCES", folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(folder, "appdata")).FullName);
        }
    }

    /// <summary>
    /// Tests that share the phone's static state (preferences, language, Xamarin.Forms' platform)
    /// run one after another.
    /// </summary>
    [CollectionDefinition("Phone", DisableParallelization = true)]
    public class PhoneCollection
    {
    }
}
