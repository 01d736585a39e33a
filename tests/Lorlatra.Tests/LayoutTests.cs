using Lorlatra.Common.Models;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Types;
using Xamarin.Essentials;
using Xunit;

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

            LanguageProvider.Set(LanguageType.EN);
            Assert.Equal("SIGN IN", LanguageProvider.Get(TextType.SignInUp));
            Assert.Equal((int)LanguageType.EN, Preferences.Get("Settings.Language", -1));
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
