/*
 * Maps a LanguageType to a dictionary implementation, creating a new instance on every call rather
 * than reusing one.
 */
using Lorlatra.Layout.Types;
using Lorlatra.Layout.MarkupExtension;
using System.Collections.Concurrent;

namespace Lorlatra.Layout.Language
{
    public static class LanguageFactory
    {
        public static ILanguageDictionary GetDictionary(LanguageType languageType)
        {
            switch (languageType)
            {
                case LanguageType.DE:
                    return new DeutschlandDictionary();
                case LanguageType.NL:
                    return new NetherlandDictionary();
                case LanguageType.FR:
                    return new FrenchDictionary();
                // EN shares the default branch, so any value without its own case yields the
                // English dictionary, including an undefined number cast to LanguageType.
                case LanguageType.EN:
                default:
                    return new EnglishDictionary();
            }
        }
    }
}
