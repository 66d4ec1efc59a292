/*
 * Data records for laws and their values per profile. Law describes one law, with its default
 * value held as a string, an optional parent ID, and type, control and unit IDs. LawProfile groups
 * a list of LawData, each holding a current string value and a start date for one LawID.
 * LawUnitType describes a unit, matching Law.UnitTypeID by its byte ID.
 */
using System;
using System.Collections.Generic;

namespace Minolin.Time.General
{
    public class Law
    {
        public int LawID { get; set; }
        public string DefaultValue { get; set; }
        public string LawName { get; set; }
        public int? ParentID { get; set; }
        public byte LawTypeID { get; set; }
        public byte ControlTypeID { get; set; }
        public byte? UnitTypeID { get; set; }
        public bool IsSystemic { get; set; }
        public bool IsPermanent { get; set; }
        public int? Group { get; set; }
        public bool IsHourly { get; set; }
        public bool IsIrregular { get; set; }
        public bool IsOrdinary { get; set; }
        public string Caption { get; set; }
    }
    public class LawProfile
    {
        /// <summary>
        /// Nothing here creates the list, so it stays null until a caller assigns it.
        /// </summary>
        public List<LawData> Laws { get; set; }
        public int ProfileID { get; set; }
        public DateTime StartDate { get; set; }
    }
    public  class LawData
    {
        public int LawID { get; set; }
        public string CurrentValue { get; set; }
        public bool IsChanged { get; set; }
        public bool IsDefault { get; set; }
        public DateTime StartDate { get; set; }
    }
    public class LawUnitType
    {
        public byte UnitTypeID { get; set; }
        public bool IsTimeInterval { get; set; }
        public string UnitTypeName { get; set; }
    }
}
