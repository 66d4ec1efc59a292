/*
 * Turns an exception from a business operation into a failed Result: the SqlException number, or
 * else the exception's type, picks the ErrorType, and the error goes to Result.Logger tagged with
 * the entity. The shorter overloads only supply a null entity or drop the out values, so every
 * call ends in the four-argument form, and the five-argument form reads the raw SQL number after
 * it.
 */
using Solmevel;
using System;
using System.Data.SqlClient;

namespace Minolin.Time.Framework
{
    public static class Utility
    {
        /// <summary>
        /// For callers that need neither an entity nor the logging flag; with no entity the log
        /// message starts with a blank.
        /// </summary>
        public static void SetResultByException(this Result result, Exception ex)
        {
            bool isLogable;
            SetResultByException(result, null, ex, out isLogable);
        }

        public static void SetResultByException(this Result result, Exception ex, out bool isLogable)
        {
            SetResultByException(result, null, ex, out isLogable);
        }

        public static void SetResultByException(this Result result, Entity? entity, Exception ex)
        {
            bool isLogable;
            SetResultByException(result, entity, ex, out isLogable);
        }

        /// <summary>
        /// As the four-argument form; errorNumber is the SQL Server error number, 0 for any other exception.
        /// </summary>
        public static void SetResultByException(this Result result, Entity? entity, Exception ex, out bool isLogable, out int errorNumber)
        {
            // Classification and logging run first, so a non-SQL exception still gets its
            // ErrorType and log line before errorNumber is set to 0.
            SetResultByException(result, entity, ex, out isLogable);
            var sql = ex as SqlException;
            errorNumber = sql == null ? 0 : sql.Number;
        }

        /// <summary>
        /// Marks the result failed with the error the exception stands for. isLogable tells whether
        /// the database was reached, so that the caller can write its failure to the audit log.
        /// </summary>
        public static void SetResultByException(this Result result, Entity? entity, Exception ex, out bool isLogable)
        {
            result.IsSucceeded = false;
            // Starts true, so a TimeoutException that is not a SqlException and any unknown
            // exception stay loggable; only the SQL cases below clear it.
            isLogable = true;
            var sql = ex as SqlException;
            if (sql != null)
            {
                switch (sql.Number)
                {
                    case 2601:
                    case 2627:
                        result.ErrorType = ErrorType.DuplicatedItem;
                        break;
                    case 547:
                        result.ErrorType = ErrorType.NotRemovedDueToUsed;
                        break;
                    case 1205:
                        result.ErrorType = ErrorType.RaceCondition;
                        break;
                    case -2:
                        result.ErrorType = ErrorType.Timeout;
                        isLogable = false;
                        break;
                    case 4060:
                        result.ErrorType = ErrorType.NoDataBaseFound;
                        isLogable = false;
                        break;
                    case 18456:
                        result.ErrorType = ErrorType.DatabaseLoginFailed;
                        isLogable = false;
                        break;
                    default:
                        // Severity 20 or above, or number 2 or 53, becomes DBError and clears
                        // isLogable; every other SQL number becomes SQLException and stays
                        // loggable.
                        result.ErrorType = sql.Class >= 20 || sql.Number == 2 || sql.Number == 53 ? ErrorType.DBError : ErrorType.SQLException;
                        isLogable = result.ErrorType == ErrorType.SQLException;
                        break;
                }
            }
            else if (ex is TimeoutException)
            {
                result.ErrorType = ErrorType.Timeout;
            }
            else
            {
                result.ErrorType = ErrorType.Unknown;
            }
            // The message is the entity's text, a blank and the ErrorType name, e.g. a unique-key
            // clash logs the entity followed by DuplicatedItem.
            Result.Logger.AddLog((entity.HasValue ? entity.Value.ToString() : "") + " " + result.ErrorType, ex, LoggingLevel.Error);
        }
    }
}
