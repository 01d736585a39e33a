/*
 * Holds an email address and a language for a reset request; the parameterless constructor leaves
 * both for setting through properties.
 */
using Lorlatra.Layout.Types;

namespace Lorlatra.Layout.FormModels
{
    public class EmailResetForm
    {
        public string Email { get; set; }
        public LanguageType LanguageType { get; set; }

        public EmailResetForm()
        {
        }

        public EmailResetForm(string email, LanguageType userLanguage)
        {
            Email = email;
            LanguageType = userLanguage;
        }
    }
}
