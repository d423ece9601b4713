using System;
using System.Globalization;

namespace ProjectBase.Utils
{
    public static class TryPaser
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>The date the text holds, else null: a whole number is a C time (seconds since 1970-01-01 UTC).</summary>
        public static DateTime? ParseDateTime(string value)
        {
            long seconds;
            DateTime date;

            // An integer is always taken as seconds: 86400 gives one day after the epoch, in UTC.
            // Beyond DateTime's range, AddSeconds throws rather than returning null.
            if (Int64.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out seconds))
                return Epoch.AddSeconds(seconds);
            // Other text follows DateTime.TryParse, so the Kind of the result may differ from the
            // UTC of the integer case.
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            return null;
        }
    }
}
