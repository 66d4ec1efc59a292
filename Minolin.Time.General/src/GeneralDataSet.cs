/*
 * Typed tables and rows for the shared reference data, together with table adapters that read and
 * write that data through parameterised SQL. Each adapter method creates a new table or command
 * through the TableAdapterBase helpers and returns a filled table, a converted scalar or an
 * affected-row count. Around each call the connection opens and then closes again, unless the
 * caller had already opened it, and any Transaction the caller set is used. Rows read their
 * columns strictly: reading a NULL column throws unless its IsXNull method is checked first.
 * UserUtil groups the single-value queries and single-row statements about users, positions,
 * tokens, counts and report outputs.
 */
using Minolin.Time.Framework.Data;
using System;
using System.Data;

namespace Minolin.Time.General
{
    /// <summary>
    /// The data tables are only nested types: the adapters below create each table on its own
    /// rather than inside a GeneralDataSet.
    /// </summary>
    public class GeneralDataSet : DataSet
    {
        public class CityDataTable : TypedTable<CityRow>
        {
            /// <summary>
            /// Columns are given as name and type pairs. Fill matches result columns to them by
            /// name, so a SELECT that renames a column adds an extra column instead, and the typed
            /// property then throws on DBNull.
            /// </summary>
            public CityDataTable()
                : base("City", "CityID", typeof(int), "CityName", typeof(string), "ProvinceID", typeof(int))
            {
            }
        }

        public class CityRow : TypedRow
        {
            /// <summary>
            /// TypedTable creates rows through Activator.CreateInstance with the builder, which
            /// needs this public constructor taking a DataRowBuilder.
            /// </summary>
            public CityRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Get casts the stored value straight to T, so T must match the column type declared
            /// in the table; otherwise the cast throws. Set stores DBNull for null.
            /// </summary>
            public int CityID { get { return Get<int>("CityID"); } set { Set("CityID", value); } }
            public string CityName { get { return Get<string>("CityName"); } set { Set("CityName", value); } }
            public int ProvinceID { get { return Get<int>("ProvinceID"); } set { Set("ProvinceID", value); } }
        }

        public class CountryDataTable : TypedTable<CountryRow>
        {
            /// <summary>
            /// CountryID is declared as byte, so every CountryID property and parameter in these
            /// rows is a byte.
            /// </summary>
            public CountryDataTable()
                : base("Country", "CountryID", typeof(byte), "CountryName", typeof(string))
            {
            }
        }

        public class CountryRow : TypedRow
        {
            public CountryRow(DataRowBuilder builder) : base(builder) { }
            public byte CountryID { get { return Get<byte>("CountryID"); } set { Set("CountryID", value); } }
            public string CountryName { get { return Get<string>("CountryName"); } set { Set("CountryName", value); } }
        }

        public class ProvinceDataTable : TypedTable<ProvinceRow>
        {
            public ProvinceDataTable()
                : base("Province", "ProvinceID", typeof(int), "ProvinceName", typeof(string), "CountryID", typeof(byte))
            {
            }
        }

        public class ProvinceRow : TypedRow
        {
            public ProvinceRow(DataRowBuilder builder) : base(builder) { }
            public int ProvinceID { get { return Get<int>("ProvinceID"); } set { Set("ProvinceID", value); } }
            public string ProvinceName { get { return Get<string>("ProvinceName"); } set { Set("ProvinceName", value); } }
            public byte CountryID { get { return Get<byte>("CountryID"); } set { Set("CountryID", value); } }
        }

        public class EmploymentHistoryDataTable : TypedTable<EmploymentHistoryRow>
        {
            /// <summary>
            /// EmploymentTypeID and ExpireDate can be NULL; the row offers IsNull checks for those
            /// two to use before reading them.
            /// </summary>
            public EmploymentHistoryDataTable()
                : base("EmploymentHistory", "EmploymentHistoryID", typeof(int), "UserID", typeof(int), "EmploymentTypeID", typeof(byte), "StartDate", typeof(DateTime), "EndDate", typeof(DateTime), "ExpireDate", typeof(DateTime))
            {
            }
        }

