/*
 * Reads a traffic export file in chunks of 1,048,576 characters, splits each chunk into records
 * and turns each record into an ExtraTrafficDateView that holds a Traffic in its Original
 * property. Control runs Convert → GetRecords → GetField → ConvertDateTime. Each step reads its
 * layout from settings of the ImportTrafficFormat base: the record and field separators, the
 * Fields list, the date and time formats, the type lookup tables and IsGregorian. Convert carries
 * the text after a chunk's last record separator into the next chunk, so a record cut by a chunk
 * boundary is parsed whole. Records lacking a personnel code, date or time are dropped, not
 * reported.
 */
using Minolin.DeviceConsole.ClientSocket;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Solmevel.Localization;
using System.IO;
using Solmevel.Presentation;
using Microsoft.Win32;
using Minolin.Presentation;
using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    public class ConvertTraffic : ImportTrafficFormat
    {
        /// <summary>
        /// PartSize is both the number of characters read per pass and the divisor of the file
        /// length in bytes when the part count is worked out.
        /// </summary>
        private const int PartSize = 1024 * 1024 * 1; // 1MB
        private string prvFileAddress;
        public ConvertTraffic(string fileAddress)
        {
            prvFileAddress = fileAddress;
        }

        /// <summary>
        /// Each call reopens the file and parses it from the start, and records come back in file
        /// order.
        /// </summary>
        public List<ExtraTrafficDateView> Convert()
        {
            // FileShare.Read lets other readers open the file at the same time; the open fails
            // with an IOException if another process already holds the file open for writing.
            using (FileStream fileStream =
                new FileStream(prvFileAddress, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (StreamReader input = new StreamReader(fileStream))
            {
                List<ExtraTrafficDateView> prvdata = new List<ExtraTrafficDateView>();
                // Ceiling division of the byte length: a 2,621,440-byte file gives 2 full parts
                // plus 1 for the remainder, so 3 passes. An empty file gives 0 passes and an empty
                // list.
                int prvnumberOfParts = (int)(fileStream.Length / PartSize + (fileStream.Length % PartSize > 0 ? 1 : 0));

                string lastStr = string.Empty;
                for (int i = 0; i < prvnumberOfParts; i++)
                {
                    // A new array starts all '\0', so the unfilled end of a short read is cut off
                    // at the first '\0' below; the count that Read returns is not used.
                    char[] buffer = new char[PartSize];
                    input.Read(buffer, 0, PartSize);
                    string restOfBuffer = new string(buffer);
                    var index = restOfBuffer.IndexOf('\0');
                    if (index >= 0)
                    {
                        restOfBuffer = restOfBuffer.Substring(0, index);
                    }
                    // The unparsed tail of the previous part goes in front, so a record cut by the
                    // boundary is parsed as one piece.
                    if (!string.IsNullOrEmpty(lastStr))
                    {
                        restOfBuffer = lastStr + restOfBuffer;
                    }

                    int lastIndex = 0;
                    // keepTail is false only on the last pass, so the final record is parsed even
                    // when no separator follows it.
                    List<ExtraTrafficDateView> records = GetRecords(restOfBuffer, i < prvnumberOfParts - 1, out lastIndex);
                    prvdata.AddRange(records);
                    // lastIndex is 0 when no separator was found, so then the whole text is
                    // carried forward. After the last pass lastStr is not used, since that tail
                    // was already parsed.
                    lastStr = restOfBuffer.Substring(lastIndex);
                }

                return prvdata;
            }
        }

        /// <summary>
        /// Splits the buffer into records on the configured separator and returns only records that
        /// parsed with personnel code, date and time. lastIndex is set one past the last separator
        /// found, or 0 if none was found. With keepTail, the text after the last separator is left
        /// unparsed for the next chunk.
        /// </summary>
        public List<ExtraTrafficDateView> GetRecords(string Buffer, bool keepTail, out int lastIndex)
        {
            int index = lastIndex = 0;
            string RecordSeparator = "";
            #region RecordSeparator
            // IDs 1 to 7 pick a fixed character; any other ID uses the item's Name as the
            // separator text.
            switch (RecordSeparatorTypeItem.ID)
            {
                case 1:
                    RecordSeparator = ",";
                    break;
                case 2:
                    RecordSeparator = ";";
                    break;
                case 3:
                    RecordSeparator = "\t";
                    break;
                case 4:
                    RecordSeparator = "*";
                    break;
                case 5:
                    RecordSeparator = "-";
                    break;
                case 6:
                    RecordSeparator = "_";
                    break;
                case 7:
                    RecordSeparator = "\n";
                    break;
                default:
                    RecordSeparator = RecordSeparatorTypeItem.Name;
                    break;
            }
            #endregion
            List<ExtraTrafficDateView> list = new List<ExtraTrafficDateView>();
            // Empty input gives an empty list and leaves lastIndex at 0.
            if (Buffer.Length == 0)
                return list;
            do
            {
                // The search starts at index + 1, so a separator sitting at index does not end a
                // record. A leading separator stays in the first record, and for "a\n\nb" the
                // second record read is "\nb".
                int newIndex = Buffer.IndexOf(RecordSeparator, index + 1);
                string Record = String.Empty;
                if (newIndex >= 0)
                {
                    // The length newIndex - index stops right before the separator. For the first
                    // record with a separator at 10 this gives Substring(0, 10). The '\r' of a
                    // Windows line end is dropped too.
                    Record = Buffer.Substring(index, newIndex - index).TrimEnd('\r');
                }
                else
                {
                    // No separator follows this last piece. With keepTail it is not parsed below,
                    // and it goes back to Convert through lastIndex.
                    Record = Buffer.Substring(index);
                }

                ExtraTrafficDateView temp = newIndex < 0 && keepTail ? null : GetField(Record);
                // GetField returns null for malformed records. A record is also skipped when any
                // of the three required values stays null, as with a layout that has no time
                // field.
                if (temp != null && temp.PersonnelCode != null && temp.Date != null && temp.Time != null)
                    list.Add(temp);

                // With no separator found, newIndex is -1, so index becomes 0 and the loop ends. A
                // separator as the last character makes index equal Buffer.Length and also ends
                // it. For "a\nb" with "\n": the first pass finds 1, so index and lastIndex become
                // 2; the second pass finds none and stops.
                index = newIndex + 1;
                if (newIndex >= 0)
                    lastIndex = index;
            } while (index > 0 && index < Buffer.Length);

            return list;
        }
        /// <summary>
        /// Cuts one record into fields and maps them by position onto a view. Returns null when a
        /// fixed-layout field has neither a marker pair nor a width, when its marker is not found,
        /// or when the personnel code is not numeric.
        /// </summary>
        public ExtraTrafficDateView GetField(string Record)
        {
            string FieldSeparator = "";
            #region FieldSeparator
            // ID 7 gives an empty separator, as does a default item whose Name is empty; either
            // one selects the fixed-layout branch.
            switch (FieldSeparatorTypeItem.ID)
            {
                case 1:
                    FieldSeparator = ",";
                    break;
                case 2:
                    FieldSeparator = ";";
                    break;
                case 3:
                    FieldSeparator = "\t";
                    break;
                case 4:
                    FieldSeparator = "*";
                    break;
                case 5:
                    FieldSeparator = "-";
                    break;
                case 6:
                    FieldSeparator = "_";
                    break;
                case 7:
                    FieldSeparator = "";
                    break;
                default:
                    FieldSeparator = FieldSeparatorTypeItem.Name;
                    break;
            }
            #endregion
            List<string> fields = new List<string>();
            if (String.IsNullOrEmpty(FieldSeparator))
            {
                // rightIndex is a cursor: each field is looked for at or after the end of the
                // previous one, so the markers must appear in the order of Fields.
                int leftIndex = 0, rightIndex = 0;
                foreach (var Field in Fields)
                {
                    // With both markers, the field is the text between them. With "[" and "]" on
                    // "[123][0830]", the first field is "123" (positions 1 to 3) and the cursor
                    // moves to 5; the next field found is "0830".
                    if (!String.IsNullOrEmpty(Field.LeftText) && !String.IsNullOrEmpty(Field.RightText))
                    {
                        // If either marker text is absent, the record does not match the layout.
                        leftIndex = Record.IndexOf(Field.LeftText, rightIndex);
                        if (leftIndex < 0)
                            return null;
                        leftIndex += Field.LeftText.Length;
                        rightIndex = Record.IndexOf(Field.RightText, leftIndex);
                        if (rightIndex < 0)
                            return null;
                        fields.Add(Record.Substring(leftIndex, rightIndex - leftIndex));
                        rightIndex += Field.RightText.Length;
                    }
                    else if (!String.IsNullOrEmpty(Field.LeftText) && Field.CharCount != 0)
                    {
                        leftIndex = Record.IndexOf(Field.LeftText, rightIndex);
                        if (leftIndex < 0)
                            return null;
                        leftIndex += Field.LeftText.Length;
                        fields.Add(Record.Substring(leftIndex, Field.CharCount));
                        rightIndex = Field.CharCount + leftIndex;
                    }
                    else if (!String.IsNullOrEmpty(Field.RightText) && Field.CharCount != 0)
                    {
                        rightIndex = Record.IndexOf(Field.RightText, rightIndex);
                        if (rightIndex < 0)
                            return null;
                        fields.Add(Record.Substring(rightIndex - Field.CharCount, Field.CharCount));
                        rightIndex += Field.RightText.Length;
                    }
                    else if (Field.CharCount != 0)
                    {
                        fields.Add(Record.Substring(rightIndex, Field.CharCount));
                        rightIndex += Field.CharCount;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                // Empty entries are kept, so an empty column still lines up with its Field.
                var rColumns = Record.Split(new string[] { FieldSeparator }, StringSplitOptions.None);
                // Columns beyond Fields.Count are ignored. A record with fewer columns yields
                // fewer fields, and the leftover Fields are not mapped.
                for (int i = 0; i < Fields.Count && i < rColumns.Length; i++)
                {
                    // Unlike the fixed layout, a missing marker here leaves the column as it is
                    // instead of rejecting the record. "ID:123" with LeftText "ID:" becomes "123".
                    if (!String.IsNullOrEmpty(Fields[i].LeftText))
                    {
                        var lIndex = rColumns[i].IndexOf(Fields[i].LeftText);
                        if (lIndex >= 0)
                            rColumns[i] = rColumns[i].Substring(lIndex + Fields[i].LeftText.Length, rColumns[i].Length - (lIndex + Fields[i].LeftText.Length));
                    }
                    // The column is cut at the first RightText, so "0830h" with "h" gives "0830".
                    if (!String.IsNullOrEmpty(Fields[i].RightText))
                    {
                        var rIndex = rColumns[i].IndexOf(Fields[i].RightText);
                        if (rIndex >= 0)
                            rColumns[i] = rColumns[i].Substring(0, rIndex);
                    }
                    fields.Add(rColumns[i]);
                }
            }
            ExtraTrafficDateView rows = new ExtraTrafficDateView();
            rows.Original = new Traffic();
            // Fields are mapped in list order. When date and time come in separate columns,
            // whichever is read second combines both into Original.TrafficDate.
            for (int i = 0; i < Fields.Count && i < fields.Count; i++)
            {
                switch (Fields[i].Field.ID)
                {
                    case 1:
                        // A non-numeric code, such as in a header line, makes the record invalid.
                        long personnelCode;
                        if (!long.TryParse(fields[i], out personnelCode))
                            return null;
                        rows.PersonnelCode = personnelCode;
                        rows.Original.EmployeeCode = rows.PersonnelCode;
                        break;
                    case 2: //Date and time together
                        // The two format names are joined with nothing between them, so the field
                        // text must follow both formats back to back.
                        rows.Date = ConvertDateTime(fields[i], DateFormatItem.Name + TimeFormatItem.Name);
                        rows.Time = rows.Date?.TimeOfDay;
                        if (rows.Date != null)
                        {
                            rows.Original.TrafficDate = rows.Date.Value;
                        }
                        break;
                    // A date alone never sets Time, so GetRecords keeps such a record only if a
                    // field with ID 2 or 4 also sets Time.
                    case 3: //Date alone
                        rows.Date = ConvertDateTime(fields[i], DateFormatItem.Name);
                        if (rows.Date != null)
                        {
                            rows.Original.TrafficDate = rows.Date.Value;
                            if (rows.Time != null)
                            {
                                rows.Original.TrafficDate = rows.Original.TrafficDate.AddSeconds(rows.Time.Value.TotalSeconds);
                            }
                        }
                        break;
                    case 4: //Time alone
                        rows.Time = ConvertDateTime(fields[i], TimeFormatItem.Name)?.TimeOfDay;
                        if (rows.Time != null)
                        {
                            if (rows.Date != null)
                            {
                                rows.Original.TrafficDate = rows.Date.Value.AddSeconds(rows.Time.Value.TotalSeconds);
                            }
                            else
                            {
                                // With no date read yet, the time is placed on 1 January of year
                                // 1; a date column read later replaces it.
                                rows.Original.TrafficDate = new DateTime(1, 1, 1);
                                rows.Original.TrafficDate = rows.Original.TrafficDate.AddSeconds(rows.Time.Value.TotalSeconds);
                            }
                        }
                        break;
                    case 5: //To Traffic
                        // Matching is by exact text. With no match, TrafficType on the view is not
                        // assigned and Original stores TrafficType.CheckIn.
                        var traffictype = ImportTrafficTypes.FirstOrDefault(n => n.TrafficTypeFrom == fields[i]);
                        if (traffictype != null)
                        {
                            rows.TrafficType = traffictype.TrafficTypeName;
                            rows.Original.TrafficType = traffictype.ID;
                        }
                        else
                        {
                            rows.Original.TrafficType = TrafficType.CheckIn;
                        }
                        break;
                    case 6://Identification Type
                        // The same rule applies here, with IdentificationType.Card as the
                        // fallback.
                        var identificationType = ImportIdentificationTypes.FirstOrDefault(n => n.IdentificationTypeFrom == fields[i]);
                        if (identificationType != null)
                        {
                            rows.IdentificationType = identificationType.IdentificationTypeName;
                            rows.Original.IdentificationType = identificationType.ID;
                        }
                        else
                        {
                            rows.Original.IdentificationType = IdentificationType.Card;
                        }
                        break;
                }
            }
            return rows;
        }
        /// <summary>
        /// Reads a date character by character against a format mask. Y/y, M, D/d, H/h, m and s
        /// each collect a digit. Any other format char must match the input char exactly, or the
        /// result is null; so is a field that is not a number, such as header text.
        /// </summary>
        public DateTime? ConvertDateTime(string date, string format)
        {
            string year = string.Empty;
            string month = string.Empty;
            string day = string.Empty;
            string hour = string.Empty;
            string minute = string.Empty;
            string second = string.Empty;
            // currentDateFormat gathers every letter class read so far; before holds the classes
            // read before the current run. A class seen again after another class, as in the
            // second "yy" of "yyMMyy", gives null. Literals between the same letters, as in "y/y",
            // keep them in one run.
            DateFormatState currentDateFormat = DateFormatState.None;
            DateFormatState before = DateFormatState.None;
            // The loop stops at the shorter string. Extra input is ignored, and components the
            // input is too short for stay empty: "yyyy/MM/dd" on "1402/05" leaves the day empty.
            for (int i = 0; i < format.Length && i < date.Length; i++)
            {
                switch (format[i])
                {
                    case 'Y':
                    case 'y':
                        if (before.HasFlag(DateFormatState.Year))
                        {
                            return null;
                        }
                        before = currentDateFormat & ~DateFormatState.Year;
                        currentDateFormat |= DateFormatState.Year;
                        year += date[i].ToString();
                        break;
                    case 'M':
                        if (before.HasFlag(DateFormatState.Month))
                        {
                            return null;
                        }
                        before = currentDateFormat & ~DateFormatState.Month;
                        currentDateFormat |= DateFormatState.Month;
                        month += date[i].ToString();
                        break;
                    case 'D':
                    case 'd':
                        if (before.HasFlag(DateFormatState.Day))
                        {
                            return null;
                        }
                        before = currentDateFormat & ~DateFormatState.Day;
                        currentDateFormat |= DateFormatState.Day;
                        day += date[i].ToString();
                        break;
                    case 'H':
                    case 'h':
                        if (before.HasFlag(DateFormatState.Hour))
                        {
                            return null;
                        }
                        before = currentDateFormat & ~DateFormatState.Hour;
                        currentDateFormat |= DateFormatState.Hour;
                        hour += date[i].ToString();
                        break;
                    case 'm':
                        if (before.HasFlag(DateFormatState.Minute))
                        {
                            return null;
                        }
                        before = currentDateFormat & ~DateFormatState.Minute;
                        currentDateFormat |= DateFormatState.Minute;
                        minute += date[i].ToString();
                        break;
                    case 's':
                        if (before.HasFlag(DateFormatState.Second))
                        {
                            return null;
                        }
                        before = currentDateFormat & ~DateFormatState.Second;
                        currentDateFormat |= DateFormatState.Second;
                        second += date[i].ToString();
                        break;
                    // A literal must match exactly: format "/" against input "-" gives null.
                    default:
                        if (format[i] != date[i])
                        {
                            return null;
                        }
                        break;
                }
            }
            int nYear = 0, nMonth = 0, nDay = 0, nHour = 0, nMinute = 0, nSecond = 0;
            // An empty component stays 0. A component with non-digit text, such as "ab", fails
            // TryParse and gives null.
            if (!string.IsNullOrEmpty(year))
            {
                if (!int.TryParse(year, out nYear))
                    return null;
                // Years shorter than four digits get a fixed base: "02" becomes 2002 when
                // IsGregorian, and "03" becomes 1403 otherwise.
                if (year.Length < 4)
                {
                    if (IsGregorian)
                    {
                        nYear += 2000;
                    }
                    else
                    {
                        nYear += 1400;
                    }
                }
            }
            if (!string.IsNullOrEmpty(month))
            {
                if (!int.TryParse(month, out nMonth))
                    return null;
            }
            if (!string.IsNullOrEmpty(day))
            {
                if (!int.TryParse(day, out nDay))
                    return null;
            }
            if (!string.IsNullOrEmpty(hour))
            {
                if (!int.TryParse(hour, out nHour))
                    return null;
            }
            if (!string.IsNullOrEmpty(minute))
            {
                if (!int.TryParse(minute, out nMinute))
                    return null;
            }
            if (!string.IsNullOrEmpty(second))
            {
                if (!int.TryParse(second, out nSecond))
                    return null;
            }
            if (IsGregorian)
            {
                // A year, month or day of 0 becomes 1, while hour, minute and second stay 0. An
                // out-of-range value such as month 13 makes the DateTime constructor throw
                // ArgumentOutOfRangeException.
                return new DateTime(nYear == 0 ? 1 : nYear, nMonth == 0 ? 1 : nMonth, nDay == 0 ? 1 : nDay, nHour, nMinute, nSecond);
            }
            else
            {
                // ShamsiDate takes day, month and year in that order and no time, so the time
                // parts are added to the converted DateTime afterwards.
                DateTime date2 = new ShamsiDate((byte)(nDay == 0 ? 1 : nDay), (byte)(nMonth == 0 ? 1 : nMonth), (ushort)(nYear == 0 ? 1 : nYear)).ToDateTime();
                date2 = date2.AddHours(nHour);
                date2 = date2.AddMinutes(nMinute);
                date2 = date2.AddSeconds(nSecond);
                return date2;
            }
        }
    }
}
