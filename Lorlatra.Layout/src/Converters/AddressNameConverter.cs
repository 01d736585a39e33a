/*
 * Binding converter whose Convert and ConvertBack both throw NotSupportedException, so any binding
 * that uses it fails in either direction.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lorlatra.Layout.Converters
{
    public class AddressNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
