/*
 * A gradient slider that snaps each new value to the nearest whole step. Writing the rounded Value
 * raises the change again, but by then it is already whole.
 */
using System;
using System.Reactive.Disposables;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IntSlider : GradientSlider
    {
        private const double STEP = 1.0;

        public IntSlider()
        {
            InitializeComponent();
        }

        private void GradientSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
            double result = Math.Round(e.NewValue / STEP);
            Value = result * STEP;
        }
    }
}
