/*
 * One-way binding converter that adds an integer parameter to an integer value. For example, value
 * 5 with parameter "1" gives 6, and null is returned if either fails to parse.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lorlatra.Layout.Converters
{
    public class AddressConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both value and parameter are turned into text with ToString first, so a null value
            // or parameter throws instead of returning null.
            if (int.TryParse(value.ToString(), out int val) && int.TryParse(parameter.ToString(), out int offset))
            {
                return val + offset;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
