/*
 * Supported UI languages: English, Dutch, German and French.
 */
namespace Lorlatra.Layout.Types
{
    public enum LanguageType
    {
        EN,
        NL,
        DE,
        FR
    }
}
