/*
 * Per-device settings persisted in Xamarin.Essentials Preferences under fixed keys: a generated
 * gadget id, the user token, name and email, the theme, and an optional host API override. SignIn
 * copies the token, name and email from a UserInfoModel, and SignOut empties them. Authenticated
 * is true exactly while the stored token is non-empty, so it follows those two calls.
 */
using Lorlatra.Common.Models;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Design.Theme;
using System;
using Xamarin.Essentials;

namespace Lorlatra.Layout.Core.Settings
{
    public class GadgetSettings : ISettings
    {
        private const string GADGET_ID = "GadgetId";
        private const string USER_TOKEN = "UserToken";

        private const string USER_NAME = "UserName";
        private const string USER_EMAIL = "UserEmail";
        private const string THEME = "Theme";
        private const string HOST_API = "HostApi";

        /// <summary>
        /// The first read generates and stores a new Guid; later reads parse that stored text, so
        /// the id stays the same across launches. Stored text that is not a Guid makes Guid.Parse
        /// throw.
        /// </summary>
        public Guid GadgetId
        {
            get
            {
                if (!Preferences.ContainsKey(GADGET_ID))
                {
                    Preferences.Set(GADGET_ID, Guid.NewGuid().ToString());
                }
                return Guid.Parse(Preferences.Get(GADGET_ID, ""));
            }
        }

        /// <summary>
        /// A stored address (set by the phone stand-in) replaces the built-in one.
        /// </summary>
        public string HostApi => Preferences.Get(HOST_API, GadgetEnvironment.HostApi);

        public string UserToken
        {
            get => Preferences.Get(USER_TOKEN, "");
            set => Preferences.Set(USER_TOKEN, value);
        }

        /// <summary>
        /// Reads the token from Preferences on each access, so it reflects SignIn and SignOut right
        /// away.
        /// </summary>
        public bool Authenticated => !String.IsNullOrEmpty(UserToken);

        public string UserName
        {
            get => Preferences.Get(USER_NAME, "");
            set => Preferences.Set(USER_NAME, value);
        }

        public string Email
        {
            get => Preferences.Get(USER_EMAIL, "");
            set => Preferences.Set(USER_EMAIL, value);
        }

        public ThemeType GetTheme()
        {
            // Stored as an int; when nothing is stored the default is White.
            return (ThemeType)Preferences.Get(THEME, (int)ThemeType.White);
        }
        /// <summary>
        /// Stores the enum's int value, which GetTheme casts back.
        /// </summary>
        public void SetTheme(ThemeType theme)
        {
            Preferences.Set(THEME, (int)theme);
        }
        public void InitTheme()
        {
            ThemeType theme = GetTheme();
        }
        /// <summary>
        /// Only the token, name and email are written. GadgetId and the theme are left as they are.
        /// </summary>
        public void SignIn(UserInfoModel user)
        {
            UserToken = user.AccessToken;
            UserName = user.UserName;
            Email = user.UserEmail;
        }

        public void SignOut()
        {
            // Empty strings are written rather than the keys removed, so the getters return empty
            // and Authenticated becomes false.
            UserToken = String.Empty;
            UserName = String.Empty;
            Email = String.Empty;
        }
    }
}
