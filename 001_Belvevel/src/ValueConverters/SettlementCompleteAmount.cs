using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    /// SettlementCompleteAmount class
    /// </summary>
    public class SettlementCompleteAmount : IValueConverter
    {
        /// <summary>
        /// Reach Datasource to UI
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Double)
            {
                // Rounds to two places, e.g. 12.345 becomes "$12.34" under banker's rounding;
                // trailing zeros are dropped, so 5.0 shows "$5".
                var r = Math.Round((double)value, 2);
                return $"${r}";
            }
            else
                return value;
        }

        /// <summary>
        /// Reach UI to Datasource
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter != null)
            {
                // The parameter text is removed wherever it occurs, e.g. parameter "$" turns
                // "$12.5" into "12.5".
                return value.ToString().Replace(parameter.ToString(), "");
            }
            return value;
        }
    }
}