        public class EmploymentHistoryRow : TypedRow
        {
            public EmploymentHistoryRow(DataRowBuilder builder) : base(builder) { }
            public int EmploymentHistoryID { get { return Get<int>("EmploymentHistoryID"); } set { Set("EmploymentHistoryID", value); } }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public byte EmploymentTypeID { get { return Get<byte>("EmploymentTypeID"); } set { Set("EmploymentTypeID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public DateTime EndDate { get { return Get<DateTime>("EndDate"); } set { Set("EndDate", value); } }
            public DateTime ExpireDate { get { return Get<DateTime>("ExpireDate"); } set { Set("ExpireDate", value); } }
            /// <summary>
            /// These call DataRow.IsNull by column name; reading the property without checking
            /// throws StrongTypingException on NULL.
            /// </summary>
            public bool IsEmploymentTypeIDNull() { return IsNull("EmploymentTypeID"); }
            public bool IsExpireDateNull() { return IsNull("ExpireDate"); }
        }

        public class EmploymentTypeDataTable : TypedTable<EmploymentTypeRow>
        {
            public EmploymentTypeDataTable()
                : base("EmploymentType", "EmploymentTypeID", typeof(byte), "EmploymentTypeName", typeof(string), "IsSystemic", typeof(bool))
            {
            }
        }

        public class EmploymentTypeRow : TypedRow
        {
            public EmploymentTypeRow(DataRowBuilder builder) : base(builder) { }
            public byte EmploymentTypeID { get { return Get<byte>("EmploymentTypeID"); } set { Set("EmploymentTypeID", value); } }
            public string EmploymentTypeName { get { return Get<string>("EmploymentTypeName"); } set { Set("EmploymentTypeName", value); } }
            public bool IsSystemic { get { return Get<bool>("IsSystemic"); } set { Set("IsSystemic", value); } }
        }

        public class EmploymentTypeUsedCountDataTable : TypedTable<EmploymentTypeUsedCountRow>
        {
            public EmploymentTypeUsedCountDataTable()
                : base("EmploymentTypeUsedCount", "EmploymentTypeID", typeof(byte), "UsedCount", typeof(int))
            {
            }
        }

        public class EmploymentTypeUsedCountRow : TypedRow
        {
            public EmploymentTypeUsedCountRow(DataRowBuilder builder) : base(builder) { }
            public byte EmploymentTypeID { get { return Get<byte>("EmploymentTypeID"); } set { Set("EmploymentTypeID", value); } }
            public int UsedCount { get { return Get<int>("UsedCount"); } set { Set("UsedCount", value); } }
            /// <summary>
            /// UsedCount is filled from COUNT(*), which is 0 for an unused type, so the adapter
            /// below never leaves it NULL.
            /// </summary>
            public bool IsUsedCountNull() { return IsNull("UsedCount"); }
        }

        public class HolidayTypeDataTable : TypedTable<HolidayTypeRow>
        {
            public HolidayTypeDataTable()
                : base("HolidayType", "HolidayTypeID", typeof(byte), "HolidayTypeName", typeof(string), "IsSystemic", typeof(bool), "Color", typeof(string), "Description", typeof(string))
            {
            }
        }

        public class HolidayTypeRow : TypedRow
        {
            public HolidayTypeRow(DataRowBuilder builder) : base(builder) { }
            public byte HolidayTypeID { get { return Get<byte>("HolidayTypeID"); } set { Set("HolidayTypeID", value); } }
            public string HolidayTypeName { get { return Get<string>("HolidayTypeName"); } set { Set("HolidayTypeName", value); } }
            public bool IsSystemic { get { return Get<bool>("IsSystemic"); } set { Set("IsSystemic", value); } }
            public string Color { get { return Get<string>("Color"); } set { Set("Color", value); } }
            public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
            /// <summary>
            /// Description may be NULL because the insert and update calls below pass null through
            /// as DBNull.
            /// </summary>
            public bool IsDescriptionNull() { return IsNull("Description"); }
        }

        public class LawDataTable : TypedTable<LawRow>
        {
            /// <summary>
            /// Group is a reserved word in SQL, so GetLaws has to quote it as [Group].
            /// </summary>
            public LawDataTable()
                : base("Law", "LawID", typeof(int), "LawName", typeof(string), "DefaultValue", typeof(string), "ParentID", typeof(int), "LawTypeID", typeof(byte), "ControlTypeID", typeof(byte), "UnitTypeID", typeof(byte), "IsSystemic", typeof(bool), "IsPermanent", typeof(bool), "Group", typeof(int), "IsHourly", typeof(bool), "IsIrregular", typeof(bool), "IsOrdinary", typeof(bool), "Caption", typeof(string))
            {
            }
        }

        public class LawRow : TypedRow
        {
            public LawRow(DataRowBuilder builder) : base(builder) { }
            public int LawID { get { return Get<int>("LawID"); } set { Set("LawID", value); } }
            public string LawName { get { return Get<string>("LawName"); } set { Set("LawName", value); } }
            public string DefaultValue { get { return Get<string>("DefaultValue"); } set { Set("DefaultValue", value); } }
            public int ParentID { get { return Get<int>("ParentID"); } set { Set("ParentID", value); } }
            public byte LawTypeID { get { return Get<byte>("LawTypeID"); } set { Set("LawTypeID", value); } }
            public byte ControlTypeID { get { return Get<byte>("ControlTypeID"); } set { Set("ControlTypeID", value); } }
            public byte UnitTypeID { get { return Get<byte>("UnitTypeID"); } set { Set("UnitTypeID", value); } }
            public bool IsSystemic { get { return Get<bool>("IsSystemic"); } set { Set("IsSystemic", value); } }
            public bool IsPermanent { get { return Get<bool>("IsPermanent"); } set { Set("IsPermanent", value); } }
            public int Group { get { return Get<int>("Group"); } set { Set("Group", value); } }
            public bool IsHourly { get { return Get<bool>("IsHourly"); } set { Set("IsHourly", value); } }
            public bool IsIrregular { get { return Get<bool>("IsIrregular"); } set { Set("IsIrregular", value); } }
            public bool IsOrdinary { get { return Get<bool>("IsOrdinary"); } set { Set("IsOrdinary", value); } }
            public string Caption { get { return Get<string>("Caption"); } set { Set("Caption", value); } }
            /// <summary>
            /// ParentID, UnitTypeID and Group may be NULL; InsertLaw and UpdateLaw can write NULL
            /// to ParentID and UnitTypeID.
            /// </summary>
            public bool IsParentIDNull() { return IsNull("ParentID"); }
            public bool IsUnitTypeIDNull() { return IsNull("UnitTypeID"); }
            public bool IsGroupNull() { return IsNull("Group"); }
        }

        public class LawUnitTypeDataTable : TypedTable<LawUnitTypeRow>
        {
            public LawUnitTypeDataTable()
                : base("LawUnitType", "UnitTypeID", typeof(byte), "UnitTypeName", typeof(string), "IsTimeInterval", typeof(bool))
            {
            }
        }

        public class LawUnitTypeRow : TypedRow
        {
            public LawUnitTypeRow(DataRowBuilder builder) : base(builder) { }
            public byte UnitTypeID { get { return Get<byte>("UnitTypeID"); } set { Set("UnitTypeID", value); } }
            public string UnitTypeName { get { return Get<string>("UnitTypeName"); } set { Set("UnitTypeName", value); } }
            public bool IsTimeInterval { get { return Get<bool>("IsTimeInterval"); } set { Set("IsTimeInterval", value); } }
        }

        public class PositionDataTable : TypedTable<PositionRow>
        {
            /// <summary>
            /// Level is quoted as [Level] in GetPosition's SQL.
            /// </summary>
            public PositionDataTable()
                : base("Position", "PositionID", typeof(int), "ParentID", typeof(int), "PositionName", typeof(string), "Level", typeof(byte))
            {
            }
        }

        public class PositionRow : TypedRow
        {
            public PositionRow(DataRowBuilder builder) : base(builder) { }
            public int PositionID { get { return Get<int>("PositionID"); } set { Set("PositionID", value); } }
            public int ParentID { get { return Get<int>("ParentID"); } set { Set("ParentID", value); } }
            public string PositionName { get { return Get<string>("PositionName"); } set { Set("PositionName", value); } }
            public byte Level { get { return Get<byte>("Level"); } set { Set("Level", value); } }
            /// <summary>
            /// A root position has a NULL ParentID; GetRootPositionUserID and GetParentPosition
            /// rely on this.
            /// </summary>
            public bool IsParentIDNull() { return IsNull("ParentID"); }
        }

        public class WorkGroupProfileDataTable : TypedTable<WorkGroupProfileRow>
        {
            public WorkGroupProfileDataTable()
                : base("WorkGroupProfile", "WorkGroupProfileID", typeof(int), "WorkGroupID", typeof(int), "StartDate", typeof(DateTime))
            {
            }
        }

        public class WorkGroupProfileRow : TypedRow
        {
            public WorkGroupProfileRow(DataRowBuilder builder) : base(builder) { }
            public int WorkGroupProfileID { get { return Get<int>("WorkGroupProfileID"); } set { Set("WorkGroupProfileID", value); } }
            public int WorkGroupID { get { return Get<int>("WorkGroupID"); } set { Set("WorkGroupID", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
        }

        public class WorkTypeDataTable : TypedTable<WorkTypeRow>
        {
            public WorkTypeDataTable()
                : base("WorkType", "WorkTypeID", typeof(byte), "WorkTypeName", typeof(string), "Color", typeof(string))
            {
            }
        }

        public class WorkTypeRow : TypedRow
        {
            public WorkTypeRow(DataRowBuilder builder) : base(builder) { }
            public byte WorkTypeID { get { return Get<byte>("WorkTypeID"); } set { Set("WorkTypeID", value); } }
            public string WorkTypeName { get { return Get<string>("WorkTypeName"); } set { Set("WorkTypeName", value); } }
            public string Color { get { return Get<string>("Color"); } set { Set("Color", value); } }
        }

        public class UserFirstWorkGroupDataTable : TypedTable<UserFirstWorkGroupRow>
        {
            /// <summary>
            /// FirstDate is the first day to process again; EmploymentDate is the start of the
            /// user's earliest employment history.
            /// </summary>
            public UserFirstWorkGroupDataTable()
                : base("UserFirstWorkGroup", "UserID", typeof(int), "FirstDate", typeof(DateTime), "EmploymentDate", typeof(DateTime))
            {
            }
        }

        public class UserFirstWorkGroupRow : TypedRow
        {
            public UserFirstWorkGroupRow(DataRowBuilder builder) : base(builder) { }
            public int UserID { get { return Get<int>("UserID"); } set { Set("UserID", value); } }
            public DateTime FirstDate { get { return Get<DateTime>("FirstDate"); } set { Set("FirstDate", value); } }
            public DateTime EmploymentDate { get { return Get<DateTime>("EmploymentDate"); } set { Set("EmploymentDate", value); } }
        }
    }
}

namespace Minolin.Time.General.GeneralDataSetTableAdapters
{
    /// <summary>
    /// Each adapter method is one SQL statement or batch run with named parameters; an ID that
    /// matches no row gives an empty table, 0 rows affected or null.
    /// </summary>
    public class CityTableAdapter : TableAdapterBase
    {
        public GeneralDataSet.CityDataTable GetCitiesByProvinceID(int provinceID)
        {
            // Cities are returned in CityName order for the given province; a province with no
            // cities gives an empty table.
            return Fill(new GeneralDataSet.CityDataTable(), "SELECT CityID, CityName, ProvinceID FROM City WHERE ProvinceID = @ProvinceID ORDER BY CityName", "@ProvinceID", provinceID);
        }

        public int? GetCityDuplicate(string cityName, int? cityID, int provinceID)
        {
            // This counts other cities in the same province that have the same name. A null
            // cityID, as for a new city, counts all of them; a given ID leaves that city out, so
            // renaming city 7 to its own name gives 0.
            return Scalar<int?>("SELECT COUNT(*) FROM City WHERE CityName = @Name AND ProvinceID = @ProvinceID AND (@ID IS NULL OR CityID <> @ID)", "@Name", cityName, "@ProvinceID", provinceID, "@ID", cityID);
        }

        public object InsertCity(string cityName, int provinceID)
        {
            // SCOPE_IDENTITY in the same batch returns the identity of the row just inserted, and
            // the result comes back boxed as an int.
            return Scalar<int>("INSERT INTO City (CityName, ProvinceID) VALUES (@Name, @ProvinceID); SELECT CAST(SCOPE_IDENTITY() AS int)", "@Name", cityName, "@ProvinceID", provinceID);
        }

        public int Update(string cityName, int provinceID, int cityID)
        {
            // Returns the number of rows changed: 1 when the city exists, 0 otherwise.
            return Execute("UPDATE City SET CityName = @Name, ProvinceID = @ProvinceID WHERE CityID = @ID", "@Name", cityName, "@ProvinceID", provinceID, "@ID", cityID);
        }

        public int Delete(int cityID)
        {
            return Execute("DELETE FROM City WHERE CityID = @ID", "@ID", cityID);
        }
    }

    public class ProvinceTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// Provinces of one country in ProvinceName order; countryID is a byte, to match the
        /// column.
        /// </summary>
        public GeneralDataSet.ProvinceDataTable GetProvincesByCountryID(byte countryID)
        {
            return Fill(new GeneralDataSet.ProvinceDataTable(), "SELECT ProvinceID, ProvinceName, CountryID FROM Province WHERE CountryID = @CountryID ORDER BY ProvinceName", "@CountryID", countryID);
        }

        public int? GetProvinceDuplicate(string provinceName, int? provinceID, byte countryID)
        {
            // Same rule as the city check: names must be unique within a country, and a non-null
            // provinceID leaves that row out of the count.
            return Scalar<int?>("SELECT COUNT(*) FROM Province WHERE ProvinceName = @Name AND CountryID = @CountryID AND (@ID IS NULL OR ProvinceID <> @ID)", "@Name", provinceName, "@CountryID", countryID, "@ID", provinceID);
        }

        public object InsertProvince(string provinceName, byte countryID)
        {
            // Returns the new ProvinceID as a boxed int.
            return Scalar<int>("INSERT INTO Province (ProvinceName, CountryID) VALUES (@Name, @CountryID); SELECT CAST(SCOPE_IDENTITY() AS int)", "@Name", provinceName, "@CountryID", countryID);
        }

        public int Update(string provinceName, byte countryID, int provinceID)
        {
            return Execute("UPDATE Province SET ProvinceName = @Name, CountryID = @CountryID WHERE ProvinceID = @ID", "@Name", provinceName, "@CountryID", countryID, "@ID", provinceID);
        }

        public int Delete(int provinceID)
        {
            return Execute("DELETE FROM Province WHERE ProvinceID = @ID", "@ID", provinceID);
        }
    }

    public class CountryTableAdapter : TableAdapterBase
    {
        public GeneralDataSet.CountryDataTable GetCountries()
        {
            // Reads the whole table; no parameters are bound, since args is empty.
            return Fill(new GeneralDataSet.CountryDataTable(), "SELECT CountryID, CountryName FROM Country ORDER BY CountryName");
        }

        public int? GetCountryDuplicate(string countryName, int? countryID)
        {
            // Country names must be unique across the whole table; a null countryID counts every
            // row with that name.
            return Scalar<int?>("SELECT COUNT(*) FROM Country WHERE CountryName = @Name AND (@ID IS NULL OR CountryID <> @ID)", "@Name", countryName, "@ID", countryID);
        }

        public object InsertCountry(string countryName)
        {
            // The identity comes back as an int, although rows read CountryID as a byte.
            return Scalar<int>("INSERT INTO Country (CountryName) VALUES (@Name); SELECT CAST(SCOPE_IDENTITY() AS int)", "@Name", countryName);
        }

        public int Update(string countryName, int countryID)
        {
            return Execute("UPDATE Country SET CountryName = @Name WHERE CountryID = @ID", "@Name", countryName, "@ID", countryID);
        }

        public int Delete(int countryID)
        {
            return Execute("DELETE FROM Country WHERE CountryID = @ID", "@ID", countryID);
        }
    }

    public class EmploymentTypeTableAdapter : TableAdapterBase
    {
        public GeneralDataSet.EmploymentTypeDataTable GetEmploymentTypes()
        {
            // IsSystemic is read as a bool column.
            return Fill(new GeneralDataSet.EmploymentTypeDataTable(), "SELECT EmploymentTypeID, EmploymentTypeName, IsSystemic FROM EmploymentType");
        }

        public int? GetEmploymentTypeDuplicate(string employmentTypeName, int? employmentTypeID)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM EmploymentType WHERE EmploymentTypeName = @Name AND (@ID IS NULL OR EmploymentTypeID <> @ID)", "@Name", employmentTypeName, "@ID", employmentTypeID);
        }

        public object InsertEmploymentType(string employmentTypeName)
        {
            // A new employment type always starts with IsSystemic 0; only Update can set it to 1.
            return Scalar<int>("INSERT INTO EmploymentType (EmploymentTypeName, IsSystemic) VALUES (@Name, 0); SELECT CAST(SCOPE_IDENTITY() AS int)", "@Name", employmentTypeName);
        }

        public int Update(string employmentTypeName, bool isSystemic, byte employmentTypeID)
        {
            // Update writes the flag it is given, so a caller that only renames must pass the
            // current IsSystemic value.
            return Execute("UPDATE EmploymentType SET EmploymentTypeName = @Name, IsSystemic = @IsSystemic WHERE EmploymentTypeID = @ID", "@Name", employmentTypeName, "@IsSystemic", isSystemic, "@ID", employmentTypeID);
        }

        public int Delete(byte employmentTypeID)
        {
            return Execute("DELETE FROM EmploymentType WHERE EmploymentTypeID = @ID", "@ID", employmentTypeID);
        }
    }

    public class EmploymentTypeUsedCountTableAdapter : TableAdapterBase
    {
        public GeneralDataSet.EmploymentTypeUsedCountDataTable GetEmploymentTypesUsedCount()
        {
            // A correlated count per type, so a type with no EmploymentHistory rows gets 0 and
            // still appears in the result.
            return Fill(new GeneralDataSet.EmploymentTypeUsedCountDataTable(), "SELECT t.EmploymentTypeID, (SELECT COUNT(*) FROM EmploymentHistory h WHERE h.EmploymentTypeID = t.EmploymentTypeID) AS UsedCount FROM EmploymentType t");
        }
    }

    public class EmploymentHistoryTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The shared SELECT has TOP 1, so each query built on it returns at most one row, chosen
        /// by the ORDER BY the caller appends.
        /// </summary>
        private const string Select = "SELECT TOP 1 EmploymentHistoryID, UserID, EmploymentTypeID, StartDate, EndDate, ExpireDate FROM EmploymentHistory WHERE UserID = @UserID";

        public GeneralDataSet.EmploymentHistoryDataTable GetLastEmploymentHistory(int userID, DateTime date)
        {
            // The latest history starting on or before the date. For example, with histories
            // starting on day 10 and day 200 and a date of day 150, the day 10 row is returned. A
            // date before every start gives an empty table.
            return Fill(new GeneralDataSet.EmploymentHistoryDataTable(), Select + " AND StartDate <= @Date ORDER BY StartDate DESC", "@UserID", userID, "@Date", date);
        }

        public GeneralDataSet.EmploymentHistoryDataTable GetFirstEmploymentHistory(int userID)
        {
            // The earliest history by StartDate, or an empty table when the user has none.
            return Fill(new GeneralDataSet.EmploymentHistoryDataTable(), Select + " ORDER BY StartDate", "@UserID", userID);
        }
    }

    public class HolidayTypeTableAdapter : TableAdapterBase
    {
        public GeneralDataSet.HolidayTypeDataTable GetHolidayTypes()
        {
            return Fill(new GeneralDataSet.HolidayTypeDataTable(), "SELECT HolidayTypeID, HolidayTypeName, IsSystemic, Color, Description FROM HolidayType");
        }

        public int? GetHolidayTypeDuplicate(byte? holidayTypeID, string holidayTypeName)
        {
            // Unlike the other duplicate checks, the ID comes first here; a null ID counts every
            // type with that name.
            return Scalar<int?>("SELECT COUNT(*) FROM HolidayType WHERE HolidayTypeName = @Name AND (@ID IS NULL OR HolidayTypeID <> @ID)", "@Name", holidayTypeName, "@ID", holidayTypeID);
        }

        public object InsertHolidayType(string holidayTypeName, bool isSystemic, string color, string description)
        {
            // color and description may be null; both are stored as NULL.
            return Scalar<int>("INSERT INTO HolidayType (HolidayTypeName, IsSystemic, Color, Description) VALUES (@Name, @IsSystemic, @Color, @Description); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@Name", holidayTypeName, "@IsSystemic", isSystemic, "@Color", color, "@Description", description);
        }

        public int Update(string holidayTypeName, bool isSystemic, string color, string description, byte holidayTypeID)
        {
            // Every column is overwritten, so a null description clears the existing one.
            return Execute("UPDATE HolidayType SET HolidayTypeName = @Name, IsSystemic = @IsSystemic, Color = @Color, Description = @Description WHERE HolidayTypeID = @ID",
                "@Name", holidayTypeName, "@IsSystemic", isSystemic, "@Color", color, "@Description", description, "@ID", holidayTypeID);
        }

        public int Delete(byte holidayTypeID)
        {
            return Execute("DELETE FROM HolidayType WHERE HolidayTypeID = @ID", "@ID", holidayTypeID);
        }
    }

    public class LawTableAdapter : TableAdapterBase
    {
        public GeneralDataSet.LawDataTable GetLaws()
        {
            // All laws are read with every column the LawRow exposes, with Group quoted because it
            // is a reserved word.
            return Fill(new GeneralDataSet.LawDataTable(), "SELECT LawID, LawName, DefaultValue, ParentID, LawTypeID, ControlTypeID, UnitTypeID, IsSystemic, IsPermanent, [Group], IsHourly, IsIrregular, IsOrdinary, Caption FROM Law");
        }

        public int? GetLawDuplicate(string lawName, int? lawID, byte lawTypeID)
        {
            // Names only have to be unique within a LawTypeID, so the same name under two law
            // types counts as 0 here.
            return Scalar<int?>("SELECT COUNT(*) FROM Law WHERE LawName = @Name AND LawTypeID = @LawTypeID AND (@ID IS NULL OR LawID <> @ID)", "@Name", lawName, "@LawTypeID", lawTypeID, "@ID", lawID);
        }

        public object InsertLaw(string lawName, string defaultValue, int? parentID, byte lawTypeID, byte controlTypeID, byte? unitTypeID, bool isIrregular, string caption)
        {
            // Columns not listed here (IsSystemic, IsPermanent, Group, IsHourly, IsOrdinary) get
            // whatever the database supplies for an insert that omits them.
            return Scalar<int>("INSERT INTO Law (LawName, DefaultValue, ParentID, LawTypeID, ControlTypeID, UnitTypeID, IsIrregular, Caption) VALUES (@Name, @DefaultValue, @ParentID, @LawTypeID, @ControlTypeID, @UnitTypeID, @IsIrregular, @Caption); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "@Name", lawName, "@DefaultValue", defaultValue, "@ParentID", parentID, "@LawTypeID", lawTypeID, "@ControlTypeID", controlTypeID, "@UnitTypeID", unitTypeID, "@IsIrregular", isIrregular, "@Caption", caption);
        }

        public int UpdateLaw(string lawName, string defaultValue, int? parentID, byte lawTypeID, byte controlTypeID, byte? unitTypeID, string caption, int lawID)
        {
            // IsIrregular and the columns the insert leaves out are not changed by this update.
            return Execute("UPDATE Law SET LawName = @Name, DefaultValue = @DefaultValue, ParentID = @ParentID, LawTypeID = @LawTypeID, ControlTypeID = @ControlTypeID, UnitTypeID = @UnitTypeID, Caption = @Caption WHERE LawID = @ID",
                "@Name", lawName, "@DefaultValue", defaultValue, "@ParentID", parentID, "@LawTypeID", lawTypeID, "@ControlTypeID", controlTypeID, "@UnitTypeID", unitTypeID, "@Caption", caption, "@ID", lawID);
        }

        public int UpdateLawValue(string defaultValue, int lawID)
        {
            // Changes only the law's default value and leaves the rest of the row as it is.
            return Execute("UPDATE Law SET DefaultValue = @DefaultValue WHERE LawID = @ID", "@DefaultValue", defaultValue, "@ID", lawID);
        }

        public int DeleteLaw(int lawID)
        {
            // The WorkGroupProfileDetail rows for the law are deleted first, so none are left
            // pointing at it. The count from ExecuteNonQuery covers both statements; for example,
            // 3 detail rows and the law give 4.
            return Execute("DELETE FROM WorkGroupProfileDetail WHERE LawID = @ID; DELETE FROM Law WHERE LawID = @ID", "@ID", lawID);
        }
    }

    public class LawUnitTypeTableAdapter : TableAdapterBase
    {
        public GeneralDataSet.LawUnitTypeDataTable GetLawUnitTypes()
        {
            // The unit types a law's UnitTypeID refers to.
            return Fill(new GeneralDataSet.LawUnitTypeDataTable(), "SELECT UnitTypeID, UnitTypeName, IsTimeInterval FROM LawUnitType");
        }
    }

    public class PositionTableAdapter : TableAdapterBase
    {
        public GeneralDataSet.PositionDataTable GetPosition()
        {
            // Every position, including roots whose ParentID is NULL.
            return Fill(new GeneralDataSet.PositionDataTable(), "SELECT PositionID, ParentID, PositionName, [Level] FROM Position");
        }
    }

    public class WorkTypeTableAdapter : TableAdapterBase
    {
        public GeneralDataSet.WorkTypeDataTable GetWorkTypes()
        {
            // Reads the whole WorkType table with its colour column.
            return Fill(new GeneralDataSet.WorkTypeDataTable(), "SELECT WorkTypeID, WorkTypeName, Color FROM WorkType");
        }
    }

    public class WorkGroupProfileTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The first profile of every work group.
        /// </summary>
        public GeneralDataSet.WorkGroupProfileDataTable GetFirstWorkGroupProfiles()
        {
            // For each row, the subquery finds its group's earliest StartDate, and only rows on
            // that date are kept. If two profiles of a group share the earliest date, both are
            // returned.
            return Fill(new GeneralDataSet.WorkGroupProfileDataTable(), "SELECT p.WorkGroupProfileID, p.WorkGroupID, p.StartDate FROM WorkGroupProfile p"
                + " WHERE p.StartDate = (SELECT MIN(f.StartDate) FROM WorkGroupProfile f WHERE f.WorkGroupID = p.WorkGroupID)");
        }
    }

    public class WorkGroupProfileDetailTableAdapter : TableAdapterBase
    {
        public int InsertWorkGroupProfileDetail(int workGroupProfileID, int lawID, string value)
        {
            // Value is stored as text; a null value is stored as NULL. The method returns 1 for
            // the inserted row.
            return Execute("INSERT INTO WorkGroupProfileDetail (WorkGroupProfileID, LawID, Value) VALUES (@ProfileID, @LawID, @Value)", "@ProfileID", workGroupProfileID, "@LawID", lawID, "@Value", value);
        }
    }

    /// <summary>
    /// The users whose processed data a change invalidates, each with the first date to process
    /// again and the start of their employment.
    /// </summary>
    public class UserFirstWorkGroupTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// This fragment starts with a comma so that it follows FirstDate in the outer select list.
        /// </summary>
        private const string Employment = ", (SELECT MIN(h.StartDate) FROM EmploymentHistory h WHERE h.UserID = x.UserID) AS EmploymentDate";

        /// <summary>
        /// users must be a SELECT that yields UserID and FirstDate columns. It becomes derived
        /// table x, and the outer query drops users with no EmploymentHistory rows, so
        /// EmploymentDate is never NULL in the result. The args are bound as parameters of the
        /// combined statement.
        /// </summary>
        private GeneralDataSet.UserFirstWorkGroupDataTable Get(string users, params object[] args)
        {
            return Fill(new GeneralDataSet.UserFirstWorkGroupDataTable(), "SELECT x.UserID, x.FirstDate" + Employment + " FROM (" + users + ") x WHERE EXISTS (SELECT 1 FROM EmploymentHistory h WHERE h.UserID = x.UserID)", args);
        }

        public GeneralDataSet.UserFirstWorkGroupDataTable GetUsersFirstWorkGroupDate(int workGroupID, DateTime date, DateTime today)
        {
            // Members whose membership began by today and had not ended before date. FirstDate is
            // their earliest membership start, which can fall before date: a membership from day 5
            // and a date of day 30 give 5.
            return Get("SELECT UserID, MIN(StartDate) AS FirstDate FROM UserWorkGroup WHERE WorkGroupID = @WorkGroupID AND StartDate <= @Today AND (EndDate IS NULL OR EndDate >= @Date) GROUP BY UserID",
                "@WorkGroupID", workGroupID, "@Date", date, "@Today", today);
        }

        public GeneralDataSet.UserFirstWorkGroupDataTable GetUsersWorkGroupShiftDate(int shiftID)
        {
            // For each membership in a work group that has the shift, the later of the two start
            // dates is taken, then the minimum per user. For example, a shift from day 10 with a
            // user who joined on day 25 gives 25; if that user also has a membership from day 5,
            // the result is 10.
            return Get("SELECT uw.UserID, MIN(CASE WHEN ws.StartDate > uw.StartDate THEN ws.StartDate ELSE uw.StartDate END) AS FirstDate FROM WorkGroupShift ws"
                + " JOIN UserWorkGroup uw ON uw.WorkGroupID = ws.WorkGroupID WHERE ws.ShiftID = @ShiftID GROUP BY uw.UserID", "@ShiftID", shiftID);
        }

        public GeneralDataSet.UserFirstWorkGroupDataTable GetUsersShiftDate(int shiftID)
        {
            // Users given the shift directly, each with the earliest start of that assignment.
            return Get("SELECT UserID, MIN(StartDate) AS FirstDate FROM UserShift WHERE ShiftID = @ShiftID GROUP BY UserID", "@ShiftID", shiftID);
        }

        public GeneralDataSet.UserFirstWorkGroupDataTable GetRequestUsers(int requestID)
        {
            // One row at most: the request's user and the request's StartDate as the date to
            // process again.
            return Get("SELECT UserID, StartDate AS FirstDate FROM Request WHERE RequestID = @RequestID", "@RequestID", requestID);
        }

        public GeneralDataSet.UserFirstWorkGroupDataTable GetUsersFirstCalendarWorkGroupDate(DateTime date, DateTime today)
        {
            // Only work groups whose calendar covers date count. FirstDate is raised to date when
            // the membership started earlier: a membership from day 3 with a date of day 20 gives
            // 20, and one from day 25 gives 25.
            return Get("SELECT uw.UserID, MIN(CASE WHEN uw.StartDate > @Date THEN uw.StartDate ELSE @Date END) AS FirstDate FROM UserWorkGroup uw"
                + " JOIN WorkGroupCalendar wc ON wc.WorkGroupID = uw.WorkGroupID WHERE wc.StartDate <= @Date AND wc.EndDate >= @Date AND uw.StartDate <= @Today AND (uw.EndDate IS NULL OR uw.EndDate >= @Date) GROUP BY uw.UserID",
                "@Date", date, "@Today", today);
        }
    }

