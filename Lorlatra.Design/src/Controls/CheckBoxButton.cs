/*
 * A button that flips its bindable boolean IsOn on each click and takes its style from application
 * resources.
 */
using Xamarin.Forms;

namespace Lorlatra.Design.Controls
{
    public class CheckBoxButton : Button
    {
        public static readonly BindableProperty IsOnProperty = 
            BindableProperty.Create("IsOn", typeof(bool), typeof(CheckBoxButton), false, BindingMode.TwoWay);
        public bool IsOn
        {
            get => (bool)GetValue(IsOnProperty);
            set 
            {
                // Returning early on an unchanged value avoids an extra SetValue and a duplicate
                // notification.
                if (IsOn == value)
                    return;

                SetValue(IsOnProperty, value);

                OnPropertyChanged();
            }
        }

        public CheckBoxButton()
	    {
            Clicked += CheckBoxButton_Clicked;
            Style = (Style)Application.Current.Resources["CheckBoxButton"];
        }

        /// <summary>
        /// Goes through the CLR setter, so a click both stores and announces the new value.
        /// </summary>
        private void CheckBoxButton_Clicked(object sender, System.EventArgs e) => IsOn = !IsOn;
    }
}
