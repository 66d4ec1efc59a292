/*
 * Defines a typed table of irregular-employee entries (user, date, law and a status flag) and an
 * adapter that loads one user's entries for a date window. The row properties read and write
 * columns by name, so the adapter's SELECT must return exactly the column names the table
 * constructor declares.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;

namespace Minolin.Time.Process
{
    /// <summary>
    /// Hand-written typed DataSet: only the tables, columns and queries the code uses.
    /// </summary>
    public partial class InnegularProcessDataset : DataSet
    {
        public class IrregularEmployeeDataTable : TypedTable<IrregularEmployeeRow>
        {
            public IrregularEmployeeDataTable()
                : base("IrregularEmployee", "UserID", typeof(int), "Date", typeof(DateTime), "LawID", typeof(int), "Status", typeof(bool))
            {
            }
        }

        public class IrregularEmployeeRow : TypedRow
        {
            public IrregularEmployeeRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public int LawID { get { return Get<int>("LawID"); } set { Set("LawID", value); } }
            public bool Status { get { return Get<bool>("Status"); } set { Set("Status", value); } }
            /// <summary>
            /// Status may be null, so check it before reading Status.
            /// </summary>
            public bool IsStatusNull() { return IsNull("Status"); }
        }

    }
}

namespace Minolin.Time.Process.InnegularProcessDatasetTableAdapters
{
    public class IrregularEmployeeTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Start is inclusive and end is exclusive. With start at day D and end at D+1, only rows
        /// dated on day D come back, at any time of that day, and they arrive in date order.
        /// </summary>
        public InnegularProcessDataset.IrregularEmployeeDataTable GetIrregularEmployeesFiltered(int userID, DateTime start, DateTime end)
        {
            return Fill(new InnegularProcessDataset.IrregularEmployeeDataTable(), "SELECT UserID, [Date], LawID, Status FROM IrregularEmployee WHERE UserID = @UserID AND [Date] >= @Start AND [Date] < @End ORDER BY [Date]", "@UserID", userID, "@Start", start, "@End", end);
        }

    }

}