    /// <summary>
    /// The scalar queries and single-row statements on users, positions, tokens, licence counts
    /// and report outputs.
    /// </summary>
    public class UserUtil : TableAdapterBase
    {
        public int UpdateUserLocalSettings(string localSettings, int userID)
        {
            // Overwrites the stored settings text; null clears it.
            return Execute("UPDATE [User] SET LocalSettings = @LocalSettings WHERE UserID = @UserID", "@LocalSettings", localSettings, "@UserID", userID);
        }

        public int? GetPositionIDByUserID(int userID)
        {
            // Null both when there is no such user and when the user has no position, since Scalar
            // turns DBNull into null.
            return Scalar<int?>("SELECT PositionID FROM [User] WHERE UserID = @UserID", "@UserID", userID);
        }

        public int? GetUpperPositionUserID(int userID)
        {
            // A non-deleted user holding the parent of this user's position. Null when the user's
            // position is a root or nobody holds its parent.
            return Scalar<int?>("SELECT TOP 1 pu.UserID FROM [User] u JOIN Position p ON p.PositionID = u.PositionID JOIN [User] pu ON pu.PositionID = p.ParentID WHERE u.UserID = @UserID AND pu.IsDeleted = 0", "@UserID", userID);
        }

        public byte? GetRoleIDByUserID(int userID)
        {
            return Scalar<byte?>("SELECT RoleID FROM [User] WHERE UserID = @UserID", "@UserID", userID);
        }

