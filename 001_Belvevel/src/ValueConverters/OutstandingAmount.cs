using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    public class OutstandingAmount : IValueConverter
    {
        #region Public methods

        /// <summary>
        /// From the Datasource to the UI.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only double values are formatted; a decimal or int passes through unchanged.
            if (value is Double)
            {
                var r = Math.Round((double)value, 2);
                return $"${r}";
            }
            else
                return value;
        }

        /// <summary>
        /// From the UI to the Datasource.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value.ToString().Replace("$", "");
        #endregion
    }
}
