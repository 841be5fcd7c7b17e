using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    /// Split to array converter.
    /// </summary>
    public class SplitToArrayConverter:IValueConverter
    {
        /// <summary>
        /// Convert to interests.
        /// </summary>
        /// <returns>The convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value==null)
            return null;

            // Splitting on commas keeps spaces, so "Tax, Law" gives "Tax" and " Law".
            string[] interests = value.ToString().Split(',');
            
            return interests;
        }

        /// <summary>
        /// Convert back.
        /// </summary>
        /// <returns>The convert back.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