        public int? GetUserIDByPersonelCode(string personelCode)
        {
            // Deleted users are ignored, so a code that belongs only to a deleted user gives null.
            return Scalar<int?>("SELECT UserID FROM [User] WHERE PersonelCode = @PersonelCode AND IsDeleted = 0", "@PersonelCode", personelCode);
        }

        public object GetUserIDByCardSerial(DateTime date, string cardSerial)
        {
            // Finds the user whose assignment of the card was valid on the date: assigned on or
            // before it and not yet expired. Returns null when there is none.
            return Scalar<object>("SELECT TOP 1 a.UserID FROM CardAssign a JOIN Card c ON c.CardID = a.CardID WHERE c.CardSerial = @CardSerial AND a.AssignDate <= @Date AND (a.ExpireDate IS NULL OR a.ExpireDate >= @Date)",
                "@CardSerial", cardSerial, "@Date", date);
        }

        /// <summary>
        /// The user when, on the date, they belong to a work group that the actor operates.
        /// </summary>
        public int? GetUserIDByRoleID2(int userID, int actorID, DateTime date)
        {
            // Membership counts on the date when it started by then and has no EndDate or ends on
            // or after the date.
            return Scalar<int?>("SELECT TOP 1 uw.UserID FROM UserWorkGroup uw JOIN OperatorWorkGroup o ON o.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = @UserID AND o.UserID = @ActorID AND uw.StartDate <= @Date AND (uw.EndDate IS NULL OR uw.EndDate >= @Date)",
                "@UserID", userID, "@ActorID", actorID, "@Date", date);
        }

