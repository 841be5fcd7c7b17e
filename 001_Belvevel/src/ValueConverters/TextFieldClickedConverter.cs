using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    /// TextFieldClickedConverter class
    /// </summary>
    public class TextFieldClickedConverter : IValueConverter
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
            if (value is string)
            {
                var str = value.ToString();
                if(str != "")
                {
                    return str;
                }
                else
                {
                    // An empty string shows as blank text.
                    return string.Empty;
                }
            }
            else
            {
                // Non-string values, null included, pass through unchanged.
                return value;
            }
        }

        /// <summary>
        /// On Convert Back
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
