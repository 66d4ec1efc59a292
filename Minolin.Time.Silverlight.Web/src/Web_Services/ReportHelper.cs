/*
 * Static helpers that turn raw report values into display strings. CustomFormat chooses a
 * conversion by a numeric code. The other helpers split delimited text, with values split on ';'
 * and resource lists split on '/'. Each call stands alone, using only its arguments.
 */
namespace Minolin.Time.Silverlight.Web.Web_Services
{
    using System;

    public static class ReportHelper
  {
    private static Solmevel.Localization.ShamsiDateFormatter shf = new Solmevel.Localization.ShamsiDateFormatter();

    /// <summary>
    /// Codes 1 and 4 render minute counts as hh:mm, and code 2 renders a Shamsi date. Any other
    /// code, including 3, falls through to v.ToString().
    /// </summary>
    public static string CustomFormat(object v, int formatting)
    {
      switch (formatting)
      {
        case 1:
                    try
                    {
                        int i = System.Convert.ToInt32(v);
                        // Worked examples: 135 gives "02:15" and -75 gives "-01:15", because
                        // -75/60 is -1 and -75%60 is -15, and both are made positive by Abs. Hours
                        // can pass 24, so 1500 gives "25:00". Zero, and a null v, which Convert
                        // turns into 0, give "". Text that cannot be converted gives "0".
                        if (i == 0)
                            return "";
                        else if (i > 0)
                            return string.Format("{0}:{1}", (System.Math.Abs(i / 60)).ToString("D2"), (System.Math.Abs(i % 60)).ToString("D2"));
                        else
                            return string.Format("-{0}:{1}", (System.Math.Abs(i / 60)).ToString("D2"), (System.Math.Abs(i % 60)).ToString("D2"));
                    }
                    catch
                    {
                        return "0";
                    }
        case 2:
          try
          {
            DateTime d = System.Convert.ToDateTime(v);
            return Solmevel.Localization.ShamsiDate.FromGregorian(d).ToString();
          }
          catch
          {
            return "Error: F2";
          }
        case 4:
                    try
                    {
                        string[] s = v.ToString().Split(';');
                        // With ToLower, both "d;text" and "D;text" return the text after ';'. Any
                        // other prefix makes the second part a minute count, formatted as in case
                        // 1. A failure anywhere in this case yields "".
                        if (s[0].ToLower() == "d")
                            return s[1];
                        int i = System.Convert.ToInt32(s[1]);
                        if (i == 0)
                            return "";
                        else if (i > 0)
                            return string.Format("{0}:{1}", (System.Math.Abs(i / 60)).ToString("D2"), (System.Math.Abs(i % 60)).ToString("D2"));
                        else
                            return string.Format("-{0}:{1}", (System.Math.Abs(i / 60)).ToString("D2"), (System.Math.Abs(i % 60)).ToString("D2"));
                    }
                    catch
                    {
                        return ""; 
                    }

      }
      return v.ToString();
    }

    public static string GetResource(string resource, string index)
    {
      string[] index1 = resource.Split('/');
      // Scanning from the end means the last segment equal to index wins, and its preceding
      // segment is returned. For example, "A/1/B/2" with "2" gives "B". No match gives "".
      for (int i = index1.Length - 1; i >= 0; --i)
      {
        if (index1[i] == index)
          return index1[i - 1];
      }
      return "";
    }

    public static string GetTrafficType(string v, string resource, string resource2)
    {
      // The value v has the form "first;level;flag". For example, "x;2;true" with resources
      // "a/b/c" and "In/Out" gives "b-In". A level of 1 gives just "In", and an empty first part
      // gives "0".
      string[] val = v.Split(';');
      byte result = byte.Parse(val[1]);
      v = val[0];
      if (v == null || v == "")
        return "0";
      string[] strArray1 = resource.Split('/');
      string[] strArray2 = resource2.Split('/');
      string str = bool.Parse(val[2]) ? strArray2[0] : strArray2[1];
      if (result == (byte) 1)
        return str;
      return strArray1[(int) result - 1] + "-" + str;
    }

    public static string GetTraffic(string v)
    {
      return v.Split(';')[0];
    }

        public static string GetResource(string resource, bool state)
        {
            string[] index1 = resource.Split('/');
            if (state)
                return index1[0];
            return index1[1];
        }
  }
}