        /// <summary>
        /// The user when their office is one the actor operates.
        /// </summary>
        public int? GetUserIDByRoleID3(int actorID, int userID)
        {
            return Scalar<int?>("SELECT TOP 1 u.UserID FROM [User] u JOIN OperatorOffice o ON o.OfficeID = u.OfficeID WHERE u.UserID = @UserID AND o.UserID = @ActorID", "@UserID", userID, "@ActorID", actorID);
        }

        /// <summary>
        /// The user when their office belongs to an organization the actor operates.
        /// </summary>
        public int? GetUserIDByRoleID4(int userID, int actorID)
        {
            return Scalar<int?>("SELECT TOP 1 u.UserID FROM [User] u JOIN Office f ON f.OfficeID = u.OfficeID JOIN OperatorOrganization o ON o.OrganizationID = f.OrganizationID WHERE u.UserID = @UserID AND o.UserID = @ActorID",
                "@UserID", userID, "@ActorID", actorID);
        }

        /// <summary>
        /// The number of child positions (0 for a leaf).
        /// </summary>
        public int? IsLeafPosition(int positionID)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM Position WHERE ParentID = @PositionID", "@PositionID", positionID);
        }

        public int SetUserDelete(int userID)
        {
            // Returns 1 when an active user was marked deleted, and 0 when the user was already
            // deleted or does not exist.
            return Execute("UPDATE [User] SET IsDeleted = 1 WHERE UserID = @UserID AND IsDeleted = 0", "@UserID", userID);
        }

