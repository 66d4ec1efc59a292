using System;
using System.Collections.Generic;

namespace Minolin.Time.Traffic
{
    /// <summary>
    /// One punch of a person: TrafficTypeID is the kind (1 a plain in/out), TrafficTypeCode the
    /// terminal's own code, Image the face the terminal saw.
    /// </summary>
    public class Traffic
    {
        public long TrafficID { get; set; }
        public int UserID { get; set; }
        public int? DeviceID { get; set; }
        public DateTime Date { get; set; }
        public byte TrafficTypeID { get; set; }
        public short? TrafficTypeCode { get; set; }
        public byte[] Image { get; set; }
    }

    /// <summary>
    /// A punch typed in or imported from a file, by personnel code; ID numbers the rows so that
    /// an answer can name the row it is about.
    /// </summary>
    public class TrafficImport
    {
        public int ID { get; set; }
        public string PersonelCode { get; set; }
        public int DeviceID { get; set; }
        public DateTime TrafficDateTime { get; set; }
        public byte TrafficTypeID { get; set; }
    }

    /// <summary>
    /// A processed in/out pair of a shift item, with the kinds of its two punches.
    /// </summary>
    public class TrafficInfo
    {
        public DateTime StartDate { get; set; }
        public byte StartTypeID { get; set; }
        public DateTime EndDate { get; set; }
        public byte EndTypeID { get; set; }
        public bool IsValidTraffic { get; set; }
        public byte TrafficTypeID { get; set; }
    }

    public class TrafficWorkItem
    {
        public int ItemID { get; set; }
        public byte WorkTypeID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    /// <summary>
    /// A processed shift item with its work items and punches.
    /// </summary>
    public class TrafficShiftItem
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public List<TrafficWorkItem> WorkItems { get; set; }
        public List<TrafficInfo> Traffics { get; set; }
        public bool? IsTemporary { get; set; }
        public int ShiftItemID { get; set; }
    }
}
