/*
 * Converts between DateTime values and Unix timestamps, and formats timestamps for display at a
 * fixed UTC+8 offset.
 */
using System;

namespace Framework.Helper
{
    public static class TimeStampHelper
    {
        /// <summary>
        /// 获取时间戳 精准到秒
        /// </summary>
        public static long GetTimeSpanLocalTime()
        {
            // 621355968000000000 is the tick count of the Unix epoch and a tick is 100 ns, so
            // dividing by 10,000,000 yields whole UTC seconds.
            long UnixStamp = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
            return UnixStamp;
        }

        /// <summary>
        /// 获取时间戳 精准到秒 (全量)
        /// </summary>
        public static double GetTimeStampTotalSecond(DateTime date)
        {
            // date is not converted to UTC first, so the result reflects its clock value as given;
            // fractions are kept.
            return (date - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
        }

        /// <summary>
        /// 获取时间戳 精准到 毫秒(全量)
        /// </summary>
        public static double GetTimeStampTotalMilliseconds(DateTime date)
        {
            return (date - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds;
        }

        public static DateTime TimeStampToDate(double timeStamp)
        {
            System.DateTime startTime = new System.DateTime(1970, 1, 1);
            // Adds a fixed 28,800 seconds (8 hours) whatever the machine's time zone, so timestamp
            // 0 gives 08:00 on the epoch day.
            startTime = startTime.AddSeconds(timeStamp + (3600 * 8));
            return startTime;
        }

        public static string TimeStampToDateString(double timeStamp, string format = "y:m:d")
        {
            DateTime date = TimeStampToDate(timeStamp);
            string hour = MathHelper.SupplementZero(date.Hour);
            string min = MathHelper.SupplementZero(date.Minute);
            string sec = MathHelper.SupplementZero(date.Second);
            string result = String.Empty;
            // Month and day are not padded while hour, minute and second are; an unlisted format
            // returns an empty string.
            switch (format)
            {
                case "y:m:d":
                    result = date.Year + "." + date.Month + "." + date.Day;
                    break;
                case "m:d h:m":
                    result = date.Month + "/" + date.Day + " " + hour + ":" + min;
                    break;
                case "m:d":
                    result = date.Month + "月" + date.Day + "日";
                    break;
                case "m:s":
                    result = min + ":" + sec;
                    break;
                default:
                    break;
            }
            return result;
        }
    }
}
