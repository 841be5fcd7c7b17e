/*
 * Turns a DateTime into a relative age label such as "just now", "5 minutes ago", "2 hours ago" or
 * "3 days ago", measured against the local clock at conversion time. Non-DateTime input throws
 * InvalidOperationException, and converting back is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Belvevel.ValueConverters
{
    /// <summary>
    /// Updated time converter
    /// </summary>
    public class UpdatedTimeConverter : IValueConverter
    {
        /// <summary>
        /// From the Datasource to the UI.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
            {
                // The date is turned into a string and parsed back with the current culture, so
                // any fraction of a second not shown in that string is lost before the difference
                // is taken.
                var result = value.ToString();
                if (!string.IsNullOrWhiteSpace(result))
                {

                    // Each unit is the floored total of the same elapsed span, so 2 h 30 min gives
                    // 0 days, 2 hours and 150 minutes; DateTime.Now is read separately for each of
                    // the four lines.
                    var createdDate = Math.Floor(DateTime.Now.Subtract(DateTime.Parse(result)).TotalDays);
                    var createdHour =Math.Floor(DateTime.Now.Subtract(DateTime.Parse(result)).TotalHours);
                    var createdMinute = Math.Floor(DateTime.Now.Subtract(DateTime.Parse(result)).TotalMinutes);
                    var createdSecond = Math.Floor(DateTime.Now.Subtract(DateTime.Parse(result)).TotalSeconds);

                    // Spans under one day use hours or minutes; from one full day on only days are
                    // shown, so 36 hours gives "1 days ago".
                    if (createdDate == 0)
                    {
                        if (createdHour == 0)
                        {
                            if (createdMinute == 0)
                            {
                                return "just now";
                            }

                            double timeHours = 59 - createdMinute;
                            if (timeHours == createdSecond)
                            {
                                return $"{createdMinute + 1} minutes ago";
                            }

                            // Floored minutes are shown, so 3 min 50 s gives "3 minutes ago".
                            return $"{createdMinute} minutes ago";
                        }

                        if (createdMinute == 0)
                        {
                            return $"{createdHour} hour ago";
                        }
                        double timeHour = 59 - createdMinute;
                        if (timeHour == createdSecond)
                        {
                            return $"{createdHour + 1} hours ago";
                        }
                        // Whole hours are floored, so 2 h 59 min gives "2 hours ago".
                        return $"{createdHour} hours ago";
                    }
                    return $"{createdDate} days ago";
                }
                return "";
            }
            // Any value that is not a DateTime, including null, ends here.
            throw new InvalidOperationException("Time Not Found");
        }

        /// <summary>
        /// From the UI to the Datasource.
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
