using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    ///  TapRedTextColorConverter class
    /// </summary>
    public class TapRedTextColorConverter : IValueConverter
    {
        /// <summary>
        /// On Convert Method.
        /// </summary>
        /// <returns>The convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Default colour comes from the app resource "Red-500"; without it the indexer throws.
            var tappedToRedCircle = (Color)Application.Current.Resources["Red-500"];
            switch (value)
            {
                // Only the exact string "CircleClicked" switches to gray; any other value,
                // including null, stays red.
                case "CircleClicked":
                    tappedToRedCircle =Color.Gray;
                    break;
            }
            return tappedToRedCircle;
        }

        /// <summary>
        /// On ConvertBack Method.
        /// </summary>
        /// <returns>The convert.</returns>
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
