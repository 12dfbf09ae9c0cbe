using UnityEngine;
using System;

namespace TorriRo
{
    class AVDateTime
    {
        public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
        {
            // Unix timestamp is seconds past epoch
            System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            // Seconds are added to a UTC epoch and the result turned into local time. Example:
            // 86400 gives 1970-01-02 00:00 UTC, shown in the device's zone.
            dtDateTime = dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
			return dtDateTime;
        }

        public static double DateTimeToUnixTimeStamp(DateTime dateTime)
        {
            // dateTime is turned into UTC before it is measured against the epoch, so a local time,
            // as UnixTimeStampToDateTime returns it, keeps its own daylight saving offset.
            return (dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
        }
    }
}
