namespace Minolin.Time.Silverlight.Web
{
    /// <summary>The export file kinds FileDownload.ashx writes (the client posts TXT or XLSX).</summary>
    public enum FileType
    {
        TXT,
        XLSX
    }

    /// <summary>How FileDownload encrypts a TXT export (the client sends the setting's number).</summary>
    public enum EncryptionType
    {
        None,
        AES,
        DES,
        RC2,
        TripleDES,
        Rijndael
    }
}

namespace Minolin.Time.Silverlight.Web
{
    /// <summary>ExportTemplate.TimeFormatTypeID: how a TXT export writes a time (null reads as HH_MM).</summary>
    public enum TimeFormatType : byte
    {
        HH_MM = 1,
        HHMM = 2
    }

    /// <summary>An export column's Formatting in an Excel export (0: as it is).</summary>
    public enum ExcelCellFormat
    {
        None = 0,
        Hour = 1,
        Date = 2
    }
}

namespace Minolin.Time.Silverlight.Web
{
    /// <summary>
    /// The request kinds a customer system files through CustomerService; each value is the
    /// RequestSubTypeID stored with the request (Other* take the caller's CustomRequestTypeID).
    /// 10, 30, 300 and 320 are the sub types the request rules (087) name, -10001/-10002 the
    /// reserved traffic ones, -10004 the reserved incentive overtime; the rest follow their series.
    /// </summary>
    public enum CustomerRequestType
    {
        DailyVacation = 10,
        SickLeave = 20,
        HourlyVacation = 30,
        DailyNosalaryVacation = 40,
        HourlyNosalaryVacation = 50,
        IncentiveVacation = 70,
        OtherVacation = 90,
        HourlyMission = 300,
        DailyMission = 320,
        OtherMission = 390,
        OverTime = 500,
        RemoveTraffic = -10001,
        AddTraffic = -10002,
        IncentiveOvertime = -10004,
        PunitiveLowtimework = -10005
    }
}
