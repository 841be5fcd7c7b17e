using System;
using Belvevel.Resx;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    /// EmailComposeValidationMessageConverter class
    /// </summary>
    public class EmailComposeValidationMessageConverter:IValueConverter
    {
        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any non-null value counts as true, an empty string included.
            if(value!=null)
            {
              return true;
            }
            return false;
        }

        /// <summary>
        /// Convert Back
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Gives true for any non-null value in the back direction too.
            if(value!=null)
            {
              return true;
            }
            return false;
        }
    }
}
