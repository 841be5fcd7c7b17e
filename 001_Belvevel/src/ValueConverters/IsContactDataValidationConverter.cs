using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    /// IsContactDataValidationConverter class.
    /// </summary>
    public class IsContactDataValidationConverter : IValueConverter
    {
        /// <summary>
        /// On Convert method.
        /// </summary>
        /// <returns>The Convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True for any value whose text is not empty; null throws.
            return value.ToString().Length > 0 ? true : false;
        }

        /// <summary>
        /// On Convert Back method.
        /// </summary>
        /// <returns>The Convert back.</returns>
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