        public object SetUserUndelete(string personelCode)
        {
            // OUTPUT returns the UserID of the restored row, or null when no deleted user has that
            // code. If several deleted rows share the code, all are restored and the first ID is
            // returned.
            return Scalar<object>("UPDATE [User] SET IsDeleted = 0 OUTPUT inserted.UserID WHERE PersonelCode = @PersonelCode AND IsDeleted = 1", "@PersonelCode", personelCode);
        }

        public bool? GetPositionState(int positionID, int userID)
        {
            // Null when the user does not hold that position.
            return Scalar<bool?>("SELECT p.IsActive FROM Position p JOIN [User] u ON u.PositionID = p.PositionID WHERE p.PositionID = @PositionID AND u.UserID = @UserID", "@PositionID", positionID, "@UserID", userID);
        }

        public int? GetFirstChildPostion(int positionID)
        {
            // The lowest-ID active child, or null for a leaf or a position whose children are all
            // inactive.
            return Scalar<int?>("SELECT TOP 1 PositionID FROM Position WHERE ParentID = @PositionID AND IsActive = 1 ORDER BY PositionID", "@PositionID", positionID);
        }

        public int UpdateUserPosition(int positionID, int userID)
        {
            return Execute("UPDATE [User] SET PositionID = @PositionID WHERE UserID = @UserID", "@PositionID", positionID, "@UserID", userID);
        }

