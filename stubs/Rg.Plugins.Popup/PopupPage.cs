// Stand-in for Rg.Plugins.Popup's PopupPage (package not served here): a ContentPage that Prism's
// popup navigation shows modally over the current page. The Animation settings are kept for the
// XAML that sets them; with no popup renderer here they are not played.
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(ScaleAnimation), typeof(PopupPage));

        public ScaleAnimation Animation
        {
            get => (ScaleAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }
    }
}
