/*
 * Truncates a time to the start of its half hour, dropping seconds and keeping the Kind.
 */
using System;

namespace DravaLio.Core
{
    public static class DateTimeRounder
    {
        public static DateTime Round(DateTime dateTime)
        {
            var halfHourLater = dateTime.AddMinutes(30);
            DateTime result;
            // Adding 30 minutes stays in the same hour only when the minutes are under 30: 10:10
            // gives 10:00, 10:45 gives 10:30.
            if (halfHourLater.Hour == dateTime.Hour)
            {
                result = new DateTime(halfHourLater.Year, halfHourLater.Month, halfHourLater.Day, halfHourLater.Hour, 0, 0, dateTime.Kind);
            }
            else
            {
                result = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 30, 0, dateTime.Kind);
            }
            return result;
        }
    }
}
