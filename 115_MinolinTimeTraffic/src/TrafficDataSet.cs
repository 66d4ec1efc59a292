using Minolin.Time.Framework.Data;
using System;
using System.Data;
using System.Data.SqlTypes;

namespace Minolin.Time.Traffic
{
    public class TrafficDataSet : DataSet
    {
        public class TrafficDataTable : TypedTable<TrafficRow>
        {
            public TrafficDataTable()
                : base("Traffic", "TrafficID", typeof(long), "UserID", typeof(int), "PersonelCode", typeof(string), "DeviceID", typeof(int), "Date", typeof(DateTime), "TrafficeTypeID", typeof(byte))
            {
            }
        }

        public class TrafficRow : TypedRow
        {
            public TrafficRow(DataRowBuilder builder) : base(builder) { }
            public long TrafficID { get { return Get<long>("TrafficID"); } set { Set("TrafficID", value); } }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public string PersonelCode { get { return Get<string>("PersonelCode"); } set { Set("PersonelCode", value); } }
            public int DeviceID { get { return Get<int>("DeviceID"); } set { Set("DeviceID", value); } }
            public DateTime Date { get { return Get<DateTime>("Date"); } set { Set("Date", value); } }
            public byte TrafficeTypeID { get { return Get<byte>("TrafficeTypeID"); } set { Set("TrafficeTypeID", value); } }
            public bool IsDeviceIDNull() { return IsNull("DeviceID"); }
        }
    }
}

namespace Minolin.Time.Traffic.TrafficDataSetTableAdapters
{
    public class TrafficTableAdapter : TableAdapterBase
    {
        private const string Select = "SELECT t.TrafficID, t.UserID, u.PersonelCode, t.DeviceID, t.[Date], t.TrafficTypeID AS TrafficeTypeID FROM Traffic t JOIN [User] u ON u.UserID = t.UserID"
            + " WHERE t.IsDeleted = 0 AND t.UserID = @UserID AND t.[Date] >= @Start AND t.[Date] < @End";

        /// <summary>
        /// The user's punches from start (inclusive) to end (exclusive).
        /// </summary>
        public TrafficDataSet.TrafficDataTable GetTrafficByUserIDAndDateRange(int userID, DateTime start, DateTime end)
        {
            return Fill(new TrafficDataSet.TrafficDataTable(), Select + " ORDER BY t.[Date]", "@UserID", userID, "@Start", start, "@End", end);
        }

        public int? GetTrafficCount(int userID, DateTime date)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM Traffic WHERE IsDeleted = 0 AND UserID = @UserID AND [Date] = @Date", "@UserID", userID, "@Date", date);
        }

        public long InsertTraffic(int userID, int? deviceID, DateTime date, byte trafficTypeID, short? trafficTypeCode, byte[] image)
        {
            return Scalar<long>("INSERT INTO Traffic (UserID, DeviceID, [Date], TrafficTypeID, TrafficTypeCode, Image) VALUES (@UserID, @DeviceID, @Date, @TypeID, @TypeCode, @Image); SELECT CAST(SCOPE_IDENTITY() AS bigint)",
                "@UserID", userID, "@DeviceID", deviceID, "@Date", date, "@TypeID", trafficTypeID, "@TypeCode", trafficTypeCode, "@Image", (object)image ?? SqlBinary.Null);
        }
    }
}
