using System;
using System.Diagnostics;
using System.IO;
using Lorlatra.Common.Models;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Types;
using Lorlatra.Stubs;
using PhoneHost;
using Xamarin.Essentials;
using Xunit;
using static Lorlatra.Tests.PhoneSteps;

namespace Lorlatra.Tests
{
    /// <summary>
    /// The core services of 009 Layout over the phone stand-in's preferences.
    /// </summary>
    [Collection("Phone")]
    public class LayoutTests
    {
        [Fact]
        public void LanguageSwitchChangesTextsAndIsKept()
        {
            LanguageProvider.Set(LanguageType.DE);
            Assert.Equal("EINLOGGEN", LanguageProvider.Get(TextType.SignInUp));
            Assert.Equal((int)LanguageType.DE, Preferences.Get("Settings.Language", -1));

            LanguageProvider.Set(LanguageType.FR);
            Assert.Equal("Sélectionnez la sortie", LanguageProvider.Get(TextType.SelectOutput));

            LanguageProvider.Set(LanguageType.EN);
            Assert.Equal("SIGN IN", LanguageProvider.Get(TextType.SignInUp));
            Assert.Equal((int)LanguageType.EN, Preferences.Get("Settings.Language", -1));
        }

        /// <summary>
        /// The texts are there from the start on a phone other than Android and iOS: the Auth App's
        /// sign-in page on a UWP phone, in a phone stand-in of its own, as the texts load once a process.
        /// </summary>
        [Fact]
        public void TextsAreLoadedOnAPlatformOtherThanAndroidAndIOS()
        {
            using var cloud = CloudServer.Start();
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            foreach (var argument in new[] { Path.Combine(AppContext.BaseDirectory.Replace(Path.Combine("tests", "Lorlatra.Tests"), Path.Combine("stubs", "PhoneHost")), "PhoneHost.dll"), "Auth", "--physical", "--platform", "UWP", "--cloud", cloud.Address })
                start.ArgumentList.Add(argument);
            using var host = Process.Start(start);
            host.StandardInput.Write("tap 1\nquit\n");
            host.StandardInput.Close();
            var screens = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            Assert.Contains("== SignInPage", screens);
            Assert.Contains("Forgot password?", screens);
        }

        /// <summary>A download that the cloud answers with an error status fails and leaves no file.</summary>
        [Fact]
        public void DownloadOfAMissingFileFails()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Auth", new PhoneOptions { Cloud = cloud.Address });
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            Assert.Equal(RequestResultType.Internal, Resolve<ICloudHost>(phone).Download("firmware/download/" + Guid.NewGuid(), file).Result);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void SignInKeepsTheUserAndSignOutForgetsIt()
        {
            var settings = new GadgetSettings();
            settings.SignIn(new UserInfoModel { AccessToken = "token", UserName = "Ann Smith", UserEmail = "ann@example.com" });
            Assert.True(new GadgetSettings().Authenticated);
            Assert.Equal("Ann Smith", settings.UserName);
            Assert.Equal("ann@example.com", settings.Email);

            settings.SignOut();
            Assert.False(settings.Authenticated);
            Assert.Equal("", settings.UserName);
        }
    }
}
