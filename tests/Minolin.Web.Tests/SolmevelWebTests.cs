/*
 * Checks the MIME type and header constants, then fills a small FileDownloadHandlerBase subclass
 * from a NameValueCollection and checks how each field marked with PostBackField is set. Strings,
 * enums, nullable integers and dates and a bool are read from request values, and a field with no
 * value keeps its initial one. A last test builds a Captcha with digits turned off and checks its
 * text and image width.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using Solmevel.Web;
using Xunit;

namespace Minolin.Web.Tests
{
    public class SolmevelWebTests
    {
        [Fact]
        public void MimeTypesAndHeadersAreReadFromTheTables()
        {
            Assert.Equal("application/pdf", MimeTypes.ApplicationPdf);
            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", MimeTypes.ApplicationVndOpenxmlformatsOfficedocumentSpreadsheetmlSheet);
            Assert.Equal("text/csv", MimeTypes.TextCsv);
            Assert.Equal("Content-Disposition", ResponseHeaders.ContentDisposition);
        }

        /// <summary>
        /// The members are upper case while the request sends csv, so the enum is expected to be
        /// matched without regard to case.
        /// </summary>
        private enum Kind { TXT, CSV }

        /// <summary>
        /// A minimal handler: only its marked fields and the file name matter here, and the
        /// processing step does nothing.
        /// </summary>
        private class Download : FileDownloadHandlerBase
        {
            [PostBackField]
            internal string FileName = "";
            [PostBackField]
            internal Kind FileType = Kind.TXT;
            [PostBackField]
            internal int? OrganizationID = null;
            [PostBackField]
            internal DateTime? FromDate = null;
            [PostBackField]
            internal bool HasCoefficient = false;
            [PostBackField]
            internal int ActorID = 3;

            /// <summary>
            /// Returns the FileName field as it was filled from the request values.
            /// </summary>
            public override string DownlodingFileName
            {
                get { return FileName; }
            }

            protected override void ProcessRequestProtected(MemoryStream buffer)
            {
            }
        }

        [Fact]
        public void DownloadHandlerFillsPostBackFieldsFromTheRequestValues()
        {
            // The values of the client's download URL (with its "rnd"). No HttpContext or HttpUtility
            // here: under Mono they switch the whole AppDomain to web configuration, which the WCF
            // tests beside it must not get.
            var values = new NameValueCollection
            {
                { "FileName", "report.csv" }, { "FileType", "csv" }, { "OrganizationID", "5" },
                { "FromDate", "2024-03-01" }, { "HasCoefficient", "true" }, { "rnd", "1" }
            };
            var handler = new Download();

            // The rnd value matches no field and is expected to be ignored.
            handler.LoadPostBackFields(values);

            Assert.Equal("report.csv", handler.DownlodingFileName);
            Assert.Equal(Kind.CSV, handler.FileType);
            Assert.Equal(5, handler.OrganizationID);
            Assert.Equal(new DateTime(2024, 3, 1), handler.FromDate);
            Assert.True(handler.HasCoefficient);
            Assert.Equal(3, handler.ActorID); // not sent: keeps its initial value
            // No content type is set here, so the handler is expected to fall back to
            // application/octet-stream.
            Assert.Equal(MimeTypes.ApplicationOctetStream, handler.ContentType);
        }

        [Fact]
        public void CaptchaTextUsesOnlyTheChosenCharacters()
        {
            var captcha = new Captcha(110, 50, 6, 6);
            // With digits off, every one of the six characters is expected to be an upper-case
            // letter from A to Z.
            captcha.String.HasDigits = false;
            Assert.Equal(6, captcha.Text.Length);
            Assert.All(captcha.Text, c => Assert.True(c >= 'A' && c <= 'Z'));
            Assert.Equal(110, captcha.Image.Width);
        }
    }
}
