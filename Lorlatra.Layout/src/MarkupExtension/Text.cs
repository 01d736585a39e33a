/*
 * Markup extension that puts a localized string into XAML by text key.
 */
using Lorlatra.Layout.Types;

using System;

using Xamarin.Forms.Xaml;

namespace Lorlatra.Layout.MarkupExtension
{
    public class Text : IMarkupExtension
    {
        /// <summary>
        /// The string is read once when the XAML loads, so it does not change when OnChange fires.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return LanguageProvider.Get(Type);
        }

        public TextType Type { get; set; } = TextType.Empty;

    }
}
