using System;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms;

namespace Belvevel.Converters
{
    /// <summary>
    /// Turns the name of an image embedded in the app assembly into its image source.
    /// </summary>
    public class StringToImageResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string name ? ImageSource.FromResource(name, typeof(App).GetTypeInfo().Assembly) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
