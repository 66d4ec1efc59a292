/*
 * Tests for ConvertTraffic, which turns a separated or fixed-width text export into
 * ExtraTrafficDateView rows. Converter builds a converter from separator ids, field items and one
 * traffic code mapping. Import runs it end to end over a temporary file. The remaining tests call
 * GetField on a single record or ConvertDateTime on a single value, and pass a null file because
 * they never read one.
 */
using System;
using System.IO;
using System.Linq;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.UI;
using Minolin.Presentation.Markup;
using Solmevel.Presentation;
using Xunit;

namespace Minolin.DeviceConsole.UI.Tests
{
    public class TrafficImportTests
    {
        /// <summary>
        /// The id picks which value the column feeds and the name is only a label. A CharCount of 0
        /// is used for separated columns, while fixed-width columns give their width here.
        /// </summary>
        private static ImportFieldItem Field(int id, int charCount = 0)
        {
            return new ImportFieldItem { Field = new NameIDPair(id, "f" + id), CharCount = charCount };
        }

        /// <summary>
        /// The date and time formats, the Gregorian flag and the single code mapping (O to Exit)
        /// are the same for every test, which varies only the separators and fields. The order of
        /// the field items is the column order: the empty-column test lists code, type, date, time
        /// and reads its record that way.
        /// </summary>
        private static ConvertTraffic Converter(string file, int recordSeparator, int fieldSeparator, params ImportFieldItem[] fields)
        {
            var fieldList = new ObservableCollection<ImportFieldItem>();
            foreach (var field in fields)
                fieldList.Add(field);
            var trafficTypes = new ObservableCollection<ImportTrafficType>();
            trafficTypes.Add(new ImportTrafficType { ID = TrafficType.Exit, TrafficTypeFrom = "O", TrafficTypeName = "Exit" });
            return new ConvertTraffic(file)
            {
                RecordSeparatorTypeItem = new NameIDPair(recordSeparator, "r"),
                FieldSeparatorTypeItem = new NameIDPair(fieldSeparator, "f"),
                DateFormatItem = new NameIDPair(1, "yyyy/MM/dd"),
                TimeFormatItem = new NameIDPair(1, "HH:mm"),
                IsGregorian = true,
                Fields = fieldList,
                ImportTrafficTypes = trafficTypes,
                ImportIdentificationTypes = new ObservableCollection<ImportIdentificationType>()
            };
        }

        /// <summary>
        /// Writes text to a temporary file and converts it with comma-separated fields (code, date,
        /// time, type) and new-line records.
        /// </summary>
        private static System.Collections.Generic.List<ExtraTrafficDateView> Import(string text)
        {
            // GetTempFileName already creates the file, so the finally block removes it whether
            // Convert succeeds or throws.
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, text);
                return Converter(file, 7, 1, Field(1), Field(3), Field(4), Field(5)).Convert();
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ImportFileIsConvertedIntoTraffics()
        {
            // Comma between fields, new line between records.
            var traffics = Import("1001,2024/03/05,08:30,O\n1002,2024/03/06,17:05,I\n");

            Assert.Equal(2, traffics.Count);
            Assert.Equal(1001, traffics[0].Original.EmployeeCode);
            Assert.Equal(new DateTime(2024, 3, 5, 8, 30, 0), traffics[0].Original.TrafficDate);
            Assert.Equal(TrafficType.Exit, traffics[0].Original.TrafficType);
            Assert.Equal(new DateTime(2024, 3, 6, 17, 5, 0), traffics[1].Original.TrafficDate);
            // A code the format does not map is taken as a check-in.
            Assert.Equal(TrafficType.CheckIn, traffics[1].Original.TrafficType);
        }

        [Fact]
        public void HeaderLineIsSkippedAndWindowsLineEndsAreRead()
        {
            // Single proves that the header row yields no traffic. The O code still maps to Exit,
            // so the \r before each \n must not be left on the last column.
            var traffics = Import("Code,Date,Time,Type\r\n1001,2024/03/05,08:30,O\r\n");

            Assert.Equal(1001, traffics.Single().Original.EmployeeCode);
            Assert.Equal(TrafficType.Exit, traffics[0].Original.TrafficType);
        }

        [Fact]
        public void RecordAcrossTheOneMegabyteChunkIsReadOnce()
        {
            // 26 characters a record, so the first 1MB chunk ends inside record 40330,
            // after "08:3".
            var traffics = Import(string.Concat(Enumerable.Repeat("100001,2024/03/05,08:30,O\n", 41000)));

            Assert.Equal(41000, traffics.Count);
            Assert.All(traffics, t => Assert.Equal(new DateTime(2024, 3, 5, 8, 30, 0), t.Original.TrafficDate));
        }

        [Fact]
        public void EmptyColumnKeepsTheLaterColumnsOnTheirFields()
        {
            // Code, type, date, time; the type column is left empty.
            var converter = Converter(null, 7, 1, Field(1), Field(5), Field(3), Field(4));
            // The empty entry between the two commas has to count as a column; otherwise the date
            // would land on the type field and the time on the date field.
            var row = converter.GetField("1001,,2024/03/05,08:30");

            Assert.Equal(new DateTime(2024, 3, 5, 8, 30, 0), row.Original.TrafficDate);
        }

        [Fact]
        public void FixedWidthRecordsAreCutByCharacterCount()
        {
            // With 7 as the field separator as well, the record is expected to be cut by
            // CharCount. The first 4 characters give code 1001, and the next 15,
            // "2024/03/0508:30", feed field 2, which yields both the date and the time.
            var converter = Converter(null, 7, 7, Field(1, 4), Field(2, 15));
            var row = converter.GetField("10012024/03/0508:30");

            Assert.Equal(1001, row.PersonnelCode);
            Assert.Equal(new DateTime(2024, 3, 5, 8, 30, 0), row.Original.TrafficDate);
        }

        [Fact]
        public void DateThatDoesNotMatchTheFormatIsNotRead()
        {
            // No fields are needed because only ConvertDateTime is called, and the format is
            // passed to each call rather than taken from DateFormatItem.
            var converter = Converter(null, 7, 1);

            // A dash where the format has a slash makes the whole value unreadable, so null comes
            // back instead of a partly read date.
            Assert.Null(converter.ConvertDateTime("2024-03-05", "yyyy/MM/dd"));
            // A field letter split by another field is refused too.
            Assert.Null(converter.ConvertDateTime("20240305", "yyMMyydd"));
        }

        [Fact]
        public void ShortYearIsWidenedForTheShamsiCalendar()
        {
            var converter = Converter(null, 7, 1);
            // The flag is switched after construction, so ConvertDateTime has to read IsGregorian
            // when it is called.
            converter.IsGregorian = false;

            // The two-digit year 03 is widened to 1403, and with day and month 01 it must equal
            // the DateTime that ShamsiDate gives for the same date.
            var date = converter.ConvertDateTime("03/01/01", "yy/MM/dd");

            Assert.Equal(new Solmevel.Localization.ShamsiDate(1, 1, 1403).ToDateTime(), date);
        }
    }
}
