/*
 * Turns request result codes into localized messages through LanguageProvider.
 */
using Lorlatra.Layout.MarkupExtension;

namespace Lorlatra.Layout.Types
{
    public static class RequestResultTypeExtention
    {
        /// <summary>
        /// Unknown, Timeout, Internal and ServerError all share the ServerError text. Any code not
        /// listed gets the generic Error text. The text is read at call time, so it follows the
        /// current language.
        /// </summary>
        public static string GetErrorMessage(this RequestResultType type)
        {
            switch (type)
            {
                case RequestResultType.Success:
                    return LanguageProvider.Get(TextType.Success);
                case RequestResultType.Unknown:
                case RequestResultType.Timeout:
                case RequestResultType.Internal:
                case RequestResultType.ServerError:
                    return LanguageProvider.Get(TextType.ServerError);
                case RequestResultType.NoInternet:
                    return LanguageProvider.Get(TextType.NoInternet);
                default:
                    return LanguageProvider.Get(TextType.Error);
            }
        }
    }
}
