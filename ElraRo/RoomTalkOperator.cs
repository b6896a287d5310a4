/*
 * Converts a DateTime to Unix time in seconds, keeping fractional seconds in the double.
 */
using System;

namespace ElraRo
{
    public class RoomTalkOperator
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        // Seconds since 1970-01-01 UTC.
        public static double ConvertToUnixTimestamp(DateTime date)
        {
            // ToUniversalTime treats Local and Unspecified values as local time before the epoch
            // is subtracted.
            return (date.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }
    }
}
