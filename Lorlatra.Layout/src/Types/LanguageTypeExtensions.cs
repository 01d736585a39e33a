/*
 * Gives each language a display name and a flag image file name.
 */
namespace Lorlatra.Layout.Types
{
    public static class LanguageTypeExtensions
    {
        /// <summary>
        /// Any value not listed falls back to the English name.
        /// </summary>
        public static string ToFriendlyString(this LanguageType me)
        {
            switch (me)
            {
                case LanguageType.EN:
                    return "English";
                case LanguageType.DE:
                    return "Deutsche";
                case LanguageType.NL:
                    return "Dutch";
                case LanguageType.FR:
                    return "Française";
                default:
                    return "English";
            }
        }

        /// <summary>
        /// Any value not listed falls back to EN.png.
        /// </summary>
        public static string GetFlag(this LanguageType me)
        {
            switch (me)
            {
                case LanguageType.EN:
                    return "EN.png";
                case LanguageType.DE:
                    return "DE.png";
                case LanguageType.NL:
                    return "NL.png";
                case LanguageType.FR:
                    return "FR.png";
                default:
                    return "EN.png";
            }
        }
    }
}
