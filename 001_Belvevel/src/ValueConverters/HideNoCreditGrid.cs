/*
 * Passes a bound value through for display. A boxed true returns true, and any other value,
 * including false, is returned unchanged. Converting back is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    public class HideNoCreditGrid : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value.Equals(true))
            {
                return true;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
