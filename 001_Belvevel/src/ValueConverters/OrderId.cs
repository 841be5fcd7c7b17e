using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    public class OrderId : IValueConverter
    {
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
            if (value.ToString() != "")
            {
                var str = value.ToString();
                // Keeps the first five characters after a "#", e.g. "123456789" shows "#12345";
                // fewer than five characters throws.
                var prefixOrderId = "#" + str.Substring(0, 5);
                return prefixOrderId;
            }
            else
            {
                return "";
            }
            
        }

        /// <summary>
        /// From the UI to the Datasource.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.ToString() != "")
            {
                var str = value.ToString();
                // Takes the five characters after the "#", so "#12345" gives back "12345", as
                // Convert shows it.
                var suffixOrderId = str.Substring(1, 5);
                return suffixOrderId;
            }
            else
            {
                return "";
            }
            
        }
    }
}
