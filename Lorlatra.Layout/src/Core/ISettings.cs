/*
 * Settings contract covering the theme (get, set, init) and sign-in with a UserInfoModel or
 * sign-out. It also exposes the gadget id, API host, user token, name, email and an Authenticated
 * flag.
 */
using System;
using Lorlatra.Common.Models;
using Lorlatra.Design.Theme;

namespace Lorlatra.Layout.Core
{
    public interface ISettings
    {
        void SetTheme(ThemeType theme);
        ThemeType GetTheme();
        void InitTheme();
        void SignIn(UserInfoModel currentUser);
        void SignOut();

        Guid GadgetId { get; }
        string HostApi { get; }
        string UserToken { get; set; }
        string UserName { get; set; }
        string Email { get; set; }
        bool Authenticated { get; }
    }
}
