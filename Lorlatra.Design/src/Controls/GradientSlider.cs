/*
 * Adds four bindable values to the Xamarin.Forms slider. Each CLR property is a typed wrapper over
 * GetValue and SetValue on its own BindableProperty, so bindings, styles and code all read and
 * write the same stored value.
 */
using Xamarin.Forms;

namespace Lorlatra.Design.Controls
{
    /// <summary>
    /// A slider whose track runs from StartColor through CenterColor to EndColor; the platform
    /// draws the track, the colours and corner radius are carried here.
    /// </summary>
    public class GradientSlider : Slider
    {
        /// <summary>
        /// All three colours default to Color.Default, so a colour that is never set reads back as
        /// Color.Default rather than as a concrete colour.
        /// </summary>
        public static readonly BindableProperty StartColorProperty =
            BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(GradientSlider), Color.Default);
        public static readonly BindableProperty CenterColorProperty =
            BindableProperty.Create(nameof(CenterColor), typeof(Color), typeof(GradientSlider), Color.Default);
        public static readonly BindableProperty EndColorProperty =
            BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(GradientSlider), Color.Default);
        /// <summary>
        /// The default is written 0.0 so that the boxed default is a double. The getter's (double)
        /// cast can only unbox a double, and would throw on a boxed int 0.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(GradientSlider), 0.0);

        public Color StartColor
        {
            get => (Color)GetValue(StartColorProperty);
            set => SetValue(StartColorProperty, value);
        }

        public Color CenterColor
        {
            get => (Color)GetValue(CenterColorProperty);
            set => SetValue(CenterColorProperty, value);
        }

        public Color EndColor
        {
            get => (Color)GetValue(EndColorProperty);
            set => SetValue(EndColorProperty, value);
        }

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
