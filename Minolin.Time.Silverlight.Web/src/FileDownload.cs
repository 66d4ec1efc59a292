/*
 * Builds a downloadable report export from option fields, as either a delimited or fixed-width
 * text file or an Excel workbook. ProcessRequestProtected turns those fields into a list of report
 * conditions and fetches the report and its export template through ReportClass. It then walks
 * each data row, taking columns from last to first. In the text path each cell goes through
 * CustomFormat for time and date layouts and is padded or separated as the template says; the
 * finished text can pass through Encrypt and is written as UTF-16 with a byte order mark. In the
 * Excel path cells get typed values and number formats instead, and the package is saved into the
 * same buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.IO;
using Solmevel.Web;
using OfficeOpenXml;
using Minolin.Time.Report;
using System.Globalization;
using Solmevel.Localization;
using System.Text;


namespace Minolin.Time.Silverlight.Web
{
    public class FileDownload : FileDownloadHandlerBase
    {
        /// <summary>
        /// Shared table of date patterns, indexed by an export template's DateFormatTypeID minus
        /// one. It is filled once in the static constructor, so the order of its entries is part of
        /// the id mapping.
        /// </summary>
        public static readonly List<string> DateFormats = new List<string>();
        public static readonly List<string> TimeFormats = new List<string>();
        /// <summary>
        /// Fixed en-US culture for parsing cell text in the Excel path, so text such as "1,234"
        /// reads the same whatever culture the server thread runs under.
        /// </summary>
        private static readonly CultureInfo EnCulture = new CultureInfo("en-US");
        /// <summary>
        /// Formatter passed to ShamsiDate.ToString in CustomFormat for date format ids 1 to 4.
        /// </summary>
        private ShamsiDateFormatter prvShamsiDateFormatter = new ShamsiDateFormatter();
        [PostBackField]
        string FileName = "";
        [PostBackField]
        Silverlight.Web.FileType FileType = Silverlight.Web.FileType.TXT;
        [PostBackField]
        int ExportTemplateID = 0;
        [PostBackField]
        int? OrganizationID = null;
        [PostBackField]
        int? WorkGroupID = null;
        [PostBackField]
        int? OfficeID = null;
        [PostBackField]
        int? ZoneID = null;
        [PostBackField]
        DateTime? FromDate = null;
        [PostBackField]
        DateTime? ToDate = null;
        [PostBackField]
        string PersonelCode = null;
        [PostBackField]
        int ActorID = 0;
        /// <summary>
        /// ReportID only affects which conditions are built: 5, 6 and 7 get the full condition
        /// list, and 7 also clears TitleID.
        /// </summary>
        [PostBackField]
        byte ReportID = 0;
        [PostBackField]
        bool HasCoefficient = false;
        [PostBackField]
        int? MonthID = null;
        [PostBackField]
        int? YearID = null;
        [PostBackField]
        bool? AdjustOverLack = false;
        /// <summary>
        /// Culture name handed to ReportClass.GetReport; defaults to "fa".
        /// </summary>
        [PostBackField]
        string UICulture = "fa";
        /// <summary>
        /// Together with EncryptionKey, selects how Encrypt transforms the finished text file; None
        /// leaves the text as it is. Only the TXT path reads these two fields.
        /// </summary>
        [PostBackField]
        EncryptionType EncryptionType = EncryptionType.None;
        /// <summary>
        /// Turned into key bytes as ASCII, one byte per character, so its length decides the key
        /// length the cipher receives; for example, 16 characters give a 128-bit key.
        /// </summary>
        [PostBackField]
        string EncryptionKey = "";

        [PostBackField]
        int? TitleID = null;
        /// <summary>
        /// Passed straight to GetReport in both output paths; defaults to 1.
        /// </summary>
        [PostBackField]
        int ReportTypeID = 1;

        /// <summary>
        /// Fills DateFormats once per application domain. Entries 0 to 3 are the patterns used for
        /// Shamsi dates with DateFormatTypeID 1 to 4, and later entries are Gregorian patterns used
        /// for ids above 4. For example, id 2 formats a Shamsi date as "yy/MM/dd" and id 7 formats
        /// a Gregorian date as "yyyy/dd/MM".
        /// </summary>
        static FileDownload()
        {
            //date
            DateFormats.Add("yyyy/MM/dd");
            DateFormats.Add("yy/MM/dd");
            DateFormats.Add("yyyyMMdd");
            DateFormats.Add("yyMMdd");

            // The Gregorian block starts at index 4, reached by DateFormatTypeID 5; ids 5 to 12
            // map onto these entries in order.
            DateFormats.Add("yyyy/MM/dd");
            DateFormats.Add("yy/MM/dd");
            DateFormats.Add("yyyy/dd/MM");
            DateFormats.Add("yy/dd/MM");
            DateFormats.Add("yyyyMMdd");
            DateFormats.Add("yyMMdd");
            DateFormats.Add("yyyyddMM");
            DateFormats.Add("yyddMM");

            //time
            TimeFormats.Add("HH:mm");
            TimeFormats.Add("mm");
        }

        #region Overrides

        /// <summary>
        /// Overrides the base handler's file name property with the FileName field.
        /// </summary>
        public override string DownlodingFileName
        {
            get { return FileName; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the whole export into the caller's buffer. Conditions are built first because
        /// both output paths fetch the report with the same list.
        /// </summary>
        protected override void ProcessRequestProtected(MemoryStream buffer)
        {
            // Report 7 never filters by title: TitleID is reset before it goes into condition 16.
            if (ReportID == 7)
            {
                TitleID = null;
            }
            // Stays empty for report ids other than 5, 6 and 7, so GetReport then receives no
            // conditions.
            List<ReportCondition> GetConditions = new List<ReportCondition>();
            if (ReportID == 5 || ReportID == 6 || ReportID == 7)
            {
                // Each condition pairs a fixed OutputID with one field value, numbered 1 to 11 and
                // then 16; null field values are passed as they are.
                GetConditions.Add(new ReportCondition { OutputID = 1, Type = ConditionType.Date, ConditionValue = OrganizationID });
                GetConditions.Add(new ReportCondition { OutputID = 2, Type = ConditionType.Date, ConditionValue = OfficeID });
                GetConditions.Add(new ReportCondition { OutputID = 3, Type = ConditionType.Date, ConditionValue = WorkGroupID });
                GetConditions.Add(new ReportCondition { OutputID = 4, Type = ConditionType.Date, ConditionValue = ZoneID });
                GetConditions.Add(new ReportCondition { OutputID = 5, Type = ConditionType.Date, ConditionValue = FromDate });
                GetConditions.Add(new ReportCondition { OutputID = 6, Type = ConditionType.Date, ConditionValue = ToDate != null ? ToDate.Value : ToDate });
                // A null, empty or whitespace-only personnel code becomes null; otherwise the
                // trimmed code is sent, so " 0042 " becomes "0042".
                GetConditions.Add(new ReportCondition { OutputID = 7, Type = ConditionType.Date, ConditionValue = PersonelCode == null || PersonelCode.Trim() == String.Empty ? null : PersonelCode.Trim() });
                GetConditions.Add(new ReportCondition { OutputID = 8, Type = ConditionType.Date, ConditionValue = HasCoefficient });
                GetConditions.Add(new ReportCondition { OutputID = 9, Type = ConditionType.Date, ConditionValue = MonthID });
                GetConditions.Add(new ReportCondition { OutputID = 10, Type = ConditionType.Date, ConditionValue = YearID });
                // A null AdjustOverLack is sent as false, so this condition always carries a bool.
                GetConditions.Add(new ReportCondition { OutputID = 11, Type = ConditionType.Date, ConditionValue = AdjustOverLack ?? false });
                GetConditions.Add(new ReportCondition { OutputID = 16, Type = ConditionType.Date, ConditionValue = TitleID });
            }
            if (FileType == Silverlight.Web.FileType.TXT)
            {
                // The report supplies both the DataTable and the ReportTemplateDetails that
                // describe its columns.
                Minolin.Time.Report.Report report = ReportClass.GetReport(ExportTemplateID, GetConditions, true, UICulture, false, ReportTypeID, ActorID);
                StringBuilder builder = new StringBuilder();                
                // With no data table, the download holds only a UTF-8 notice, with no byte order
                // mark and no encryption.
                if (report.Data != null)
                {
                    // The template's ExportTemplateID doubles as a status: -2 and -1 come back in
                    // place of a usable template, and each is written out as a plain UTF-8 message
                    // instead of the export.
                    ExportTemplate exTemp = ReportClass.GetExportTemplate(ExportTemplateID);
                    if (exTemp.ExportTemplateID == -2)
                    {
                        byte[] data = System.Text.Encoding.UTF8.GetBytes("no Export Template is define for this report");
                        buffer.Write(data, 0, data.Length); 
                    }
                    else if (exTemp.ExportTemplateID == -1)
                    {
                        byte[] data = System.Text.Encoding.UTF8.GetBytes("Export Template has error");
                        buffer.Write(data, 0, data.Length); 
                    }
                    else
                    {
                        foreach (DataRow row in report.Data.Rows)
                        {
                            // Columns are emitted from last to first, so the field order in the
                            // file is the reverse of the table's column order.
                            for (int i = report.Data.Columns.Count - 1; i >= 0; i--)
                            {
                                // Every column must have a template detail with the same
                                // ColumnName; First throws InvalidOperationException when one is
                                // missing, and that aborts the whole download.
                                ReportTemplateDetail format = report.ReportTemplateDetails.First(n => n.ColumnName == report.Data.Columns[i].ColumnName);
                                string val = row[report.Data.Columns[i]].ToString();
                                // An OutputID of 0 marks a constant field: the template caption is
                                // written on every row in place of the cell value.
                                if (format.OutputID == 0)
                                {
                                    val = format.Caption;
                                }
                                // Any non-null Formatting sends the text through CustomFormat,
                                // which handles hour and date layouts and returns other values
                                // unchanged.
                                if (format.Formatting != null)
                                {
                                    val = CustomFormat(val,format,exTemp);
                                }
                                // No field separator means a fixed-width record. Each field is
                                // padded to its FieldWidth with the first character of
                                // PaddingChar, so PaddingChar must hold at least one character in
                                // this case.
                                if (String.IsNullOrEmpty(exTemp.FieldSeparator))
                                {
                                    // PaddingType true left-aligns the value with padding on the
                                    // right; false right-aligns it. For example, "42" with width 5
                                    // and "*" gives "42***" or "***42". PadRight and PadLeft never
                                    // shorten text, so a value longer than FieldWidth runs past
                                    // its column. A null PaddingType makes .Value throw.
                                    if (exTemp.PaddingType.Value)
                                    {
                                        // Constant fields (OutputID 0) and fields without a width
                                        // are written unpadded.
                                        if (format.FieldWidth != null && format.OutputID != 0)
                                        {
                                            builder.Append(val.PadRight(format.FieldWidth.Value, exTemp.PaddingChar[0]));
                                        }
                                        else
                                        {
                                            builder.Append(val);
                                        }
                                    }
                                    else
                                    {
                                        if (format.FieldWidth != null && format.OutputID != 0)
                                        {
                                            builder.Append(val.PadLeft(format.FieldWidth.Value, exTemp.PaddingChar[0]));
                                        }
                                        else
                                        {
                                            builder.Append(val);
                                        }
                                    }
                                }
                                else
                                {
                                    // Separated records still honour FieldWidth but always pad on
                                    // the left with '0', ignoring PaddingChar; for example, "42"
                                    // with width 5 becomes "00042".
                                    if (format.FieldWidth != null && format.OutputID != 0)
                                    {
                                        builder.Append(val.PadLeft(format.FieldWidth.Value, '0'));
                                    }
                                    else
                                    {
                                        builder.Append(val);
                                    }
                                    // The separator follows every field, including the last one,
                                    // so each record ends with the separator before the record
                                    // break.
                                    builder.Append(exTemp.FieldSeparator);
                                }
                            }

                            // Each record ends with the template's RecordSeparator, or with
                            // Environment.NewLine when that is null or empty.
                            if (String.IsNullOrEmpty(exTemp.RecordSeparator))
                            {
                                builder.Append(Environment.NewLine);
                            }
                            else
                            {
                                builder.Append(exTemp.RecordSeparator);
                            }
                        }
                        // Encodes as UTF-16 little-endian with a byte order mark. GetBytes does
                        // not include the mark, so the preamble (FF FE) is copied in front of the
                        // text bytes by hand.
                        UnicodeEncoding encoding = new UnicodeEncoding(false, true);
                        byte[] utfPerumble = encoding.GetPreamble();
                        // Encryption runs on the finished text; when a cipher is selected, the
                        // file content is the Base64 string Encrypt returns, still written as
                        // UTF-16.
                        byte[] output = encoding.GetBytes(Encrypt(EncryptionType, EncryptionKey, builder.ToString()));
                        byte[] result = new byte[output.Length + utfPerumble.Length];
                        Array.Copy(utfPerumble, result, utfPerumble.Length);
                        Array.Copy(output, 0, result, utfPerumble.Length, output.Length);
                        buffer.Write(result, 0, result.Length);
                    }
                }
                else
                {
                    byte[] data = System.Text.Encoding.UTF8.GetBytes("no data for this report");
                    buffer.Write(data, 0, data.Length);
                }

            }
            else if (FileType == Silverlight.Web.FileType.XLSX)
            {
                // The package is disposed at the end of the using block, and every branch that
                // produces output calls SaveAs before that.
                using (ExcelPackage pack = new ExcelPackage())
                {
                    // Worksheet cells are addressed from 1. Each data row becomes one sheet row,
                    // and no header row is written.
                    var sheet = pack.Workbook.Worksheets.Add("Sheet1");
                    Minolin.Time.Report.Report report = ReportClass.GetReport(ExportTemplateID, GetConditions, true, UICulture, false, ReportTypeID, ActorID);
                    StringBuilder builder = new StringBuilder();
                    if (report.Data != null)
                    {
                        ExportTemplate exTemp = ReportClass.GetExportTemplate(ExportTemplateID);
                        // Template status ids are reported in cell A1 of an otherwise empty sheet.
                        if (exTemp.ExportTemplateID == -2)
                        {
                            sheet.Cells[1, 1].Value = "no Export Template is define for this report";
                            pack.SaveAs(buffer);
                        }
                        else if (exTemp.ExportTemplateID == -1)
                        {
                            sheet.Cells[1, 1].Value = "Export Template has error";
                            pack.SaveAs(buffer);
                        }
                        else
                        {
                            int orow = 1;
                            int ocell = 1;
                            foreach (DataRow row in report.Data.Rows)
                            {
                                // Uses the same reversed column order and caption rule as the text
                                // export, so both formats list fields in the same order.
                                for (int i = report.Data.Columns.Count - 1; i >= 0; i--)
                                {
                                    ReportTemplateDetail format = report.ReportTemplateDetails.First(n => n.ColumnName == report.Data.Columns[i].ColumnName);
                                    string val = row[report.Data.Columns[i]].ToString();
                                    if (format.OutputID == 0)
                                    {
                                        val = format.Caption;
                                    }
                                    // Formatting null or 0 means an untyped cell; any other value
                                    // chooses between the hour layout and, for every other number,
                                    // a date layout.
                                    if (format.Formatting != null && format.Formatting != 0)
                                    {
                                        int stVal;
                                        if (format.Formatting == (int)ExcelCellFormat.Hour)
                                        {
                                            // Hour cells hold minute counts. The text is parsed as
                                            // an integer and stored as a TimeSpan with format
                                            // "[hhh]:mm", which shows hours past 24; for example,
                                            // 1500 shows as 25:00.
                                            if (int.TryParse(val, NumberStyles.Any, EnCulture, out stVal))
                                            {
                                                sheet.Cells[orow, ocell].Style.Numberformat.Format = "[hhh]:mm";
                                                sheet.Cells[orow, ocell].Value = TimeSpan.FromMinutes(stVal);
                                            }
                                            else
                                            {
                                                // Text that is not an integer is replaced by a fixed
                                                // message in a text-formatted cell, so the column
                                                // still gets a value on this row.
                                                sheet.Cells[orow, ocell].Style.Numberformat.Format = "@";
                                                sheet.Cells[orow, ocell].Value = "Time format is invalid";
                                            }
                                        }
                                        else
                                        {
                                            DateTime d;
                                            // Dates are parsed with the en-US culture, so
                                            // month-first text is read month first whatever the
                                            // server culture is.
                                            if (DateTime.TryParse(val, EnCulture, DateTimeStyles.None, out d))
                                            {
                                                sheet.Cells[orow, ocell].Style.Numberformat.Format = "mm-dd-yy";
                                                sheet.Cells[orow, ocell].Value = d;
                                            }
                                            else
                                            {
                                                sheet.Cells[orow, ocell].Style.Numberformat.Format = "@";
                                                sheet.Cells[orow, ocell].Value = "DateTime format is invalid";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        long longVal;
                                        // Untyped cells become numbers when the text parses as a
                                        // long under en-US with NumberStyles.Any, so "1,234" is
                                        // stored as 1234 with format "0" and "0042" becomes 42.
                                        // Anything else is kept as text with format "@".
                                        if (long.TryParse(val, NumberStyles.Any, EnCulture, out longVal))
                                        {
                                            sheet.Cells[orow, ocell].Style.Numberformat.Format = "0";
                                            sheet.Cells[orow, ocell].Value = longVal;
                                        }
                                        else
                                        {
                                            sheet.Cells[orow, ocell].Style.Numberformat.Format = "@";
                                            sheet.Cells[orow, ocell].Value = val;
                                        }
                                    }
                                    ocell++;
                                }
                                // After each data row, the column counter returns to 1 for the
                                // next sheet row.
                                orow++;
                                ocell = 1;                                
                            }
                            // Saved once, after all rows; nothing reaches the buffer before this
                            // call.
                            pack.SaveAs(buffer);
                        }
                    }
                }
            }
            else
            {

            }
        }

        /// <summary>
        /// Turns one cell's text into the layout the export template asks for, based on
        /// format.Formatting. Hour values are minute counts split into hours and minutes, date
        /// values go through DateFormats and the Shamsi formatter, and any other formatting returns
        /// v.ToString(). Within this class it is called only from the text export, with the cell
        /// text as v.
        /// </summary>
        public string CustomFormat(object v, ReportTemplateDetail format, ExportTemplate ex)
        {
            if (format.Formatting == (int)ExcelCellFormat.Hour)
            {
                try
                {
                    // Convert.ToInt32 parses string input with the current culture; text that is
                    // not an integer throws, and the catch below turns that into "0".
                    int vAsInt = Convert.ToInt32(v);
                    // Zero minutes has its own branch. With width 6 and a separator, HH_MM gives
                    // "000:00" and HHMM gives "00000"; without them the results are "00:00",
                    // "0000" and "0".
                    if (vAsInt == 0)
                    {
                        // The width-driven layouts apply only in separated records. The hour part
                        // gets FieldWidth minus 3 digits, leaving room for a colon and two minute
                        // digits; with width 3 or less the hour part is empty, giving for example
                        // ":00".
                        if (format.FieldWidth != null && !String.IsNullOrEmpty(ex.FieldSeparator))
                        {
                            // A null TimeFormatTypeID is treated as HH_MM.
                            if (ex.TimeFormatTypeID == null || ex.TimeFormatTypeID == (int)Silverlight.Web.TimeFormatType.HH_MM)
                            {
                                return String.Format("{0}:00",format.FieldWidth>3?(vAsInt / 60).ToString("D" + (format.FieldWidth.Value-3)):"");
                            }
                            else if (ex.TimeFormatTypeID == (int)Silverlight.Web.TimeFormatType.HHMM)
                            {
                                return String.Format("{0}00", format.FieldWidth > 3 ? (vAsInt / 60).ToString("D" + (format.FieldWidth.Value-3)) : "");
                            }
                            else
                            {
                                return String.Format("{0}", format.FieldWidth > 3 ? (vAsInt / 60).ToString("D" + (format.FieldWidth.Value-3)) : "");
                            }
                        }
                        else
                        {
                            if (ex.TimeFormatTypeID == null || ex.TimeFormatTypeID == (int)Silverlight.Web.TimeFormatType.HH_MM)
                            {
                                return "00:00";
                            }
                            else if (ex.TimeFormatTypeID == (int)Silverlight.Web.TimeFormatType.HHMM)
                            {
                                return "0000";
                            }
                            else
                            {
                                return "0";
                            }
                        }
                    }
                    else
                    {
                        // Example for 135 minutes with FieldWidth 6 in a separated record: HH_MM
                        // gives "002:15", HHMM gives "00215", and any other time format gives the
                        // total minutes padded to three digits, "135".
                        if (format.FieldWidth != null && !String.IsNullOrEmpty(ex.FieldSeparator))
                        {
                            if (ex.TimeFormatTypeID == null || ex.TimeFormatTypeID == (int)Silverlight.Web.TimeFormatType.HH_MM)
                            {
                                return String.Format("{0}:{1}", format.FieldWidth > 3 ? (vAsInt / 60).ToString("D" + (format.FieldWidth.Value - 3)) : "", (vAsInt % 60).ToString("D2"));
                            }
                            else if (ex.TimeFormatTypeID == (int)Silverlight.Web.TimeFormatType.HHMM)
                            {
                                return String.Format("{0}{1}", format.FieldWidth > 3 ? (vAsInt / 60).ToString("D" + (format.FieldWidth.Value - 3)) : "", (vAsInt % 60).ToString("D2"));
                            }
                            else
                            {
                                return String.Format("{0}", format.FieldWidth > 3 ? vAsInt.ToString("D" + (format.FieldWidth.Value - 3)) : "");
                            }
                        }
                        else
                        {
                            // Without a width or separator, hours take at least two digits: 135
                            // becomes "02:15" or "0215", 6000 becomes "100:00", and the other time
                            // format gives "135".
                            if (ex.TimeFormatTypeID == null || ex.TimeFormatTypeID == (int)Silverlight.Web.TimeFormatType.HH_MM)
                            {
                                return String.Format("{0}:{1}", (vAsInt / 60).ToString("D2"), (vAsInt % 60).ToString("D2"));
                            }
                            else if (ex.TimeFormatTypeID == (int)Silverlight.Web.TimeFormatType.HHMM)
                            {
                                return String.Format("{0}{1}", (vAsInt / 60).ToString("D2"), (vAsInt % 60).ToString("D2"));
                            }
                            else
                            {
                                return String.Format("{0}", vAsInt.ToString("D2"));
                            }
                        }
                    }
                }
                catch
                {
                    
                }
                // Reached only when the conversion or formatting above throws; the value is then
                // written as "0".
                return "0";
            }
            else if (format.Formatting == (int)ExcelCellFormat.Date)
            {
                
                try
                {
                    // Convert.ToDateTime parses the cell text with the current culture. Any
                    // failure in this block, including a DateFormatTypeID outside 1 to 12 indexing
                    // past DateFormats, returns "Error: F2".
                    DateTime dt = Convert.ToDateTime(v);
                    string res = string.Empty;
                    if (ex.DateFormatTypeID != null)
                    {
                        // Ids 1 to 4 convert the Gregorian date to Shamsi and format it with
                        // DateFormats entries 0 to 3; larger ids format the Gregorian date itself.
                        if (ex.DateFormatTypeID > 4)
                        {
                            res = dt.ToString(DateFormats[ex.DateFormatTypeID.Value - 1]);
                        }
                        else
                        {
                            res = ShamsiDate.FromGregorian(dt).ToString(DateFormats[ex.DateFormatTypeID.Value - 1], prvShamsiDateFormatter);
                        }
                    }
                    // The time part is appended after a space even when no date format was chosen,
                    // so the result can then start with a space.
                    if (ex.TimeFormatTypeID != null)
                    {
                        res += " ";
                        if (ex.TimeFormatTypeID == (int)Silverlight.Web.TimeFormatType.HH_MM)
                        {
                            // Hours and minutes are not zero-padded here, so 09:05 comes out as
                            // "9:5".
                            res += string.Format("{0}:{1}", dt.TimeOfDay.Hours, dt.TimeOfDay.Minutes);
                        }
                        else
                        {
                            // Any other time format writes minutes since midnight; for example,
                            // 09:05 gives "545".
                            res += dt.TimeOfDay.TotalMinutes.ToString();
                        }
                    }
                    // With neither format id set, falls back to the default DateTime string of the
                    // current culture.
                    if (String.IsNullOrEmpty(res))
                    {
                        res = dt.ToString();
                    }
                    return res;
                }
                catch
                {
                    return "Error: F2";
                }
                
            }
            // Formatting that is neither hour nor date returns the value unchanged.
            return v.ToString();
        }

        /// <summary>
        /// Returns value unchanged for EncryptionType.None. For a cipher, it writes the text
        /// through a CryptoStream and returns Base64 of the ciphertext followed by the IV. Each
        /// case uses the IV the algorithm generated on creation, so a reader must take the last
        /// block-size bytes as the IV (16 for AES and Rijndael, 8 for DES, RC2 and TripleDES) and
        /// decrypt the rest with the same key.
        /// </summary>
        private string Encrypt(EncryptionType type, string key, string value)
        {
            byte[] encryptedBytes = null;
            string res;
            switch (type)
            {
                case EncryptionType.None:
                    return value;
                case EncryptionType.AES:

                    using (System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create())
                    {
                        aes.KeySize = 128;
                        // The key is the ASCII bytes of EncryptionKey. The Key setter rejects a
                        // length the algorithm does not support; AES accepts 16, 24 or 32 bytes.
                        aes.Key = System.Text.Encoding.ASCII.GetBytes(key);

                        using (System.Security.Cryptography.ICryptoTransform ec = aes.CreateEncryptor(aes.Key, aes.IV))
                        {
                            using (MemoryStream memmoryStream = new MemoryStream())
                            {
                                using (System.Security.Cryptography.CryptoStream cryptStrem = new System.Security.Cryptography.CryptoStream(memmoryStream, ec, System.Security.Cryptography.CryptoStreamMode.Write))
                                {
                                    // StreamWriter writes UTF-8 by default, and disposing it
                                    // flushes and closes the CryptoStream, which writes the final
                                    // padded block. ToArray is read only after that, and
                                    // MemoryStream.ToArray still works once the stream is closed.
                                    using (StreamWriter strWriter = new StreamWriter(cryptStrem))
                                    {
                                        strWriter.Write(value);
                                    }
                                    byte[] tmpBytes = memmoryStream.ToArray();
                                    // The IV is placed after the ciphertext, not before it.
                                    encryptedBytes = new byte[tmpBytes.Length + aes.IV.Length];
                                    Array.Copy(tmpBytes, 0, encryptedBytes, 0, tmpBytes.Length);
                                    Array.Copy(aes.IV, 0, encryptedBytes, tmpBytes.Length, aes.IV.Length);
                                }
                            }
                        }
                    }
                    break;
                case EncryptionType.DES:

                    using (System.Security.Cryptography.DES aes = System.Security.Cryptography.DES.Create())
                    {
                        // DES needs an 8-character key here.
                        aes.KeySize = 64;
                        aes.Key = System.Text.Encoding.ASCII.GetBytes(key);

                        using (System.Security.Cryptography.ICryptoTransform ec = aes.CreateEncryptor(aes.Key, aes.IV))
                        {
                            using (MemoryStream memmoryStream = new MemoryStream())
                            {
                                using (System.Security.Cryptography.CryptoStream cryptStrem = new System.Security.Cryptography.CryptoStream(memmoryStream, ec, System.Security.Cryptography.CryptoStreamMode.Write))
                                {
                                    using (StreamWriter strWriter = new StreamWriter(cryptStrem))
                                    {
                                        strWriter.Write(value);
                                    }
                                    byte[] tmpBytes = memmoryStream.ToArray();
                                    encryptedBytes = new byte[tmpBytes.Length + aes.IV.Length];
                                    Array.Copy(tmpBytes, 0, encryptedBytes, 0, tmpBytes.Length);
                                    Array.Copy(aes.IV, 0, encryptedBytes, tmpBytes.Length, aes.IV.Length);
                                }
                            }
                        }
                    }
                    break;
                case EncryptionType.RC2:
                    using (System.Security.Cryptography.RC2 aes = System.Security.Cryptography.RC2.Create())
                    {
                        aes.KeySize = 128;
                        aes.Key = System.Text.Encoding.ASCII.GetBytes(key);

                        using (System.Security.Cryptography.ICryptoTransform ec = aes.CreateEncryptor(aes.Key, aes.IV))
                        {
                            using (MemoryStream memmoryStream = new MemoryStream())
                            {
                                using (System.Security.Cryptography.CryptoStream cryptStrem = new System.Security.Cryptography.CryptoStream(memmoryStream, ec, System.Security.Cryptography.CryptoStreamMode.Write))
                                {
                                    using (StreamWriter strWriter = new StreamWriter(cryptStrem))
                                    {
                                        strWriter.Write(value);
                                    }
                                    byte[] tmpBytes = memmoryStream.ToArray();
                                    encryptedBytes = new byte[tmpBytes.Length + aes.IV.Length];
                                    Array.Copy(tmpBytes, 0, encryptedBytes, 0, tmpBytes.Length);
                                    Array.Copy(aes.IV, 0, encryptedBytes, tmpBytes.Length, aes.IV.Length);
                                }
                            }
                        }
                    }
                    break;
                case EncryptionType.TripleDES:

                    using (System.Security.Cryptography.TripleDES aes = System.Security.Cryptography.TripleDES.Create())
                    {
                        aes.KeySize = 128;
                        // TripleDES repeats the same steps and accepts 16 or 24 key bytes.
                        aes.Key = System.Text.Encoding.ASCII.GetBytes(key);

                        using (System.Security.Cryptography.ICryptoTransform ec = aes.CreateEncryptor(aes.Key, aes.IV))
                        {
                            using (MemoryStream memmoryStream = new MemoryStream())
                            {
                                using (System.Security.Cryptography.CryptoStream cryptStrem = new System.Security.Cryptography.CryptoStream(memmoryStream, ec, System.Security.Cryptography.CryptoStreamMode.Write))
                                {
                                    using (StreamWriter strWriter = new StreamWriter(cryptStrem))
                                    {
                                        strWriter.Write(value);                                        
                                    }
                                    byte[] tmpBytes = memmoryStream.ToArray();
                                    encryptedBytes = new byte[tmpBytes.Length + aes.IV.Length];
                                    Array.Copy(tmpBytes, 0, encryptedBytes, 0, tmpBytes.Length);
                                    Array.Copy(aes.IV, 0, encryptedBytes, tmpBytes.Length, aes.IV.Length);
                                }
                            }
                        }
                    }
                    break;
                case EncryptionType.Rijndael:

                    using (System.Security.Cryptography.Rijndael aes = System.Security.Cryptography.Rijndael.Create())
                    {
                        // Rijndael gets no KeySize call; the key length alone decides it, and 16,
                        // 24 or 32 bytes are accepted.
                        aes.Key = System.Text.Encoding.ASCII.GetBytes(key);

                        using (System.Security.Cryptography.ICryptoTransform ec = aes.CreateEncryptor(aes.Key, aes.IV))
                        {
                            using (MemoryStream memmoryStream = new MemoryStream())
                            {
                                using (System.Security.Cryptography.CryptoStream cryptStrem = new System.Security.Cryptography.CryptoStream(memmoryStream, ec, System.Security.Cryptography.CryptoStreamMode.Write))
                                {
                                    using (StreamWriter strWriter = new StreamWriter(cryptStrem))
                                    {
                                        strWriter.Write(value);
                                    }
                                    byte[] tmpBytes = memmoryStream.ToArray();
                                    encryptedBytes = new byte[tmpBytes.Length + aes.IV.Length];
                                    Array.Copy(tmpBytes, 0, encryptedBytes, 0, tmpBytes.Length);
                                    Array.Copy(aes.IV, 0, encryptedBytes, tmpBytes.Length, aes.IV.Length);
                                }
                            }
                        }
                    }
                    break;
            }
            // Base64 keeps the binary ciphertext representable as text in the UTF-16 file.
            res = Convert.ToBase64String(encryptedBytes);
            return res;
        }

        #endregion

    }
}
