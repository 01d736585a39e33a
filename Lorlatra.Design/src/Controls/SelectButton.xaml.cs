/*
 * A Button with a bindable IsSelected flag that also resets its own font size each time its text
 * changes.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace Lorlatra.Design.Controls
{
    public class SelectButton : Button
    {
        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set
            {
                if (IsSelected == value)
                    return;
                SetValue(IsSelectedProperty, value);
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty IsSelectedProperty =
            BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(SelectButton), null, BindingMode.TwoWay);

        public SelectButton()
        {
            this.PropertyChanged += SelectButton_PropertyChanged;
        }

        private void SelectButton_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Text shorter than four characters gets size 16 and longer text gets 14. For example,
            // "ABC" gives 16 and "ABCD" gives 14, while null text counts as length 0 and gives 16.
            if (e.PropertyName == nameof(Text))
            {
                FontSize = (Text?.Length ?? 0) < 4 ? 16 : 14;
            }
        }
    }
}
