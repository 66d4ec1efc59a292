/*
 * These tests drive SqlHelper and SqlWrapper against the connection string named
 * "MinolinParkingService", with no database server reachable, so each call fails when it opens the
 * connection. The first test then reads SqlHelper's private static query cache by reflection to
 * check how the "AddVehicle" script was parsed. The second test builds the internal Query type
 * directly to check how a NUMERIC declaration is mapped. The third test shows SqlWrapper turning
 * the same failure into a 500 problem result, a zero out value and one logged error line.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Http.HttpResults;
using Minolin.Core;
using Minolin.Core.SqlHelper;
using Xunit;

namespace Minolin.Parking.Tests
{
    public class SqlHelperTests
    {
        [Fact]
        public void EmbeddedScriptRunsWithItsParametersUpToTheConnection()
        {
            TestEntry.Set();
            SqlHelper.ConfigureConnectionString("MinolinParkingService");
            // A one-unit timeout makes the connection attempt to the unreachable server give up
            // quickly instead of stalling the test.
            SqlHelper.SqlConnectionString.TimeOut = 1;
            using var helper = new SqlHelper();

            // SQL Server does not run here: the call goes as far as opening the connection
            // that appsettings.json names, and fails there.
            Assert.ThrowsAny<SqlException>(() => helper.ExecuteScalar<long, Vehicle>(new Vehicle(0, "12A34511", 4), scriptName: "AddVehicle"));
            // The server name and database checked here are the values parsed from the configured
            // connection string, not from the script.
            Assert.Equal("127.0.0.1,1", SqlHelper.SqlConnectionString.ServerName);
            Assert.Equal("MinolinParkingService", SqlHelper.SqlConnectionString.Database);

            // The script was loaded under its file name; its declarations became typed parameters
            // and were taken out of the command text.
            var queries = (IDictionary)typeof(SqlHelper).GetField("QueryPrivate", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var query = queries["AddVehicle"];
            // The query and parameter types are not public, so their properties are read by name
            // through reflection.
            object Get(object o, string name) => o.GetType().GetProperty(name).GetValue(o);
            // Removing carriage returns keeps the comparison independent of the line endings the
            // script file was saved with.
            Assert.Equal("INSERT INTO Vehicle (Plate, Capacity) VALUES (@Plate, @Capacity);\nSELECT SCOPE_IDENTITY();", ((string)Get(query, "Command")).Replace("\r", ""));
            var parameters = ((IEnumerable)Get(query, "Parameters")).Cast<object>().Select(p => $"{Get(p, "Name")}:{Get(p, "Type")}:{Get(p, "Length")}");
            // Only the sized type carries a length: NVarChar shows 20, while Int's Length formats
            // as empty.
            Assert.Equal(new[] { "Plate:NVarChar:20", "Capacity:Int:" }, parameters);
        }
    

        [Fact]
        public void ANumericDeclarationBecomesADecimalParameter()
        {
            // Query is looked up by its full name in SqlHelper's assembly and built from a script
            // string, so the declaration is parsed without any connection.
            var type = typeof(SqlHelper).Assembly.GetType("Minolin.Core.SqlHelper.Entity.Query");
            var query = System.Activator.CreateInstance(type, "DECLARE @Price NUMERIC(18, 2);\nSELECT @Price;");

            var parameter = ((IEnumerable)type.GetProperty("Parameters").GetValue(query)).Cast<object>().Single();
            Assert.Equal(SqlDbType.Decimal, parameter.GetType().GetProperty("Type").GetValue(parameter));
        }

        /// <summary>
        /// Collects every log text handed to LogAvailable, so a test can assert on exactly what was
        /// logged.
        /// </summary>
        sealed class ListLogger() : LoggerBase(LoggingLevel.Verbose, true)
        {
            public readonly System.Collections.Generic.List<string> Lines = new();
            public override void LogAvailable(string log, bool hasMore) => Lines.Add(log);
        }

        [Fact]
        public void WrapperTurnsAFailedScriptIntoALoggedProblem()
        {
            TestEntry.Set();
            SqlHelper.ConfigureConnectionString("MinolinParkingService");
            SqlHelper.SqlConnectionString.TimeOut = 1;
            var logger = new ListLogger();

            // The wrapper catches the connection failure and returns a result object rather than
            // throwing.
            var result = SqlWrapper.ExecuteScalar(new Vehicle(0, "12A34511", 4), logger, out long vehicleID, "AddVehicle");

            Assert.Equal(500, Assert.IsType<ProblemHttpResult>(result).StatusCode);
            // The out value stays at its default of 0 when the script fails.
            Assert.Equal(0, vehicleID);
            // Single requires that exactly one line was logged for the failure.
            Assert.Contains("[Error] Script AddVehicle failed", Assert.Single(logger.Lines));
        }
    }
}
