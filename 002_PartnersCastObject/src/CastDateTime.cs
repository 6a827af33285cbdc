using System;

namespace Partners.CastObject
{
    /// <summary>
    /// Builds DateTime values by joining parts into one string and parsing it with the current
    /// culture. A parse failure is printed and rethrown; a string that is not a date gives a
    /// FormatException.
    /// </summary>
    public static class CastDateTime
    {
        // 數字轉日期, 含時間
        public static DateTime FromInteger(int Val_Year, int Val_Month, int Val_Day,
            int Val_Hour, int Val_Minute, int Val_Second)
        {
            DateTime result;
            // Example: 2024, 2, 30, 10, 5, 0 gives "2024/2/30 10:5:0", which fails to parse and
            // throws. Parts are not zero-padded.
            String Parse = Val_Year.ToString() + "/" + Val_Month.ToString() + "/" + Val_Day.ToString() + " "
                + Val_Hour.ToString() + ":" + Val_Minute.ToString() + ":" + Val_Second.ToString();
            try
            {
                // Parsing uses the current culture, so the same parts may read differently or fail
                // on machines with other date orders.
                result = DateTime.Parse(Parse);
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
                throw;
            }
            finally
            {
                ;
            }

            return result;
        }

        // 數字轉日期
        public static DateTime FromInteger(int Val_Year, int Val_Month, int Val_Day)
        {
            DateTime result;
            String Parse = Val_Year.ToString() + "/" + Val_Month.ToString() + "/" + Val_Day.ToString();
            try
            {
                result = DateTime.Parse(Parse);
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
                throw;
            }
            finally
            {
                ;
            }

            return result;
        }

        // 字串轉成日期, 含時間
        public static DateTime FromString(string Val_Year, string Val_Month, string Val_Day,
            string Val_Hour, string Val_Minute, string Val_Second)
        {
            DateTime result;
            // Null parts concatenate as nothing, giving a malformed string that fails to parse.
            String Parse = Val_Year + "/" + Val_Month + "/" + Val_Day + " "
                + Val_Hour + ":" + Val_Minute + ":" + Val_Second;
            try
            {
                result = DateTime.Parse(Parse);
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
                throw;
            }
            finally
            {
                ;
            }

            return result;
        }

        // 字串轉成日期
        public static DateTime FromString(string Val_Year, string Val_Month, string Val_Day)
        {
            DateTime result;
            String Parse = Val_Year + "/" + Val_Month + "/" + Val_Day;
            try
            {
                result = DateTime.Parse(Parse);
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
                throw;
            }
            finally
            {
                ;
            }

            return result;
        }
    }
}
