using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.Converters
{
    /// <summary>
    /// Colours a retainer's status (a DocumentStatus) the way a file's status is coloured.
    /// </summary>
    public class RetainerStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new BooleanToColorConverter().Convert(value, targetType, "10", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
