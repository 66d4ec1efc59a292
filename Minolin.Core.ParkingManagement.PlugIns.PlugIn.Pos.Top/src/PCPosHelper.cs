/*
 * Builds request frames for the card terminal and parses its replies. Both use fields made of a
 * two-letter key, a three-digit value length and the value. GetMessage wraps the fields under an
 * RQ header and a four-digit total length, while GetResponse reads the result code at a fixed
 * offset and, on success, pulls named fields with GetResponseSection and maps the card number's
 * prefix to a name with GetBankName.
 */
using Minolin.Core.ParkingManagement.PlugIn;

namespace Minolin.Core.ParkingManagement.PlugIns.PlugIn.Pos.Top;

public static class PCPosHelper
{
    /// <summary>
    /// Template fields for every request; only AM is replaced per call, the other values are sent
    /// as they stand.
    /// </summary>
    static readonly Dictionary<string, string> KeyValues = new Dictionary<string, string>
    {
        { "PR", "540000" },
        { "AM", "" },
        { "CU", "364" },
        { "PD", "1" }
    };

    public static byte[] GetMessage(string amount)
    {
        var messege = "";
        // Works on a copy of the shared static dictionary, so each call keeps its own amount.
        var keyValues = new Dictionary<string, string>(KeyValues);
        keyValues["AM"] = amount;
        foreach (var item in keyValues)
        {
            // Example for amount 1500: PR006540000, AM0041500, CU003364 and PD0011, 34 characters
            // together.
            messege += item.Key + item.Value.Length.ToString().PadLeft(3, '0') + item.Value;
        }

        // Continuing the example, RQ034 plus the body gives 39 characters, then 0039 is put in
        // front for 43; code page 1252 encodes these characters in one byte each, so the prefix
        // also counts bytes.
        messege = "RQ".PadLeft(2, ' ') + messege.Length.ToString().PadLeft(3, '0') + messege;
        return System.Text.CodePagesEncodingProvider.Instance.GetEncoding(1252).GetBytes(messege.Length.ToString().PadLeft(4, '0') + messege);
    }

    public static PosResponse GetResponse(string value)
    {
        // The two digits at index 14 are the result code; only code 0 reads the other fields, so a
        // missing or malformed field throws out of this method, and both plug-ins here turn that
        // into null.
        int resultCode = Int32.Parse(value.Substring(14, 2));
        var response = new PosResponse();
        if (resultCode == 00)
        {
            response.CradNumber = GetResponseSection(value, "PN");
            response.Amount = GetResponseSection(value, "AM");
            response.TraceNumber = Int32.Parse(GetResponseSection(value, "TR"));
            response.ReferenceNumber = Int64.Parse(GetResponseSection(value, "RN"));
            response.SerialNumber = Int32.Parse(GetResponseSection(value, "SR"));
            response.BankName = GetBankName(response.CradNumber);
            response.DateTime = DateTime.Parse(GetResponseSection(value, "TI"));
            response.ResultCode = resultCode;
            response.ResultText = "تراکنش موفق";
        }
        else if (resultCode == 58)
        {
            response.ResultCode = resultCode;
            response.ResultText = "تراکنش غیر مجاز";
        }
        else if (resultCode == 64)
        {
            response.ResultCode = resultCode;
            response.ResultText = "کد پاسخ نامعتبر";
        }
        else
        {
            response.ResultCode = resultCode;
            response.ResultText = "تراکنش ناموفق";
        }

        return response;
    }

    private static string GetResponseSection(this string value, string key)
    {
        // Uses the first occurrence of the key: for text containing AM0041500, the three digits
        // after AM give length 4 and the value 1500.
        return value.Substring(value.IndexOf(key) + 5, Convert.ToInt32(value.Substring(value.IndexOf(key) + 2, 3)));
    }

    private static string GetBankName(string text)
    {
        // Compares the first six characters of the card number with fixed prefixes; no match gives
        // the last fallback name, and a number shorter than six characters throws.
        if (text.Substring(0, 6) == "621986") return "بانک سامان";
        else if (text.Substring(0, 6) == "622106") return "بانک پارسیان";
        else if (text.Substring(0, 6) == "603799") return "بانک ملی";
        else if (text.Substring(0, 6) == "589210") return "بانک سپه";
        else if (text.Substring(0, 6) == "627648") return "بانک توسعه صادرات";
        else if (text.Substring(0, 6) == "628023") return "بانک مسکن";
        else if (text.Substring(0, 6) == "603770") return "بانک کشاورزی";
        else if (text.Substring(0, 6) == "627961") return "بانک صنعت و معدن";
        else if (text.Substring(0, 6) == "627760") return " پست بانک";
        else if (text.Substring(0, 6) == "502908") return "توسعه تعاون";
        else if (text.Substring(0, 6) == "627412") return "اقتصاد نوین";
        else if (text.Substring(0, 6) == "639347") return "بانک پاسارگاد";
        else if (text.Substring(0, 6) == "627488") return "بانک کارآفرین";
        else if (text.Substring(0, 6) == "639346") return "بانک سینا";
        else if (text.Substring(0, 6) == "639607") return "بانک سرمایه";
        else if (text.Substring(0, 6) == "502806") return "بانک شهر";
        else if (text.Substring(0, 6) == "603769") return "بانک صادرات";
        else if (text.Substring(0, 6) == "610433") return "بانک ملت";
        else if (text.Substring(0, 6) == "627353") return "بانک تجارت";
        else if (text.Substring(0, 6) == "589463") return "بانک رفاه";
        else if (text.Substring(0, 6) == "627381") return "بانک انصار";
        else if (text.Substring(0, 6) == "502938") return "بانک دی";
        else if (text.Substring(0, 6) == "505801") return "بانک کوثر";
        else return "نامعلوم";
    }
}
