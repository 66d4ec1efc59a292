/*
 * Builds TransfferTemplate objects the way the console fills them in and checks the SQL Server
 * work they produce. That work is the connection string, for SQL or integrated login, and one
 * parameterised insert per traffic whose columns are formatted, padded, translated or bound as the
 * template's fields say. Format is also checked on its own for minute-of-day and Gregorian
 * patterns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Minolin.DeviceConsole.ClientSocket;
using Solmevel;
using Xunit;

namespace Minolin.DeviceConsole.Contracts.Tests
{
    public class TransferTemplateTests
    {
        /// <summary>
        /// A template as the console fills one in: an external table of traffics and how each of
        /// its columns is taken from a traffic.
        /// </summary>
        private static TransfferTemplate NewTemplate()
        {
            // Seven columns, one of them Nothing; only Enter has a code of its own in
            // TrafficTypeCodes.
            return new TransfferTemplate
            {
                TempalateName = "Attendance",
                ServerName = "127.0.0.1",
                DataBaseName = "Attendance",
                UserName = "transfer",
                Password = "secret",
                TableName = "Traffics",
                AllTraffics = true,
                TransferFields = new List<FieldTransffer>
                {
                    new FieldTransffer { FieldName = "PersonCode", Type = SqlDbType.NVarChar, Data = ColumnLog.EmployeeCode, FullCharCount = 8, FullChar = '0', Direction = true },
                    new FieldTransffer { FieldName = "LogDate", Type = SqlDbType.NVarChar, Data = ColumnLog.TrafficDateTime, Format = "{J}yyyy/MM/dd" },
                    new FieldTransffer { FieldName = "LogTime", Type = SqlDbType.Int, Data = ColumnLog.TrafficDateTime, Format = "HHmm" },
                    new FieldTransffer { FieldName = "Kind", Type = SqlDbType.NVarChar, Data = ColumnLog.TrafficType },
                    new FieldTransffer { FieldName = "Reader", Type = SqlDbType.NVarChar, Data = ColumnLog.DeviceName, FullCharCount = 4, Direction = false },
                    new FieldTransffer { FieldName = "Unused", Type = SqlDbType.NVarChar, Data = ColumnLog.Nothing },
                    new FieldTransffer { FieldName = "Source", Type = SqlDbType.Int, Data = ColumnLog.ConstData, ConstData = "7" },
                },
                TrafficTypeCodes = new List<TrafficTypeCode> { new TrafficTypeCode { type = TrafficType.Enter, TypeCode = "IN" } },
            };
        }

        private static Dictionary<string, object> Values(SqlCommand command)
        {
            // Maps each parameter name to its bound value, so the asserts can look values up by
            // name.
            return command.Parameters.Cast<SqlParameter>().ToDictionary(n => n.ParameterName, n => n.Value);
        }

        [Fact]
        public void BuildsTheConnectionAndAnInsertOfTheTrafficUnlessItIsThere()
        {
            var template = NewTemplate();
            var connection = new SqlConnectionStringBuilder(template.GetConnectionString());
            Assert.Equal("127.0.0.1", connection.DataSource);
            Assert.Equal("Attendance", connection.InitialCatalog);
            Assert.Equal("transfer", connection.UserID);
            Assert.Equal("secret", connection.Password);
            Assert.False(connection.IntegratedSecurity);
            Assert.True(template.ValidateCommand());

            var logger = new Logger("ContractsTests.log");
            var command = template.GetCommand("Main gate", 1001, null, TrafficType.Enter, IdentificationType.Card, new DateTime(2024, 4, 24, 8, 30, 0), 0, null, logger);

            // Each parameter is named from its data source and column, such as
            // @EmployeeCodePersonCode. The select over a count makes the insert add nothing when a
            // row with the same PersonCode, LogDate and LogTime is already in the table.
            Assert.Equal("insert into Traffics(PersonCode,LogDate,LogTime,Kind,Reader,Source) select "
                + "@EmployeeCodePersonCode as PersonCode,@TrafficDateTimeLogDate as LogDate,@TrafficDateTimeLogTime as LogTime,"
                + "@TrafficTypeKind as Kind,@DeviceNameReader as Reader,@ConstDataSource as Source"
                + " from (select count(*) as coun From Traffics Where PersonCode=@EmployeeCodePersonCode"
                + " AND LogDate=@TrafficDateTimeLogDate AND LogTime=@TrafficDateTimeLogTime) as s where s.coun=0", command.CommandText);
            var values = Values(command);
            // The Nothing column is left out of the insert, so seven fields give six parameters.
            Assert.Equal(6, values.Count);
            // PersonCode is padded on the left with '0' to eight characters: 1001 becomes
            // "00001001".
            Assert.Equal("00001001", values["@EmployeeCodePersonCode"]);
            // The {J} prefix writes the date in the Shamsi calendar: 24 April 2024 becomes
            // "1403/02/05".
            Assert.Equal("1403/02/05", values["@TrafficDateTimeLogDate"]);
            // The Int column takes the "HHmm" text as a number: 08:30 gives "0830" and so 830.
            Assert.Equal(830, values["@TrafficDateTimeLogTime"]);
            Assert.Equal("IN", values["@TrafficTypeKind"]);
            // A width of four with Direction false keeps the end of "Main gate", which is "gate".
            Assert.Equal("gate", values["@DeviceNameReader"]);
            // The constant "7" is converted to the type of its Int column.
            Assert.Equal(7, values["@ConstDataSource"]);

            // The next traffic reuses the command with its own values; a type the template does
            // not translate is written as its number.
            var next = template.GetCommand("Main gate", 42, null, TrafficType.Exit, IdentificationType.Card, new DateTime(2024, 4, 24, 17, 5, 0), 0, null, logger);
            // The same SqlCommand object comes back with new values, so a caller has to be done
            // with one command before asking for the next.
            Assert.Same(command, next);
            values = Values(next);
            Assert.Equal(6, values.Count);
            Assert.Equal("00000042", values["@EmployeeCodePersonCode"]);
            // 17:05 with "HHmm" gives 1705.
            Assert.Equal(1705, values["@TrafficDateTimeLogTime"]);
            // Kind is an NVarChar column, so the untranslated type is bound as the string "3".
            Assert.Equal("3", values["@TrafficTypeKind"]);
        }

        [Fact]
        public void AnAuthenticatedTemplateUsesIntegratedSecurity()
        {
            var template = NewTemplate();
            template.IsAuthenticate = true;
            var connection = new SqlConnectionStringBuilder(template.GetConnectionString());
            // With integrated security, the user name and password come back empty from the
            // connection string.
            Assert.True(connection.IntegratedSecurity);
            Assert.Equal("", connection.UserID);
            Assert.Equal("", connection.Password);
        }

        /// <summary>
        /// A template as it arrives over the service (no custom-code list), with a photo column,
        /// a device custom ID column and a time-only column, for a device without custom ID.
        /// </summary>
        [Fact]
        public void APhotoATimeColumnAndAMissingDeviceCustomIdAreBound()
        {
            var template = NewTemplate();
            template.TransferFields = new List<FieldTransffer>
            {
                new FieldTransffer { FieldName = "Photo", Type = SqlDbType.VarBinary, Data = ColumnLog.FaceShot },
                new FieldTransffer { FieldName = "Dev", Type = SqlDbType.NVarChar, Data = ColumnLog.DeviceCustomID, FullCharCount = 4, FullChar = '0', Direction = true },
                new FieldTransffer { FieldName = "Code", Type = SqlDbType.Int, Data = ColumnLog.CustomCodeID },
                new FieldTransffer { FieldName = "At", Type = SqlDbType.Time, Data = ColumnLog.TrafficDateTime, Format = "Time" },
            };
            var photo = new byte[] { 1, 2, 3 };
            var values = Values(template.GetCommand("Main gate", 1001, photo, TrafficType.Enter, IdentificationType.Card, new DateTime(2024, 4, 24, 8, 30, 0), 5, null, new Logger("ContractsTests.log")));
            // The binary column takes the photo bytes as given.
            Assert.Equal(photo, values["@FaceShotPhoto"]);
            // With no device custom ID, the column gets DBNull rather than a padded "0000".
            Assert.Equal(DBNull.Value, values["@DeviceCustomIDDev"]);
            // The custom code 5 passed to GetCommand is bound unchanged.
            Assert.Equal(5, values["@CustomCodeIDCode"]);
            // The "Time" format on a Time column binds only the time of day, as a TimeSpan.
            Assert.Equal(new TimeSpan(8, 30, 0), values["@TrafficDateTimeAt"]);
        }

        [Fact]
        public void MinutesOfTheDayAreWrittenAtTheGivenWidth()
        {
            var time = new DateTime(2024, 4, 24, 8, 5, 9);
            // mmm counts the minutes of the day, and 08:05 is 485. That is written "00485" at
            // width 5, "85" at width 2 (the last two digits) and "485" with no width; {G} keeps
            // the Gregorian calendar.
            Assert.Equal("00485-85-485 08:05:09", TransfferTemplate.Format(time, "{G}mmm5-mmm2-mmm HH:mm:ss", null, TypeCode.String));
            // Without a prefix the date is also Gregorian, and single letters drop leading zeros.
            Assert.Equal("24/4/24", TransfferTemplate.Format(time, "yy/M/d", null, TypeCode.String));
        }
    }
}
