/*
 * Feeds sample values to the binding converters through Convert or ConvertBack and pins each
 * output, including what happens on empty, null, unparseable or wrong-typed input. Most converters
 * run without an app; the red tap colour comes from the application's resources, so that case
 * starts a RunningApp first.
 */
using System;
using System.Globalization;
using Belvevel.Resx;
using Belvevel.ValueConverters;
using Xamarin.Forms;
using Xunit;

namespace Belvevel.Tests
{
    public class ValueConvertersTests
    {
        /// <summary>
        /// Target type is always object and culture the current one, so no expectation hinges on
        /// them.
        /// </summary>
        static object Convert(IValueConverter converter, object value, object parameter = null) =>
            converter.Convert(value, typeof(object), parameter, CultureInfo.CurrentCulture);

        static object ConvertBack(IValueConverter converter, object value, object parameter = null) =>
            converter.ConvertBack(value, typeof(object), parameter, CultureInfo.CurrentCulture);

        [Fact]
        public void TextConvertersReshapeText()
        {
            Assert.Equal("BA", Convert(new AlreadyAExtensionRemover(), "ABA"));
            // The space after the comma stays in the second element.
            Assert.Equal(new[] { "Tax", " Law" }, Convert(new SplitToArrayConverter(), "Tax, Law"));
            Assert.Null(Convert(new SplitToArrayConverter(), null));
            // A nine-digit id is expected as a hash sign plus its first five digits; ConvertBack
            // drops the hash, and empty input stays empty.
            Assert.Equal("#12345", Convert(new OrderId(), "123456789"));
            Assert.Equal("12345", ConvertBack(new OrderId(), "#12345"));
            Assert.Equal("", Convert(new OrderId(), ""));
        }

        [Fact]
        public void DateFormatsByParameterAndBadInputGivesMinDate()
        {
            // The parameter is the output format; input that does not parse comes out as
            // DateTime.MinValue in that format.
            Assert.Equal("20200304", Convert(new DateConversionByFormatting(), "2020-03-04", "yyyyMMdd"));
            Assert.Equal("00010101", Convert(new DateConversionByFormatting(), "no date", "yyyyMMdd"));
        }

        [Fact]
        public void FlagConvertersReadValues()
        {
            Assert.Equal(true, Convert(new EmailComposeValidationMessageConverter(), ""));
            Assert.Equal(false, ConvertBack(new EmailComposeValidationMessageConverter(), null));
            Assert.Equal(true, Convert(new IsContactDataValidationConverter(), "a"));
            Assert.Equal(false, Convert(new IsContactDataValidationConverter(), ""));
            Assert.Equal(true, Convert(new IsCardSavedChecker(), "TRUE"));
            // Text other than a boolean word raises FormatException rather than giving false.
            Assert.Throws<FormatException>(() => Convert(new IsCardSavedChecker(), "yes"));
            Assert.Equal(true, Convert(new HideNoCreditGrid(), true));
            Assert.Equal("x", Convert(new HideNoCreditGrid(), "x"));
        }

        [Fact]
        public void ColorConvertersPickColor()
        {
            Assert.Equal(Color.Gray, Convert(new ExpiryMonthOfMonthPickerConverter(), "Expiry month*"));
            Assert.Equal(Color.Black, Convert(new ExpiryMonthOfMonthPickerConverter(), "03"));
            using var app = new RunningApp();
            Assert.Equal(Color.Gray, Convert(new TapRedTextColorConverter(), "CircleClicked"));
            // The null case reads the Red-500 resource, which needs the RunningApp started above.
            Assert.Equal(Application.Current.Resources["Red-500"], Convert(new TapRedTextColorConverter(), null));
        }

        [Fact]
        public void AmountsShowDollarsRoundedToCents()
        {
            // Interpolation makes the expected decimal separator follow the current culture; 1.239
            // rounds to 1.24, and a non-double such as the int 7 comes back unchanged.
            Assert.Equal($"${1.24}", Convert(new OutstandingAmount(), 1.239));
            Assert.Equal(7, Convert(new OutstandingAmount(), 7));
            Assert.Equal("5", ConvertBack(new OutstandingAmount(), "$5"));
            // 12.345 is expected as 12.34, not 12.35.
            Assert.Equal($"${12.34}", Convert(new SettlementCompleteAmount(), 12.345));
            // For ConvertBack the parameter names the symbol to strip; without it the text is
            // returned unchanged.
            Assert.Equal("12.5", ConvertBack(new SettlementCompleteAmount(), "$12.5", "$"));
            Assert.Equal("$12.5", ConvertBack(new SettlementCompleteAmount(), "$12.5"));
        }

        [Fact]
        public void TextFieldClickedShowsEmptyTextAsBlank()
        {
            Assert.Equal("x", Convert(new TextFieldClickedConverter(), "x"));
            Assert.Equal(5, Convert(new TextFieldClickedConverter(), 5));
            Assert.Equal("", Convert(new TextFieldClickedConverter(), ""));
        }

        [Fact]
        public void UpdatedTimeTellsAgeInMinutesHoursOrDays()
        {
            var converter = new UpdatedTimeConverter();
            Assert.Equal("just now", Convert(converter, DateTime.Now));
            // Ages are cut to whole units: 10.5 minutes reads as 10 minutes, 130 minutes as 2
            // hours, 3.5 days as 3 days.
            Assert.Equal("10 minutes ago", Convert(converter, DateTime.Now.AddMinutes(-10.5)));
            Assert.Equal("2 hours ago", Convert(converter, DateTime.Now.AddMinutes(-130)));
            Assert.Equal("3 days ago", Convert(converter, DateTime.Now.AddDays(-3.5)));
            Assert.Throws<InvalidOperationException>(() => Convert(converter, "today"));
        }

        [Fact]
        public void MessagesFillCardEndingAndLoginTimer()
        {
            var card = new IsChangeCreditCardFromBillCheckPage();
            // A full card number becomes the endings text plus its last four digits; text already
            // in that form passes through.
            Assert.Equal(Messages.EndingsText + "4444", Convert(card, "4111222233334444"));
            Assert.Equal(Messages.EndingsText + "4444", Convert(card, Messages.EndingsText + "4444"));
            Assert.Equal(Messages.ChangeCreditCard, Convert(card, ""));
            // A positive count of seconds gives a countdown containing 30(s) without the support
            // wording; zero gives the support team message instead.
            var timer = (string)Convert(new LoginTimerConverter(), 30);
            Assert.Contains("30(s)", timer);
            Assert.DoesNotContain("Your", timer);
            Assert.Equal(Messages.BelvevelSupportTeamMessage, Convert(new LoginTimerConverter(), 0));
        }
    }
}
