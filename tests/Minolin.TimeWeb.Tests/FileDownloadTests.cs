using Minolin.Time.Report;
using Minolin.Time.Silverlight.Web;
using Xunit;

namespace Minolin.TimeWeb.Tests
{
    public class FileDownloadTests
    {
        /// <summary>
        /// The TXT export writes a minutes column in the export template's time format: HH:MM or HHMM when the
        /// record has no field separator, hours padded to the field width (less ":MM") when it has one, "0" for a
        /// value that is not a number.
        /// </summary>
        [Theory]
        [InlineData(null, null, null, "135", "02:15")]
        [InlineData((byte)2, null, null, "135", "0215")]
        [InlineData((byte)1, (byte)6, ";", "135", "002:15")]
        [InlineData(null, null, null, "x", "0")]
        public void ExportWritesMinutesInTheTemplatesTimeFormat(byte? timeFormat, byte? fieldWidth, string separator, string minutes, string expected)
        {
            var column = new ReportTemplateDetail { Formatting = (byte)ExcelCellFormat.Hour, FieldWidth = fieldWidth };
            var template = new ExportTemplate { TimeFormatTypeID = timeFormat, FieldSeparator = separator };

            Assert.Equal(expected, new FileDownload().CustomFormat(minutes, column, template));
        }
    }
}