        public int UpdateUserStatus(byte userStatusID, int userID)
        {
            return Execute("UPDATE [User] SET UserStatusID = @StatusID WHERE UserID = @UserID", "@StatusID", userStatusID, "@UserID", userID);
        }

        public int UpdatePassword(byte[] newPassword, int userID, byte[] oldPassword)
        {
            // The new password is written only when the stored bytes equal oldPassword, so a wrong
            // old password returns 0 rows changed.
            return Execute("UPDATE [User] SET Password = @NewPassword WHERE UserID = @UserID AND Password = @OldPassword", "@NewPassword", newPassword, "@UserID", userID, "@OldPassword", oldPassword);
        }

        public string GetUserPersonelCode(int userID)
        {
            return Scalar<string>("SELECT PersonelCode FROM [User] WHERE UserID = @UserID", "@UserID", userID);
        }

        public int UpdateUserPassword(byte[] password, int userID)
        {
            // Sets the password without checking the old one.
            return Execute("UPDATE [User] SET Password = @Password WHERE UserID = @UserID", "@Password", password, "@UserID", userID);
        }

        public int? GetLawRequestCount(byte lawTypeID, int lawSubTypeID)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM Request WHERE LawTypeID = @LawTypeID AND LawSubTypeID = @LawSubTypeID", "@LawTypeID", lawTypeID, "@LawSubTypeID", lawSubTypeID);
        }

        public int? GetFirstPersonelCodeLengthMoreThanLength(int length)
        {
            // Any user whose personnel code is longer than length, or null when none is.
            return Scalar<int?>("SELECT TOP 1 UserID FROM [User] WHERE LEN(PersonelCode) > @Length", "@Length", length);
        }

        /// <summary>
        /// 1 when the target user's position lies under the user's position, else 0.
        /// </summary>
        public int? GetUserUnderPosition(int userID, int targetUserID)
        {
            // The recursive CTE starts at the user's own position and keeps adding child
            // positions, giving the whole subtree. The count then finds the target inside it, with
            // the user themself left out. SQL Server stops a recursion deeper than 100 levels by
            // default.
            return Scalar<int?>("WITH Tree AS (SELECT p.PositionID FROM Position p JOIN [User] u ON u.PositionID = p.PositionID WHERE u.UserID = @UserID"
                + " UNION ALL SELECT c.PositionID FROM Position c JOIN Tree t ON c.ParentID = t.PositionID)"
                + " SELECT COUNT(*) FROM [User] u JOIN Tree t ON t.PositionID = u.PositionID WHERE u.UserID = @TargetUserID AND u.UserID <> @UserID",
                "@UserID", userID, "@TargetUserID", targetUserID);
        }

        public int? GetParentPosition(int positionID)
        {
            // Null for a root position or an unknown ID.
            return Scalar<int?>("SELECT ParentID FROM Position WHERE PositionID = @PositionID", "@PositionID", positionID);
        }

        public int? GetPositionUserCount(int positionID)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM [User] WHERE PositionID = @PositionID AND IsDeleted = 0", "@PositionID", positionID);
        }

        public int? GetRootPositionUserID()
        {
            // A non-deleted holder of any root position (ParentID NULL), or null.
            return Scalar<int?>("SELECT TOP 1 u.UserID FROM Position p JOIN [User] u ON u.PositionID = p.PositionID WHERE p.ParentID IS NULL AND u.IsDeleted = 0");
        }

        public byte? GetWorkYearStartDay(int workGroupID)
        {
            // The work year settings come from the organization that owns the work group.
            return Scalar<byte?>("SELECT o.WorkYearStartDay FROM WorkGroup w JOIN Organization o ON o.OrganizationID = w.OrganizationID WHERE w.WorkGroupID = @WorkGroupID", "@WorkGroupID", workGroupID);
        }

        public byte? GetWorkYearStartMonth(int workGroupID)
        {
            return Scalar<byte?>("SELECT o.WorkYearStartMonth FROM WorkGroup w JOIN Organization o ON o.OrganizationID = w.OrganizationID WHERE w.WorkGroupID = @WorkGroupID", "@WorkGroupID", workGroupID);
        }

        public byte? GetWorkYearStartDayByUser(int userID)
        {
            // Same setting reached from the user through their office's organization; null when
            // the user has no office.
            return Scalar<byte?>("SELECT o.WorkYearStartDay FROM [User] u JOIN Office f ON f.OfficeID = u.OfficeID JOIN Organization o ON o.OrganizationID = f.OrganizationID WHERE u.UserID = @UserID", "@UserID", userID);
        }

