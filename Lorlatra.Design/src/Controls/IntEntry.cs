/*
 * A text entry for whole numbers that keeps a two-way bindable int Value within MinValue and
 * MaxValue. Each text change is parsed and clamped, then written back to both Value and Text. Text
 * that does not parse is put back to the previous text. Lowering MaxValue below the current Value
 * rewrites Text, and that rewrite goes through the same text handler.
 */
using System;
using Xamarin.Forms;

namespace Lorlatra.Design.Controls
{
	public class IntEntry : CustomEntry
    {
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(
            nameof(MaxValue),
            typeof(int),
            typeof(IntEntry),
            int.MaxValue,
            BindingMode.TwoWay,
            propertyChanged: maxChanged);

        public static readonly BindableProperty MinValueProperty = BindableProperty.Create(
            nameof(MinValue),
            typeof(int),
            typeof(IntEntry),
            MIN_VALUE,
            BindingMode.TwoWay);

        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            nameof(Value),
            typeof(int),
            typeof(IntEntry),
            MIN_VALUE,
            BindingMode.TwoWay);

        /// <summary>
        /// Default for MinValue and Value, and the value stored when the text is emptied.
        /// </summary>
        private const int MIN_VALUE = 1;

        /// <summary>
        /// Sets Text rather than Value, so the clamp runs through the text handler. For example,
        /// with Value 80 and a new MaxValue of 50, Text becomes "50" and Value becomes 50.
        /// </summary>
        private static void maxChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var e = (IntEntry)bindable;
            if (e.Value > e.MaxValue)
                e.Text = e.MaxValue.ToString();
        }

        public int MaxValue
        {
            get => (int)GetValue(MaxValueProperty);
            set
            {
                if (MaxValue == value)
                    return;
                SetValue(MaxValueProperty, value);
                OnPropertyChanged();
            }
        }

        public int MinValue
        {
            get => (int)GetValue(MinValueProperty);
            set
            {
                if (MinValue == value)
                    return;
                SetValue(MinValueProperty, value);
                OnPropertyChanged();
            }
        }

        public int Value
        {
            get => (int)GetValue(ValueProperty);
            set
            {
                if (Value == value)
                    return;
                SetValue(ValueProperty, value);
                OnPropertyChanged();
            }
        }

        public IntEntry()
        {
            Keyboard = Keyboard.Numeric;
            TextChanged += IntEntry_TextChanged;
        }

        private void IntEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text sets Value to 1 but leaves the box empty, so the user can clear it and
            // type again.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                Value = MIN_VALUE;
                return;
            }
            else
            if (int.TryParse(e.NewTextValue, out int value))
            {
                value = Math.Min(value, MaxValue);
                value = Math.Max(value, MinValue);
                // Setting Text raises this handler again. With MaxValue 100, typing "150" stores
                // 100 and sets Text "100". The nested call finds the same value, and writing the
                // same text again does not change the property.
                if (Value != value || e.NewTextValue != e.OldTextValue)
                {
                    Value = value;
                    Text = value.ToString();
                }
            }
            else
            {
                // Reverts input that is not an int, such as letters or a number out of range.
                Text = e.OldTextValue;
            }
        }
    }
}
