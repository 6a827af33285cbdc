/*
 * Formats a DateTime's year, month, day, hour, minute and second as unpadded numbers joined with
 * "/", " " and ":", the same layout CastDateTime builds before parsing. Each method catches any
 * exception, prints it, and returns an empty string instead of throwing.
 */
using System;

namespace Partners.CastObject
{
    public static class CastString
    {
        // 時間轉字串, 含日期
        public static string FromDateTime_ToDateTime(DateTime Val_DateTime)
        {
            string result;
            try
            {
                // Example: 2024-03-05 09:07:02 gives "2024/3/5 9:7:2"; hour is 0 to 23, with no
                // AM/PM marker.
                result = Val_DateTime.Year.ToString() + "/"
                    + Val_DateTime.Month.ToString() + "/"
                    + Val_DateTime.Day.ToString() + " "
                    + Val_DateTime.Hour.ToString() + ":"
                    + Val_DateTime.Minute.ToString() + ":"
                    + Val_DateTime.Second.ToString();
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
                // Callers get "" here rather than an exception, unlike CastDateTime, which
                // rethrows.
                result = "";
            }
            finally
            {
                ;
            }

            return result;
        }

        // 時間轉字串, 含日期
        public static string FromDateTime_ToDate(DateTime Val_DateTime)
        {
            string result;
            try
            {
                // Time of day is dropped; 2024-03-05 23:59 gives "2024/3/5".
                result = Val_DateTime.Year.ToString() + "/"
                    + Val_DateTime.Month.ToString() + "/"
                    + Val_DateTime.Day.ToString();
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
                result = "";
            }
            finally
            {
                ;
            }

            return result;
        }

        // 時間轉字串
        public static string FromDateTime_ToTime(DateTime Val_DateTime)
        {
            string result;
            try
            {
                // Fractions of a second are dropped: 14:00:05.9 gives "14:0:5".
                result = Val_DateTime.Hour.ToString() + ":"
                    + Val_DateTime.Minute.ToString() + ":"
                    + Val_DateTime.Second.ToString();
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
                result = "";
            }
            finally
            {
                ;
            }

            return result;
        }
    }
}
