using System;
using System.Globalization;
using Belvevel.Resx;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    /// LoginTimerConverter class
    /// </summary>
    public class LoginTimerConverter : IValueConverter
    {
        /// <summary>
        /// Convert To Target
        /// </summary>
        /// <returns>The convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var strSecondsLeft = value.ToString();
            // The value must be an integer string; anything else throws.
            var isSecondsLeft = int.Parse(strSecondsLeft);
            var timeString = Messages.BelvevelSupportTeam + "\n" + Messages.TryAgainInYourTimerResendOption;
            if(isSecondsLeft>0)
            {
               // The word "Your" in the message is replaced by the count, e.g. 30 becomes "30(s)".
               return timeString.Replace("Your",isSecondsLeft +"(s)");
            }
            else
               return Messages.BelvevelSupportTeamMessage;
        }

        /// <summary>
        /// Convert To Source
        /// </summary>
        /// <returns>The convert back.</returns>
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