        public int? GetUserIDDelegatedToMe(int userID)
        {
            // A user from a DelegateOption row that names this user as DelegatedUserID.
            return Scalar<int?>("SELECT TOP 1 UserID FROM DelegateOption WHERE DelegatedUserID = @UserID", "@UserID", userID);
        }

        /// <summary>
        /// Records that the user's processed data from the date on is no longer valid.
        /// </summary>
        public int InvalidUserProcess(int userID, DateTime date)
        {
            // The earlier date is kept. With a stored day 20, a call with day 15 stores 15, while
            // a call with day 25 leaves 20. Returns 0 when the user does not exist.
            return Execute("UPDATE [User] SET InvalidProcessDate = CASE WHEN InvalidProcessDate IS NULL OR InvalidProcessDate > @Date THEN @Date ELSE InvalidProcessDate END WHERE UserID = @UserID",
                "@UserID", userID, "@Date", date);
        }

        public int? HasInvalidProcess(int userID, DateTime date)
        {
            // 1 when the stored invalid date is on or before date, otherwise 0; a NULL
            // InvalidProcessDate fails the comparison and counts as 0.
            return Scalar<int?>("SELECT COUNT(*) FROM [User] WHERE UserID = @UserID AND InvalidProcessDate <= @Date", "@UserID", userID, "@Date", date);
        }

        public byte? GetUserWorkGroupShiftType(DateTime fromDate, DateTime toDate, int userID)
        {
            // The latest membership that overlaps the range: it starts before toDate and has no
            // end or ends on or after fromDate. Null when no membership overlaps.
            return Scalar<byte?>("SELECT TOP 1 w.ShiftTypeID FROM UserWorkGroup uw JOIN WorkGroup w ON w.WorkGroupID = uw.WorkGroupID WHERE uw.UserID = @UserID AND uw.StartDate < @ToDate AND (uw.EndDate IS NULL OR uw.EndDate >= @FromDate) ORDER BY uw.StartDate DESC",
                "@UserID", userID, "@FromDate", fromDate, "@ToDate", toDate);
        }

        public int? GetUserCount()
        {
            // Counts active users, leaving out RoleID 5 (the administrator in UserRole's terms).
            return Scalar<int?>("SELECT COUNT(*) FROM [User] WHERE IsDeleted = 0 AND RoleID <> 5");
        }

        public int? GetOperatorCount(byte roleID)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM [User] WHERE IsDeleted = 0 AND RoleID = @RoleID", "@RoleID", roleID);
        }

        public int? GetWorkGroupCount()
        {
            return Scalar<int?>("SELECT COUNT(*) FROM WorkGroup");
        }

        public int? GetDeviceCount()
        {
            return Scalar<int?>("SELECT COUNT(*) FROM Device");
        }

        public int? GetCalendarCount(int year)
        {
            return Scalar<int?>("SELECT COUNT(*) FROM Calendar WHERE [Year] = @Year", "@Year", year);
        }

        public int? ValidateToken(byte[] token)
        {
            // The non-deleted user holding exactly this token value, or null.
            return Scalar<int?>("SELECT UserID FROM [User] WHERE Token = @Token AND IsDeleted = 0", "@Token", token);
        }

        public DateTime? GetUserLastCheckIn(int userID)
        {
            // Null for no user or no recorded check-in.
            return Scalar<DateTime?>("SELECT LastCheckIn FROM [User] WHERE UserID = @UserID", "@UserID", userID);
        }

        public int UpdateUserLastCheckIn(DateTime lastCheckIn, int userID)
        {
            return Execute("UPDATE [User] SET LastCheckIn = @LastCheckIn WHERE UserID = @UserID", "@LastCheckIn", lastCheckIn, "@UserID", userID);
        }

        public int? GetZoneIDByOfficeID(int officeID)
        {
            return Scalar<int?>("SELECT ZoneID FROM Office WHERE OfficeID = @OfficeID", "@OfficeID", officeID);
        }

        /// <summary>The built-in administrator (int.MinValue, no User row to hold rights) holds every right.</summary>
        public bool? GetGrantAccessByUserID(int userID, int accessID)
        {
            // For any other user the EXISTS query always returns a bit, so the result is true or
            // false and never null.
            return userID == int.MinValue ? true : Scalar<bool?>("SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM UserAccess WHERE UserID = @UserID AND AccessID = @AccessID) THEN 1 ELSE 0 END AS bit)", "@UserID", userID, "@AccessID", accessID);
        }

        public int InsertOutput(int outputID, string outputName, string formula, string description, byte? unitTypeID, int? parentOutputID)
        {
            // The OutputID is given by the caller, not generated; null unitTypeID and
            // parentOutputID are stored as NULL.
            return Execute("INSERT INTO [Output] (OutputID, OutputName, Formula, Description, UnitTypeID, ParentOutputID) VALUES (@ID, @Name, @Formula, @Description, @UnitTypeID, @ParentID)",
                "@ID", outputID, "@Name", outputName, "@Formula", formula, "@Description", description, "@UnitTypeID", unitTypeID, "@ParentID", parentOutputID);
        }

        public int UpdateOutputName(string outputName, int outputID)
        {
            return Execute("UPDATE [Output] SET OutputName = @Name WHERE OutputID = @ID", "@Name", outputName, "@ID", outputID);
        }

        public int DeleteOutput(int outputID)
        {
            return Execute("DELETE FROM [Output] WHERE OutputID = @ID", "@ID", outputID);
        }

        public int InsertReportOutput(int reportOutputID, int outputID, byte reportTypeID, int width, bool isHidden, byte format, bool isVisible, string fieldName, byte? sort, string caption)
        {
            // ReportOutputID is also given by the caller; a null sort is stored as NULL.
            return Execute("INSERT INTO ReportOutput (ReportOutputID, OutputID, ReportTypeID, Width, IsHidden, Format, IsVisible, FieldName, Sort, Caption) VALUES (@ID, @OutputID, @ReportTypeID, @Width, @IsHidden, @Format, @IsVisible, @FieldName, @Sort, @Caption)",
                "@ID", reportOutputID, "@OutputID", outputID, "@ReportTypeID", reportTypeID, "@Width", width, "@IsHidden", isHidden, "@Format", format, "@IsVisible", isVisible, "@FieldName", fieldName, "@Sort", sort, "@Caption", caption);
        }

        public int DeleteReportOutputID(int reportOutputID)
        {
            return Execute("DELETE FROM ReportOutput WHERE ReportOutputID = @ID", "@ID", reportOutputID);
        }

        public int DeleteTemplateOutputID(int reportOutputID)
        {
            // Removes every template detail row that uses the report output, and returns how many
            // were removed.
            return Execute("DELETE FROM ReportTemplateDetail WHERE ReportOutputID = @ID", "@ID", reportOutputID);
        }
    }
}
