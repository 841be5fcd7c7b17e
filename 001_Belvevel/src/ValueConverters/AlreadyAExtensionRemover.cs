using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    /// AlreadtAExtensionRemover To Remove Already have A Extension
    /// </summary>
    public class AlreadyAExtensionRemover : IValueConverter
    {
        /// <summary>
        /// Convert
        /// </summary>
        /// <returns>The convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var fileNameWithA = value.ToString();
            // Only the leading "A" prefix is removed, so "AReport" becomes "Report" and "ABA"
            // becomes "BA".
            var fileNameWithOutA = fileNameWithA.StartsWith("A") ? fileNameWithA.Substring(1) : fileNameWithA;
            return fileNameWithOutA;
        }

        /// <summary>
        /// ConvertBack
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
