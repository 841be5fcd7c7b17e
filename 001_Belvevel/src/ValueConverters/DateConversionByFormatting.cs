using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    /// Date Conversion By Formatting
    /// </summary>
    public class DateConversionByFormatting : IValueConverter
    {
        /// <summary>
        /// On Convert
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A failed parse leaves result at DateTime.MinValue, so bad input shows that date
            // formatted, not an error.
            DateTime.TryParse(value.ToString(), out DateTime result);
            // A null parameter gives the default date and time format of the current culture.
            var ConvertedDate = result.ToString(parameter?.ToString());
            return ConvertedDate;
        }

        /// <summary>
        /// On ConvertBack
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
