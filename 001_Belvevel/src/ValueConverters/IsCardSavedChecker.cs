using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    /// IsCardSavedChecker class.
    /// </summary>
    public class IsCardSavedChecker : IValueConverter
    {
        /// <summary>
        /// To Convert to Source
        /// </summary>
        /// <returns>The convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var showSavedCard = value;
            var isUISaved = showSavedCard.ToString();
            // Only "True" or "False" in any case parse; other text throws FormatException and null
            // throws.
            var isDefaultCard = bool.Parse(isUISaved);
            return isDefaultCard;
        }

        /// <summary>
        /// To Convert to Target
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
