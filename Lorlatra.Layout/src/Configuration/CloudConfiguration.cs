/*
 * Holds the cloud API settings. HOST_API is a settable base address. The rest are constant
 * timeouts in milliseconds (for example PING_TIMEOUT of 1000 ms is one second) and endpoint paths
 * relative to that base. LANGUAGE_MODIFICATIONS is the path LanguageModificationCollection
 * downloads from. KEEP_CLEAN_TIMEOUT sets how often CollectionsDispatcher runs its pass.
 */
namespace Lorlatra.Layout.Configuration
{
    public static class CloudConfiguration
    {
        /// <summary>
        /// Has no initializer, so it stays null until something assigns it.
        /// </summary>
        public static string HOST_API { get; set; }

        public const int PING_TIMEOUT = 1000;
        public const int JSON_TIMEOUT = 5000;
        public const int FILE_TIMEOUT = 5000;
        public const int RESET_PASSWORD_TIMEOUT = 12000;

        public const int IDLE_TIMEOUT = 10000;
        /// <summary>
        /// Interval of CollectionsDispatcher's timer: a dirty-collection pass every 30 seconds.
        /// </summary>
        public const int KEEP_CLEAN_TIMEOUT = 30000;
        public const int KEEP_ALIVE_TIMEOUT = 60000;

        public const string PING = "api/version/";



        public const string LANGUAGE_MODIFICATIONS = "languages/modifications";

        public const string FIRMWARE_PATH = "firmware/";
        public const string GET_FIRMWARE = "firmware/getfirmware";
        public const string DOWNLOAD_PATH = "firmware/download/";

        public const string SIGNIN_PATH = "signin/";
        public const string RESET_PASSWORD = "signin/resetPassword";

        public const string SIGNUP_PATH = "signup/create/";
        /// <summary>
        /// Paths ending in "?userToken=" end with an open query parameter, so the caller appends
        /// the token value directly after them.
        /// </summary>
        public const string SIGNUP_REMOVE = "signup/remove?userToken=";
        public const string CHECK_EMAIL = "signup/try/";

        public const string BOARDS_LIST = "boards/list?userToken=";

        public const string BOARDS_ADD = "boards/add?userToken=";
        public const string BOARDS_UPDATE = "boards/update?userToken=";
        public const string BOARDS_ADD_META = "boards/addMetadata?userToken=";
        public const string BOARDS_REMOVE = "boards/remove?userToken=";

        public const string DK50018_LIST = "dk50018/list?userToken=";
        public const string DK50018_ADD = "dk50018/add?userToken=";
        public const string DK50018_UPDATE = "dk50018/update?userToken=";
        public const string DK50018_REMOVE = "dk50018/remove?userToken=";
    }
}
