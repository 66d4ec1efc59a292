/*
 * Lets a Web API action run one database script and get back either a problem result or its data,
 * instead of an exception. Each public overload wraps the matching SqlHelper call in a lambda and
 * passes it to Run. Run creates a fresh SqlHelper, runs the lambda and disposes the helper. The
 * script name defaults, through CallerMemberName, to the calling action's name, so an action named
 * GetCards passes "GetCards" both to SqlHelper and to the failure log line. The ref overloads
 * leave the caller's variable untouched when the call fails.
 */
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Http;

namespace Minolin.Core.SqlHelper;

/// <summary>
/// Runs one embedded script on its own SqlHelper for a Web API action. It returns null on success,
/// with the rows or value in the out parameter, or, when the script fails, logs the error and
/// returns the problem result the action hands back.
/// </summary>
public static class SqlWrapper
{
    /// <summary>
    /// ToList runs inside the lambda, so the rows are read while the helper is still open. A
    /// failure while reading is therefore caught by Run just like one from the query itself.
    /// </summary>
    public static IResult? ExecuteReader<Out>(Dictionary<string, object?> parameters, LoggerBase logger, out List<Out>? result, [CallerMemberName] string scriptName = "") =>
        Run(logger, scriptName, helper => helper.ExecuteReader<Out>(parameters, scriptName).ToList(), out result);

    public static IResult? ExecuteReader<Out, In>(In parameter, LoggerBase logger, out List<Out>? result, [CallerMemberName] string scriptName = "") where In : class =>
        Run(logger, scriptName, helper => helper.ExecuteReader<Out, In>(parameter, scriptName).ToList(), out result);

    public static IResult? ExecuteReaderSingleRow<Out>(Dictionary<string, object?> parameters, LoggerBase logger, out Out? result, [CallerMemberName] string scriptName = "") =>
        Run(logger, scriptName, helper => helper.ExecuteReaderSingleRow<Out>(parameters, scriptName), out result);

    public static IResult? ExecuteReaderSingleRow<Out, In>(In parameter, LoggerBase logger, out Out? result, [CallerMemberName] string scriptName = "") where In : class =>
        Run(logger, scriptName, helper => helper.ExecuteReaderSingleRow<Out, In>(parameter, scriptName), out result);

    public static IResult? ExecuteScalar<Out>(Dictionary<string, object?> parameters, LoggerBase logger, out Out? result, [CallerMemberName] string scriptName = "") =>
        Run(logger, scriptName, helper => helper.ExecuteScalar<Out>(parameters, scriptName), out result);

    /// <summary>
    /// Makes the same SqlHelper call as the overload with extraParameters, with null in place of
    /// the extra-parameter dictionary.
    /// </summary>
    public static IResult? ExecuteScalar<Out, In>(In parameter, LoggerBase logger, out Out? result, [CallerMemberName] string scriptName = "") where In : class =>
        Run(logger, scriptName, helper => helper.ExecuteScalar<Out, In>(parameter, null, scriptName), out result);

    /// <summary>
    /// The model's properties plus extra parameters the model doesn't carry; result is set only on success.
    /// </summary>
    public static IResult? ExecuteScalar<Out, In>(In parameter, Dictionary<string, object?> extraParameters, LoggerBase logger, ref Out? result, [CallerMemberName] string scriptName = "") where In : class
    {
        // Run writes into a local rather than into result, so on failure the caller's earlier
        // value survives instead of being reset to default.
        var problem = Run(logger, scriptName, helper => helper.ExecuteScalar<Out, In>(parameter, extraParameters, scriptName), out Out? value);
        if (problem == null)
            result = value;
        return problem;
    }

    /// <summary>
    /// The discard drops whatever SqlHelper returns; the caller learns only success (null) or the
    /// problem result.
    /// </summary>
    public static IResult? ExecuteNonQuery(long id, LoggerBase logger, [CallerMemberName] string scriptName = "") =>
        Run(logger, scriptName, helper => helper.ExecuteNonQuery(id, scriptName), out _);

    public static IResult? ExecuteNonQuery(Dictionary<string, object?> parameters, LoggerBase logger, [CallerMemberName] string scriptName = "") =>
        Run(logger, scriptName, helper => helper.ExecuteNonQuery(parameters, scriptName), out _);

    public static IResult? ExecuteNonQuery<In>(In parameter, LoggerBase logger, [CallerMemberName] string scriptName = "") where In : class =>
        Run(logger, scriptName, helper => helper.ExecuteNonQuery(parameter, scriptName), out _);

    /// <summary>
    /// Also gives the number of rows the script changed.
    /// </summary>
    public static IResult? ExecuteNonQuery<In>(In parameter, LoggerBase logger, ref int rowsAffected, [CallerMemberName] string scriptName = "") where In : class
    {
        var problem = Run(logger, scriptName, helper => helper.ExecuteNonQuery(parameter, scriptName), out int rows);
        if (problem == null)
            rowsAffected = rows;
        return problem;
    }

    /// <summary>
    /// On success it returns null with the lambda's value in result. On any exception it sets
    /// result to default, logs the message and exception at Error level through the
    /// null-conditional logger, and returns Results.Problem with the exception message, which is a
    /// 500 problem-details response by default.
    /// </summary>
    private static IResult? Run<T>(LoggerBase logger, string scriptName, Func<SqlHelper, T> execute, out T? result)
    {
        try
        {
            // The helper is declared inside the try, so constructing it and disposing it both fall
            // under the catch. Disposal happens when the try block ends, after result has been
            // set.
            using var helper = new SqlHelper();
            result = execute(helper);
            return null;
        }
        catch (Exception ex)
        {
            result = default;
            logger?.AddLog($"Script {scriptName} failed: {ex.Message}", ex, LoggingLevel.Error);
            return Results.Problem(ex.Message);
        }
    }
}
