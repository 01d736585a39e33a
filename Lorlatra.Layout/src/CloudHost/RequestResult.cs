/*
 * Pairs a RequestResultType outcome with the deserialized Value. Value is only set when Result is
 * Success.
 */
using Acr.UserDialogs;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Types;

namespace Lorlatra.Layout.CloudHost
{
    public class RequestResult<T>
    {
        public RequestResultType Result { get; set; }
        public T Value { get; set; }
        /// <summary>
        /// This method is async void, so callers cannot await the alert. Success, Unknown and Error
        /// show nothing.
        /// </summary>
        public async void ShowErrorMessage(IUserDialogs dialogs)
        {
            switch (Result)
            {
                case RequestResultType.NoInternet:
                    await dialogs.AlertAsync(
                        LanguageProvider.Get(TextType.NoInternet),
                        LanguageProvider.Get(TextType.Error),
                        LanguageProvider.Get(TextType.OkUp));
                    break;

                // Timeout, Internal and ServerError all show the same localized server-error
                // alert.
                case RequestResultType.Timeout:
                case RequestResultType.Internal:
                case RequestResultType.ServerError:
                    await dialogs.AlertAsync(
                        LanguageProvider.Get(TextType.ServerError),
                        LanguageProvider.Get(TextType.Error),
                        LanguageProvider.Get(TextType.OkUp));
                    break;
            }
        }
    }
}
