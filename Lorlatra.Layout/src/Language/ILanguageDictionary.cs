/*
 * Maps each TextType to its text for the single LanguageType given by Type.
 */
using Lorlatra.Layout.Types;
using System.Collections.Generic;

namespace Lorlatra.Layout.Language
{
    public interface ILanguageDictionary : IDictionary<TextType, string>
    {
        LanguageType Type { get; }
    }
}
