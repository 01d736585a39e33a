/*
 * One-way binding converter that negates a boolean given as a bool or as text such as "True".
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lorlatra.Layout.Converters
{
    public class InvertConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Boolean.TryParse(value.ToString(), out bool val))
            {
                return !val;
            }
            // Input that does not parse as a boolean gives false, the same result as an input of
            // true.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
