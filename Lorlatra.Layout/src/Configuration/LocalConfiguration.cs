/*
 * String constants naming local storage tables, settings, macros and a firmware folder, shared so
 * each caller uses the same spelling.
 */
namespace Lorlatra.Layout.Configuration
{
    public static class LocalConfiguration
    {
        public const string LANGUAGE_TABLE = "Layout_LanguageModifications";
        public const string BOARDS_TABLE = "BoardsModule_Boards";
        public const string FIRMWARES_TABLE = "NRF_Firmwares";
        public const string DK50018_TABLE = "DK50018_Configurations";
        public const string FIRMWARE_FOLDER = "firmware";
        public const string ELLAVEX_SETTINGS = "ELLAVEX_Settings";
        public const string ELLAVEX_MACROS = "ELLAVEX_Macros";
    }
}
