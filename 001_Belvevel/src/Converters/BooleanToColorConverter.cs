using System;
using System.Globalization;
using Belvevel.Models;
using Xamarin.Forms;

namespace Belvevel.Converters
{
    /// <summary>
    /// Picks a colour by the parameter: "3" gives a border colour for a focused or unfocused entry,
    /// "10" gives the text colour of a file's status.
    /// </summary>
    public class BooleanToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (parameter?.ToString())
            {
                case "3":
                    return (bool)value ? AppColor("PrimaryColor") : AppColor("Gray-300");
                case "10":
                    // A New file still waits for the client; a signed or completed one is done.
                    return (DocumentStatus)value == DocumentStatus.New ? AppColor("PrimaryColor") : AppColor("Green");
                default:
                    return Color.Default;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static Color AppColor(string key) => (Color)Application.Current.Resources[key];
    }
}
