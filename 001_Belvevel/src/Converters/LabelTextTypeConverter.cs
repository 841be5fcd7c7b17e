using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.Converters
{
    /// <summary>
    /// A caption holding markup is shown as HTML, any other as plain text.
    /// </summary>
    public class LabelTextTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string text && text.Contains("<") ? TextType.Html : TextType.Text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
