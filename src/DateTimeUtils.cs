/*
 * Parses text into dates and doubles without throwing by substituting fixed fallbacks, compares
 * two date strings, and formats dates as short unpadded text.
 */
using System;
using System.Globalization;

static class DateTimeUtils
{
    //文本型时间转换为Datetime型时间
    public static DateTime ParseDateTime(string sdt)
    {
        // French culture reads the day before the month, so "03/04/2020" parses as 3 April.
        CultureInfo cn = new CultureInfo("fr-FR");

        // Fallback returned when sdt cannot be parsed, so two unparseable strings compare equal in
        // IsDateAfter and give false.
        DateTime dt = Convert.ToDateTime("2005-9-23 0:44:09", cn);

        try
        {
            dt = Convert.ToDateTime(sdt, cn);

            return dt;
        }
        catch (Exception x)
        {
            return dt;
        }
    }

    //Double类型
    public static double ParseDouble(string sdouble)
    {
        double dm = 0;

        try
        {

            dm = double.Parse(sdouble);

        }
        catch (Exception x)
        {
            dm = 0;
        }



        return dm;

    }
    //比较日期，如果时间s1大于时间s2，返回true，反之，返回false
    public static bool IsDateAfter(string sdts, string sdta)
    {
        bool mbol = true;

        DateTime cdt1 = ParseDateTime(sdts);
        DateTime cdt2 = ParseDateTime(sdta);

        if (DateTime.Compare(cdt1, cdt2) > 0)
        {
            mbol = true;
        }
        else
            mbol = false;


        return mbol;
    }

    //将日期型类型转换为文本
    public static string FormatDateTime(DateTime dtm)
    {
        string ms = string.Empty;

        // The format does not zero-pad, so 3 September 2005 gives "2005-9-3".
        ms = dtm.ToString("yyyy-M-d");

        return ms;
    }


}
