using System;
using System.Globalization;
using Belvevel.Resx;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// IsChangeCreditCardFromBillCheckPage class.
    /// This class is used to show the CreditCard on BillCheckPage based on DropDown List selected value.
    public class IsChangeCreditCardFromBillCheckPage : IValueConverter
    {
        /// <summary>
        /// On Convert method.
        /// </summary>
        /// <returns>The Convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.ToString() != "")
            {
                var str = value.ToString();
                // Any "ending" prefix already present is stripped so it is not doubled.
                var prefixText = Messages.EndingsText;
                var ChangeCreditCardText = str.Replace(prefixText, "");
                // Keeps the last four characters, e.g. "4111222233334444" shows the prefix then
                // "4444"; under four characters throws.
                var FourDetailsCard = prefixText + ChangeCreditCardText.Substring(ChangeCreditCardText.Length - 4);
                return FourDetailsCard;
            }
            else
            {
                // Empty text shows the change-card prompt instead of card digits.
                return Messages.ChangeCreditCard;
            }
        }

        /// <summary>
        /// On Convert Back method.
        /// </summary>
        /// <returns>The Convert back.</returns>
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
