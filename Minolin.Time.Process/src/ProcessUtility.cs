/*
 * Reads per-user dates through typed table adapters. The two employment lookups can join a
 * caller's SqlTransaction so they read within it. GetProcessStartDate takes the first process row
 * for a user and picks a start date from its StartDate, FirstDate, LastDate and Date columns. In
 * one branch it deletes daily info rows before answering. Any date of today or later becomes null.
 */
using System;
using System.Linq;
using System.Data.SqlClient;

namespace Minolin.Time.Process
{
    public static class ProcessUtility
    {
        public static DateTime GetEmploymentDate(int userID, SqlTransaction tr = null)
        {
            ProcessDataSetTableAdapters.UserDailyInfoTableAdapter userDailyInfoTableAdapter = new ProcessDataSetTableAdapters.UserDailyInfoTableAdapter();
            // Sharing the transaction's connection and transaction lets the read see uncommitted
            // work in that transaction; without tr the adapter uses its own connection.
            if (tr != null)
            {
                userDailyInfoTableAdapter.Connection = tr.Connection;
                userDailyInfoTableAdapter.Transaction = tr;
            }
            // Value on a null result throws InvalidOperationException.
            return userDailyInfoTableAdapter.GetEmploymentDate(userID).Value;
        }

        public static DateTime GetEmploymentEndDate(int userID, SqlTransaction tr = null)
        {
            ProcessDataSetTableAdapters.UserDailyInfoTableAdapter userDailyInfoTableAdapter = new ProcessDataSetTableAdapters.UserDailyInfoTableAdapter();
            if (tr != null)
            {
                userDailyInfoTableAdapter.Connection = tr.Connection;
                userDailyInfoTableAdapter.Transaction = tr;
            }
            return userDailyInfoTableAdapter.GetEmploymentEndDate(userID).Value;
        }

        public static DateTime? GetProcessStartDate(int userID)
        {
            ProcessDataSetTableAdapters.UserDailyInfoTableAdapter userDailyInfoTableAdapter = new ProcessDataSetTableAdapters.UserDailyInfoTableAdapter();
            ProcessDataSetTableAdapters.ProcessDailyInfoTableAdapter processDailyInfoTableAdapter = new ProcessDataSetTableAdapters.ProcessDailyInfoTableAdapter();
            var dr = processDailyInfoTableAdapter.GetData(userID).FirstOrDefault();
            DateTime? result = null;
            if (dr != null)
            {
                // No FirstDate means StartDate is used directly.
                if (dr.IsFirstDateNull())
                {
                    result = dr.StartDate;
                }
                else
                {
                    if (dr.FirstDate < dr.StartDate)
                    {
                        // Deletes by StartDate through a separate adapter with no transaction,
                        // then still returns StartDate.
                        userDailyInfoTableAdapter.DeleteDataByStartDate(dr.StartDate, userID);
                        result = dr.StartDate;
                    }
                    else if (dr.FirstDate > dr.StartDate)
                    {
                        result = dr.StartDate;
                    }
                    else
                    {
                        // When FirstDate equals StartDate, a non-null Date wins. Otherwise
                        // LastDate is considered only if it is before yesterday, and the result is
                        // the later of StartDate and LastDate. With today D, LastDate D-3 and
                        // StartDate D-5, the result is D-3; a LastDate of exactly D-1 leaves null.
                        if (dr.IsDateNull())
                        {
                            if (dr.LastDate < DateTime.Today.AddDays(-1))
                            {
                                if (dr.LastDate < dr.StartDate)
                                {
                                    result = dr.StartDate;
                                }
                                else
                                {
                                    result = dr.LastDate;
                                }
                            }
                        }
                        else
                        {
                            result = dr.Date;
                        }
                    }
                }
                // A null result compares false here and stays null.
                if (result >= DateTime.Today)
                {
                    result = null;
                }
            }
            return result;
        }
    }
}
