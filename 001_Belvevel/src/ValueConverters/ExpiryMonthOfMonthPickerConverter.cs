using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    /// ExpiryMonthOfMonthPickerConverter class.
    /// </summary>
    public class ExpiryMonthOfMonthPickerConverter : IValueConverter
    {
        /// <summary>
        /// MonthOfYearsSelectedIndexchanged field.
        /// </summary>
        public string MonthOfYearsSelectedIndexchanged { get; set; }

        /// <summary>
        /// On convert method
        /// </summary>
        /// <returns>The Convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Gray only while the placeholder text "Expiry month*" is shown; a null value throws.
            if (value.ToString() == "Expiry month*")
            {
                return Color.Gray;
            }
            else
            {
                return Color.Black;
            }
        }

        /// <summary>
        /// On convert back method
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="targetType">TargetType</param>
        /// <param name="parameter">Parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>void</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
