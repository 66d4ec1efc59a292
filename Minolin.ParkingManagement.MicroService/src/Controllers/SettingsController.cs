/*
 * Serves the settings endpoints and a one-time database setup endpoint. GetSettings checks the
 * token and then hands off to an overload that runs the GetSettings script with the name as its
 * only parameter. EditSettings requires an admin token and runs the edit script once per setting.
 * CreateDatabase loads a SQL script embedded in the entry assembly and checks whether the
 * MinolinParkingService database exists on the given server. If it does not, RunScript executes
 * the script in batches split at GO lines. In both cases the connection string, pointed at that
 * catalog, is saved to the writable configuration and pushed to SqlHelper.
 */
using Microsoft.AspNetCore.Http;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Text;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.Definition.SqlScripts;
using Minolin.ParkingManagement.MicroService.Classes;
using System.Data;
using Minolin.Core.DependencyInjection;
using Minolin.Core;
using System.Data.SqlClient;

namespace Minolin.ParkingManagement.MicroService.Controllers;

[Controller("Settings")]
public class SettingsController(LoggerBase logger, IWritableOptions<ConfigurationJson> writableOptions)
{
    [HttpGet]
    public IResult GetSettings(string name, [Header] string token, out List<Setting> settings)
    {
        // A non-null result means the token failed and is returned as is; the admin flag is
        // discarded because reading needs only a valid token.
        var validateResult = Global.ValidateToken(token, logger, out _);
        if (validateResult is not null)
        {
            // The out parameter must be assigned on every return path, so it is set to null here.
            settings = null;
            return validateResult;
        }

        return GetSettings(name, out settings);
    }

    /// <summary>
    /// This overload does no token check; the public action calls it only after validation
    /// succeeds.
    /// </summary>
    public IResult GetSettings(string name, out List<Setting> settings)
    {
        var parameters = new Dictionary<string, object?>
        {
            {nameof(Setting.Name), name}
        };

        // A non-null result signals a failed query and is passed straight back, while settings
        // receives the rows.
        var executeResult = SqlWrapper.ExecuteReader<Setting>(parameters, logger,
            out settings,
            nameof(ISettingsScript.GetSettings));
        if (executeResult is not null)
        {
            return executeResult;
        }

        return Results.Ok();
    }

    [HttpPut]
    public IResult EditSettings(List<Setting> settings, [Header] string token)
    {
        var validateResult = Global.ValidateToken(token, logger, out var isAdmin);
        // This counter is shared by ref across every ExecuteNonQuery call in the loop below.
        var isNeedUpdation = 0;

        if (validateResult is not null)
        {
            return validateResult;
        }

        // A null admin flag counts as false, so it is refused.
        if (!isAdmin.GetValueOrDefault())
        {
            return Results.Unauthorized();
        }

        // Each setting runs as its own statement with no transaction, so a failure part-way
        // returns after earlier settings have already been executed.
        foreach (var setting in settings)
        {
            var executeResult = SqlWrapper.ExecuteNonQuery(setting, logger,
                ref isNeedUpdation,
                nameof(ISettingsScript.EditSettings));
            if (executeResult is not null)
            {
                return executeResult;
            }
        }

        return Results.Ok();
    }

    [HttpPost]
    public IResult CreateDatabase(string? sqlConnectionString)
    {
        // This is the manifest resource name of the embedded setup script.
        var filePath="Minolin.ParkingManagement.MicroService.Scripts.Parking.sql";
        // The stream is null if there is no entry assembly or the resource is missing, and bytes
        // then stays null.
        using var stream = Assembly.GetEntryAssembly()?.GetManifestResourceStream(filePath);
        byte[]? bytes = null;
        if (stream != null)
        {
            bytes=new byte[stream.Length];
            stream.Read(bytes, 0, (int)stream.Length);
        }

        if (sqlConnectionString is null)
        {
            return Results.BadRequest("مقدار رشته اتصال نامعتبر می باشد");
        }

        if (bytes is null)
        {
            return Results.Problem("فایل ایجاد پایگاه داده یافت نشد");
        }




            var str=Encoding.UTF8.GetString(bytes);

            // The builder keeps the caller's server and credentials, so later only InitialCatalog
            // is replaced.
            var scb=new SqlConnectionStringBuilder(sqlConnectionString);

            var sqlConnection = new SqlConnection(sqlConnectionString);

            try
            {
                sqlConnection.Open();
                // ExecuteScalar returns null when no row matches, so a non-null value means the
                // database already exists.
                var sqlCommand = new SqlCommand("SELECT database_id FROM master.sys.databases WHERE name='MinolinParkingService'",sqlConnection);
                var sqlResult=sqlCommand.ExecuteScalar();
                if (sqlResult is not null)
                {
                    // An existing database is reused without running the script.
                    scb.InitialCatalog = "MinolinParkingService";
                    writableOptions.Update(n => n.ConnectionStrings.MinolinParkingService = scb.ConnectionString);
                    SqlHelper.SqlConnectionString?.Refresh(scb.ConnectionString);
                }
                else
                {
                    if (RunScript(str, sqlConnection))
                    {
                        scb.InitialCatalog= "MinolinParkingService";
                        writableOptions.Update(n=>n.ConnectionStrings.MinolinParkingService=scb.ConnectionString);
                        SqlHelper.SqlConnectionString?.Refresh(scb.ConnectionString);
                    }
                    else
                    {
                      return   Results.Problem("خطا در ایجاد پایگاه داده");
                    }
                }
            }
            catch (Exception e)
            {
                logger.AddLog("Create database failed",e,LoggingLevel.Error);
                return Results.Problem("خطا در ایجاد پایگاه داده");
            }
            finally
            {
                // The finally block closes the connection on success, on a caught error and on the
                // early return after a failed script.
                if (sqlConnection.State == ConnectionState.Open)
                {
                    sqlConnection.Close();
                }
            }
            return Results.Ok();
    }

    /// <summary>
    /// Lines are trimmed and blank lines dropped, and the rest are joined with CRLF until a line
    /// that is exactly "GO", which sends the batch. For example, "CREATE DATABASE X", "GO", "USE
    /// X", "GO" runs two commands on the caller's open connection.
    /// </summary>
    private bool RunScript(string script,SqlConnection connection)
    {
       

        using var reader = new StringReader(script);
        var sqlComm = new SqlCommand();
        sqlComm.CommandType = CommandType.Text;
        sqlComm.Connection = connection;
        string? commandScript = null;
        string? line;
        do
        {
            line = reader.ReadLine();

            if (!string.IsNullOrEmpty(line))
            {
                line = line.Trim();
            }

            // GO separates batches for client tools and is not T-SQL itself, so it must be split
            // out here rather than sent.
            if (line == "GO")
            {
                // The trim also removes a byte order mark, which decoding the UTF-8 file can leave
                // at the start of the first batch.
                sqlComm.CommandText = commandScript?.Trim(new []{'\n','\r',' ','\t','\uFEFF'});
                try
                {
                    sqlComm.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    // The failing batch text is logged, and the false return stops the whole
                    // script.
                    logger.AddLog("Run script failed."+$"script: {commandScript}", e, LoggingLevel.Error);
                    return false;
                    
                }

                // This resets to "" rather than null, so the next line is appended after a leading
                // CRLF, and the trim above later removes it.
                commandScript = "";
            }
            else
            {
                if (!string.IsNullOrEmpty(line))
                {
                    if (commandScript is null)
                    {
                        commandScript = line;
                    }
                    else
                    {
                        commandScript = commandScript + "\r\n" + line; 
                    }
                }
                
            }


        }
        while (line != null);

        return true;
    }
}
