using System;

namespace BralaVio.FightCorpse.Utils
{
    public static class TimerUtils
    {
        // Time left until the given moment, as "hh:mm:ss" with the chosen parts.
        public static string GetIntervalTime(DateTime time, bool showHour, bool showMinute, bool showSecond)
        {
            // Past moments clamp to zero, which gives 00:00:00.
            TimeSpan span = time > DateTime.Now ? time - DateTime.Now : TimeSpan.Zero;
            string str = string.Empty;
            if (showHour)
            {
                str += ((int)span.TotalHours).ToString("00") + ":";
            }
            if (showMinute)
            {
                // The highest part shown carries the whole total: 1 day 2 hours shows 26:00:00
                // with all parts, and without hours 90 minutes show as 90:00.
                str += (showHour ? span.Minutes : (int)span.TotalMinutes).ToString("00") + ":";
            }
            if (showSecond)
            {
                str += span.Seconds.ToString("00") + ":";
            }
            // Removes the trailing colon; if no part is shown, the result is empty.
            return str.TrimEnd(':');
        }
    }
}
