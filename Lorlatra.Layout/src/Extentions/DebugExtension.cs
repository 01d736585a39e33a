/*
 * XAML markup extension whose typed and untyped ProvideValue both return false, so any property
 * set through it receives false.
 */
using System;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Layout.Extentions
{
    public class DebugExtension : IMarkupExtension<bool>
    {
        public bool ProvideValue(IServiceProvider serviceProvider)
        {
            return false;
        }
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) { return ProvideValue(serviceProvider); }
    }

}
