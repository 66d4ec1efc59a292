/*
 * Describes data-contract entities for the client socket, and turns one traffic event into a
 * parameterized SQL Server insert through TransfferTemplate. GetCommand builds an INSERT … SELECT
 * text once from TableName and TransferFields and caches it in prvCommand. On every call it clears
 * and refills the parameters. Each value goes through ConvertType (column SqlDbType to .NET
 * TypeCode), ConvertData (boxed conversion, null to DBNull), Format (date/time template text) and
 * SetPading (fixed width) as the field asks. GetConnectionString supplies the matching connection
 * text separately. The remaining classes are plain serializable carriers with no behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Solmevel.Localization;
using System.Data.SqlClient;
using Solmevel;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.ClientSocket
{
    /// <summary>
    /// Holds one export target: the connection settings, the table, and the per-column mapping in
    /// TransferFields. Serializable both through [Serializable] and as a data contract. Only
    /// members marked [DataMember] travel through the data-contract serializer.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    public class TransfferTemplate
    {
        [DataMember]
        public bool IsEnable { get; set; }
        [DataMember]
        public bool AllTraffics { get; set; }
        [DataMember]
        public string TempalateName { get; set; }
        [DataMember]
        public string ServerName { get; set; }
        [DataMember]
        public string DataBaseName { get; set; }
        /// <summary>
        /// True makes GetConnectionString use integrated security and ignore UserName and Password.
        /// False uses those two as a SQL login.
        /// </summary>
        [DataMember]
        public bool IsAuthenticate { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Password { get; set; }
        /// <summary>
        /// Concatenated directly into the SQL text, both as the insert target and in the
        /// duplicate-count subquery. It is read only when the command text is first built.
        /// </summary>
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public List<int> DeviceIDs { get; set; }
        /// <summary>
        /// Each entry with a non-Nothing, non-zero Data becomes one column in the insert, in list
        /// order. The column name comes from FieldName.
        /// </summary>
        [DataMember]
        public List<FieldTransffer> TransferFields { get; set; }
        /// <summary>
        /// Searched by GetCommand whenever a field's Data is TrafficType, without a null check. It
        /// must be set when such a field exists.
        /// </summary>
        [DataMember]
        public List<TrafficTypeCode> TrafficTypeCodes { get; set; }
        /// <summary>
        /// GetCommand does not read this list. IdentificationType columns always receive the enum's
        /// numeric value.
        /// </summary>
        [DataMember]
        public List<IdentificationTypeCode> IdentificationTypeCodes { get; set; }
        /// <summary>
        /// Has no [DataMember], so it is left null after data-contract deserialization. GetCommand
        /// reads it through ?. for that reason.
        /// </summary>
        public List<TrafficTypeCustomCode> TrafficTypeCustomCodes { get; set; }
        /// <summary>
        /// Caches the built SqlCommand across GetCommand calls. [NonSerialized] keeps it out of
        /// binary serialization, so a deserialized template rebuilds it on first use.
        /// </summary>
        [NonSerialized]
        private SqlCommand prvCommand;

        /// <summary>
        /// Builds the connection string with SqlConnectionStringBuilder. Null server, database,
        /// user or password values are replaced with empty strings before assignment.
        /// </summary>
        public string GetConnectionString()
        {
            SqlConnectionStringBuilder _builder = new SqlConnectionStringBuilder();
            _builder.DataSource = ServerName ?? String.Empty;
            _builder.InitialCatalog = DataBaseName ?? String.Empty;
            if (IsAuthenticate)
            {
                _builder.IntegratedSecurity = true;
            }
            else
            {
                // PersistSecurityInfo true lets the password remain readable in an opened
                // connection's ConnectionString.
                _builder.PersistSecurityInfo = true;
                _builder.UserID = UserName ?? String.Empty;
                _builder.Password = Password ?? String.Empty;
            }
            return _builder.ConnectionString;
        }

        /// <summary>
        /// Returns true when at least one field mapping exists. TransferFields must not be null
        /// here.
        /// </summary>
        public bool ValidateCommand()
        {
            return TransferFields.Count > 0;
        }

        public SqlCommand GetCommand(string deviceName, long employeeCode, byte[] faceShot, TrafficType traffictype, IdentificationType identype, DateTime trafficDate, int trafficTypeCode, int? deviceCustomID, Logger logger)
        {
            // The SQL text is built only on the first call. Later edits to TableName or
            // TransferFields do not reach the cached command text; the parameter loop still reads
            // the current TransferFields.
            if (prvCommand == null)
            {
                StringBuilder _CommandInsert = new StringBuilder();
                _CommandInsert.Append("insert into " + TableName + "(");
                bool _first = true;
                foreach (FieldTransffer _item in TransferFields)
                {
                    // A field contributes a column only when Data is neither ColumnLog.Nothing nor
                    // the numeric value 0. The select list uses the same test, so columns and
                    // values stay aligned.
                    if (_item.Data != ColumnLog.Nothing && _item.Data != 0)
                    {
                        if (!_first)
                            _CommandInsert.Append(',');
                        else
                            _first = false;
                        _CommandInsert.Append(_item.FieldName);
                    }
                }

                // Each value is selected from a parameter and aliased to its column. Example:
                // FieldName "EmpNo" with Data EmployeeCode gives "@EmployeeCodeEmpNo as EmpNo".
                _CommandInsert.Append(") select ");
                _first = true;
                foreach (FieldTransffer _item in TransferFields)
                {
                    if (_item.Data != ColumnLog.Nothing && _item.Data != 0)
                    {
                        if (!_first)
                            _CommandInsert.Append(',');
                        else
                            _first = false;
                        // Parameter names are the source-kind prefix plus FieldName. The parameter
                        // loop below must produce exactly these names for every kind listed here.
                        switch (_item.Data)
                        {
                            case ColumnLog.DeviceName:
                                _CommandInsert.Append("@DeviceName" + _item.FieldName + " as " + _item.FieldName);
                                break;
                            case ColumnLog.DeviceCustomID:
                                _CommandInsert.Append("@DeviceCustomID" + _item.FieldName + " as " + _item.FieldName);
                                break;
                            case ColumnLog.EmployeeCode:
                                _CommandInsert.Append("@EmployeeCode" + _item.FieldName + " as " + _item.FieldName);
                                break;
                            case ColumnLog.ConstData:
                                _CommandInsert.Append("@ConstData" + _item.FieldName + " as " + _item.FieldName);
                                break;
                            case ColumnLog.FaceShot:
                                _CommandInsert.Append("@FaceShot" + _item.FieldName + " as " + _item.FieldName);
                                break;
                            case ColumnLog.IdentificationType:
                                _CommandInsert.Append("@IdentificationType" + _item.FieldName + " as " + _item.FieldName);
                                break;
                            case ColumnLog.TrafficType:
                                _CommandInsert.Append("@TrafficType" + _item.FieldName + " as " + _item.FieldName);
                                break;
                            case ColumnLog.CustomCodeID:
                                _CommandInsert.Append("@CustomCodeID" + _item.FieldName + " as " + _item.FieldName);
                                break;
                            case ColumnLog.TrafficDateTime:
                                _CommandInsert.Append("@TrafficDateTime" + _item.FieldName + " as " + _item.FieldName);
                                break;
                            case ColumnLog.ReciveDate:
                                _CommandInsert.Append("@ReciveDate" + _item.FieldName + " as " + _item.FieldName);
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Only fields whose Data is EmployeeCode or TrafficDateTime become equality tests,
                // joined with AND. These form the duplicate key, and the outer "where s.coun=0"
                // suppresses the insert when a matching row exists.
                _CommandInsert.Append(" from (select count(*) as coun From " + TableName + " Where ");
                _first = true;
                foreach (FieldTransffer _item in TransferFields)
                {
                    switch (_item.Data)
                    {
                        case ColumnLog.EmployeeCode:
                            if (!_first)
                                _CommandInsert.Append(" AND ");
                            _first = false;
                            _CommandInsert.Append(_item.FieldName + "=@EmployeeCode" + _item.FieldName);
                            break;
                        case ColumnLog.TrafficDateTime:
                            if (!_first)
                                _CommandInsert.Append(" AND ");
                            _first = false;
                            _CommandInsert.Append(_item.FieldName + "=@TrafficDateTime" + _item.FieldName);
                            break;
                    }
                }
                _CommandInsert.Append(") as s where s.coun=0");
                prvCommand = new SqlCommand(_CommandInsert.ToString());
            }
            // Clearing first lets the same parameter names be added again on every call without
            // duplicates.
            prvCommand.Parameters?.Clear();
            foreach (FieldTransffer _item in TransferFields)
            {
                // _type picks the .NET conversion, while _item.Type stays the parameter's
                // SqlDbType. A Char column maps to TypeCode.Char, so the String-only padding
                // branches below skip it.
                TypeCode _type = ConvertType(_item.Type);
                object _value = null;
                switch(_item.Data)
                {
                    case ColumnLog.DeviceName:
                        if (_type == TypeCode.String)
                        {
                            // String columns get the raw device name padded or cut to width; other
                            // column types go through ConvertData.
                            _value = SetPading(deviceName, _item);
                        }
                        else
                        {
                            _value = ConvertData(deviceName, _type);
                        }
                        prvCommand.Parameters.Add("@DeviceName"+_item.FieldName, _item.Type).Value = _value;
                        break;
                    case ColumnLog.EmployeeCode:
                        // The long code is converted first and then padded when the column is
                        // text. Example: 1234 with FullCharCount 6, FullChar '0', Direction true
                        // gives "001234".
                        _value = ConvertData(employeeCode, _type);
                        if (_type == TypeCode.String)
                        {
                            _value = SetPading(_value as string, _item);
                        }
                        prvCommand.Parameters.Add("@EmployeeCode" + _item.FieldName, _item.Type).Value = _value;
                        break;
                    case ColumnLog.FaceShot:
                        if (_type == TypeCode.String)
                        {
                            // Text columns receive the image as Base64.
                            _value = Convert.ToBase64String(faceShot);
                        }
                        else
                        {
                            // ConvertType maps Binary and VarBinary to TypeCode.Byte, so the
                            // SqlDbType is checked directly. That keeps the byte array from going
                            // to Convert.ToByte, and a null image becomes DBNull.
                            _value = (_item.Type == SqlDbType.Binary || _item.Type == SqlDbType.VarBinary) ? (faceShot ?? (object)DBNull.Value) : ConvertData(faceShot, _type);
                        }
                        prvCommand.Parameters.Add("@FaceShot" + _item.FieldName, _item.Type).Value = _value;
                        break;
                    case ColumnLog.IdentificationType:
                        if (_type == TypeCode.String)
                        {
                            _value = ((int)identype).ToString();
                        }
                        else
                        {
                            _value = ConvertData((int)identype, _type);
                        }
                        prvCommand.Parameters.Add("@IdentificationType" + _item.FieldName, _item.Type).Value = _value;
                        break;
                    case ColumnLog.TrafficDateTime:
                        // With a Format the time is rendered through the template. FullCharCount 0
                        // is passed as a null length. Without a Format the DateTime is passed
                        // as-is.
                        if (!String.IsNullOrEmpty(_item.Format))
                        {
                            _value = Format(trafficDate, _item.Format, _item.FullCharCount == 0 ? (int?)null : _item.FullCharCount, _type);
                            if (_type == TypeCode.String)
                            {
                                _value = SetPading(_value as string, _item);
                            }
                        }
                        else
                        {
                            _value = trafficDate;
                        }
                        // Every traffic-time parameter value is written to the supplied logger, so
                        // logger must not be null when such a field exists.
                        logger.AddLog(string.Format("@TrafficDateTime{0}={1}", _item.FieldName,_value));
                        prvCommand.Parameters.Add("@TrafficDateTime" + _item.FieldName, _item.Type).Value = _value;
                        break;
                    case ColumnLog.TrafficType:
                        // A configured mapping supplies the stored code text. Otherwise the enum's
                        // number is used as text, e.g. a value of 2 becomes "2".
                        TrafficTypeCode _TrafficTypeCode = TrafficTypeCodes.FirstOrDefault(n => n.type == traffictype);
                        if (_TrafficTypeCode!=null)
                        {
                            _value = _TrafficTypeCode.TypeCode;
                        }
                        else
                        {
                            _value = ((int)traffictype).ToString();
                        }
                        // For non-text columns the string is left as it is, for the parameter's
                        // SqlDbType to interpret.
                        if (_type == TypeCode.String)
                        {
                            _value = SetPading(_value as string, _item);
                        }
                        prvCommand.Parameters.Add("@TrafficType" + _item.FieldName, _item.Type).Value = _value;
                        break;
                    case ColumnLog.ConstData:
                        // The field's fixed ConstData text is converted to the column type. A null
                        // ConstData becomes DBNull.
                        _value = ConvertData(_item.ConstData, _type);
                        prvCommand.Parameters.Add("@ConstData" + _item.FieldName, _item.Type).Value = _value;
                        break;
                    case ColumnLog.ReciveDate:
                        if (!String.IsNullOrEmpty(_item.Format))
                        {
                            // Uses the local clock at the moment of the call, not a time from the
                            // device.
                            _value = Format(DateTime.Now, _item.Format, _item.FullCharCount == 0 ? (int?)null : _item.FullCharCount, _type);
                            if (_type == TypeCode.String)
                            {
                                _value = SetPading(_value as string, _item);
                            }
                        }
                        else
                        {
                            _value = DateTime.Now;
                        }
                        prvCommand.Parameters.Add("@ReciveDate" + _item.FieldName, _item.Type).Value = _value;
                        break;
                    case ColumnLog.CustomCodeID:
                        // Maps the numeric code through TrafficTypeCustomCodes when an entry
                        // matches. Otherwise the number itself is used.
                        TrafficTypeCustomCode _TrafficCustomType = TrafficTypeCustomCodes?.FirstOrDefault(n => n.type == trafficTypeCode);
                        if (_TrafficCustomType != null)
                        {
                            _value = _TrafficCustomType.TypeCode;
                        }
                        else
                        {
                            _value = trafficTypeCode;
                        }
                        _value=ConvertData(_value,_type);
                        if (_type == TypeCode.String)
                        {
                            _value = SetPading(_value as string, _item);
                        }
                        prvCommand.Parameters.Add("@CustomCodeID" + _item.FieldName, _item.Type).Value = _value;
                        break;
                    case ColumnLog.DeviceCustomID:
                        _value = ConvertData(deviceCustomID, _type);
                        // A null deviceCustomID has already become DBNull, so padding is applied
                        // only when a value was supplied.
                        if (_type == TypeCode.String && deviceCustomID != null)
                        {
                            _value = SetPading(_value as string, _item);
                        }
                        prvCommand.Parameters.Add("@DeviceCustomID" + _item.FieldName, _item.Type).Value = _value;
                        break;
                }
            }
            return prvCommand;
        }

        /// <summary>
        /// Case-sensitive literal patterns. "M" (month) and "m" (minute) differ only by case, and
        /// each longer form is applied before its shorter form so "yyyy" is not eaten as two "yy".
        /// </summary>
        static readonly Regex Day1 = new Regex("d");
        static readonly Regex Day2 = new Regex("dd");
        static readonly Regex Month1 = new Regex("M");
        static readonly Regex Month2 = new Regex("MM");
        static readonly Regex Year2 = new Regex("yy");
        static readonly Regex Year4 = new Regex("yyyy");
        static readonly Regex Hour1 = new Regex("H");
        static readonly Regex Hour2 = new Regex("HH");
        static readonly Regex Minute1 = new Regex("m");
        static readonly Regex Minute2 = new Regex("mm");
        static readonly Regex Minute3 = new Regex("mmm");
        /// <summary>
        /// Matches "mmm" followed by a width of 1 to 99, e.g. "mmm4". The width controls how many
        /// digits of the minutes-since-midnight count are written.
        /// </summary>
        static readonly Regex Minute31 = new Regex("mmm([1-9][0-9]?)");
        static readonly Regex Second1 = new Regex("s");
        static readonly Regex Second2 = new Regex("ss");

        /// <summary>
        /// Renders dateTime into a textual template by replacing date and time tokens in place,
        /// then converts the text to targetType. Example: "yyyyMMdd" on 15 March 2024 gives
        /// "20240315", returned as an int for Int32 targets. The length argument is accepted but
        /// not read.
        /// </summary>
        public static object Format(DateTime dateTime, string formatting, int? length, TypeCode targetType)
        {

            bool isGregorianFormat = false;
            // Keeps the untouched template, since the replacements below rewrite letters; "Time"
            // would lose its "m" to the minute value. The DateTime branch searches this copy.
            string _markers = formatting;
            if (!string.IsNullOrEmpty(formatting))
            {
                // Only a template starting with "{J}" or "{j}" selects the Shamsi calendar;
                // anything else uses Gregorian. A null or empty template also leaves this false,
                // but the callers in this file only pass non-empty text.
                isGregorianFormat = formatting.IndexOf("{J}") != 0 && formatting.IndexOf("{j}") != 0;
                if (formatting.Length > 3)
                {
                    // Strips a leading "{J}"/"{G}" prefix in either case. A template that is
                    // exactly the three prefix characters is left unstripped.
                    if (formatting.Substring(0, 3).ToLower() == "{j}" || formatting.Substring(0, 3).ToLower() == "{g}")
                    {
                        formatting = formatting.Substring(3);
                    }
                }
            }

            if (!isGregorianFormat)
            {
                // Year, month and day come from ShamsiDate.FromGregorian. Hours, minutes and
                // seconds below still come from dateTime, so both calendars share the time of day.
                ShamsiDate _date = ShamsiDate.FromGregorian(dateTime);
                formatting = Year4.Replace(formatting, _date.Year.ToString("D4"));
                // The two-digit year keeps the last two digits, e.g. 1403 gives "03", and a
                // one-digit year is left-padded, e.g. 5 gives "05".
                string _year = _date.Year.ToString();
                if (_year.Length > 2)
                    _year = _year.Substring(_year.Length - 2, 2);
                else if (_year.Length < 2)
                    _year = _year.PadLeft(2, '0');
                formatting = Year2.Replace(formatting, _year);
                formatting = Month2.Replace(formatting, _date.Month.ToString("D2"));
                formatting = Month1.Replace(formatting, _date.Month.ToString());
                formatting = Day2.Replace(formatting, _date.Day.ToString("D2"));
                formatting = Day1.Replace(formatting, _date.Day.ToString());
            }
            else
            {
                formatting = Year4.Replace(formatting, dateTime.Year.ToString("D4"));
                string _year = dateTime.Year.ToString();
                if (_year.Length > 2)
                    _year = _year.Substring(_year.Length - 2, 2);
                else if (_year.Length < 2)
                    _year = _year.PadLeft(2, '0');
                formatting = Year2.Replace(formatting, _year);
                formatting = Month2.Replace(formatting, dateTime.Month.ToString("D2"));
                formatting = Month1.Replace(formatting, dateTime.Month.ToString());
                formatting = Day2.Replace(formatting, dateTime.Day.ToString("D2"));
                formatting = Day1.Replace(formatting, dateTime.Day.ToString());
            }
            // HH is replaced before H so a two-letter token becomes one zero-padded value.
            formatting = Hour2.Replace(formatting, dateTime.Hour.ToString("D2"));
            formatting = Hour1.Replace(formatting, dateTime.Hour.ToString());

            string _tmp;
            // Minutes since midnight as text, e.g. 13:45 gives "825". This is used by the "mmm"
            // tokens.
            _tmp = ((int)dateTime.TimeOfDay.TotalMinutes).ToString();
            var _match = Minute31.Matches(formatting);
            int _shift = 0;
            // Matches were found on the string before any splice, so _shift tracks the accumulated
            // length change. Example: "mmm2" (4 chars) replaced by "25" leaves _shift at -2 for
            // later matches.
            foreach (Match _item in _match)
            {
                var _charCount = int.Parse(_item.Groups[1].Value);
                string _value;
                // Longer counts keep their last digits and shorter ones are left-padded with
                // zeros. At 13:45, "mmm2" gives "25" and "mmm4" gives "0825".
                if (_tmp.Length > _charCount)
                    _value = _tmp.Substring(_tmp.Length - _charCount, _charCount);
                else if (_tmp.Length < _charCount)
                    _value = _tmp.PadLeft(_charCount, '0');
                else
                    _value = _tmp;
                formatting = formatting.Substring(0, (_item.Index + _shift)) + _value + formatting.Substring(_item.Index + _shift + _item.Length);
                _shift = _shift - _item.Length + _value.Length;
            }
            // Any bare "mmm" left gets the unpadded minute count before "mm" and "m" are handled.
            formatting = Minute3.Replace(formatting, _tmp);
            formatting = Minute2.Replace(formatting, dateTime.Minute.ToString("D2"));
            formatting = Minute1.Replace(formatting, dateTime.Minute.ToString());
            formatting = Second2.Replace(formatting, dateTime.Second.ToString("D2"));
            formatting = Second1.Replace(formatting, dateTime.Second.ToString());

            // Numeric targets parse the rendered text, so the template must leave only digits,
            // e.g. "HHmm" gives 1345. Char and String return the text.
            switch (targetType)
            {
                case TypeCode.SByte:
                    return SByte.Parse(formatting);
                case TypeCode.Byte:
                    return Byte.Parse(formatting);
                case TypeCode.Int16:
                    return Int16.Parse(formatting);
                case TypeCode.UInt16:
                    return UInt16.Parse(formatting);
                case TypeCode.Int32:
                    return Int32.Parse(formatting);
                case TypeCode.UInt32:
                    return UInt32.Parse(formatting);
                case TypeCode.Int64:
                    return Int64.Parse(formatting);
                case TypeCode.UInt64:
                    return UInt64.Parse(formatting);
                case TypeCode.Char:
                    return formatting;
                case TypeCode.String:
                    return formatting;
                case TypeCode.Decimal:
                    return Decimal.Parse(formatting);
                case TypeCode.DateTime:
                    // For DateTime targets the format text is only searched for a marker. The
                    // value returned is built from the original dateTime, not parsed from the
                    // text.
                    if (_markers.IndexOf("Date") >= 0)
                        return dateTime.Date;
                    else if (_markers.IndexOf("Time") >= 0)
                        return dateTime.TimeOfDay;
                    else
                        return dateTime;
                // Types not listed throw, including Boolean and Double; ConvertType yields Double
                // for Float and Real columns.
                default:
                    throw new InvalidOperationException(String.Format("Can not convert to '{0}' Type", targetType));
            }
        }

        /// <summary>
        /// Maps a column's SqlDbType to the TypeCode that drives ConvertData, SetPading and Format.
        /// Unlisted types fall back to Object.
        /// </summary>
        public static TypeCode ConvertType(SqlDbType type)
        {
            switch (type)
            {
                case SqlDbType.BigInt:
                    return TypeCode.Int64;
                // Binary, VarBinary and TinyInt all map to Byte. GetCommand checks the SqlDbType
                // itself for image data because of this.
                case SqlDbType.Binary:
                    return TypeCode.Byte;
                case SqlDbType.Bit:
                    return TypeCode.Boolean;
                case SqlDbType.Char:
                    return TypeCode.Char;
                case SqlDbType.DateTime:
                    return TypeCode.DateTime;
                case SqlDbType.Decimal:
                    return TypeCode.Decimal;
                case SqlDbType.Float:
                    return TypeCode.Double;
                // Object results make ConvertData return the value unchanged, leaving conversion
                // to the parameter.
                case SqlDbType.Image:
                    return TypeCode.Object;
                case SqlDbType.Int:
                    return TypeCode.Int32;
                case SqlDbType.Money:
                    return TypeCode.Decimal;
                case SqlDbType.NChar:
                    return TypeCode.String;
                case SqlDbType.NText:
                    return TypeCode.String;
                case SqlDbType.NVarChar:
                    return TypeCode.String;
                case SqlDbType.Real:
                    return TypeCode.Double;
                case SqlDbType.UniqueIdentifier:
                    return TypeCode.Object;
                case SqlDbType.SmallDateTime:
                    return TypeCode.DateTime;
                case SqlDbType.SmallInt:
                    return TypeCode.Int16;
                case SqlDbType.SmallMoney:
                    return TypeCode.Decimal;
                case SqlDbType.Text:
                    return TypeCode.String;
                case SqlDbType.Timestamp:
                    return TypeCode.String;
                case SqlDbType.TinyInt:
                    return TypeCode.Byte;
                case SqlDbType.VarBinary:
                    return TypeCode.Byte;
                case SqlDbType.VarChar:
                    return TypeCode.String;
                case SqlDbType.Variant:
                    return TypeCode.Object;
                case SqlDbType.Xml:
                    return TypeCode.String;
                case SqlDbType.Udt:
                    return TypeCode.String;
                case SqlDbType.Structured:
                    return TypeCode.String;
                case SqlDbType.Date:
                    return TypeCode.DateTime;
                case SqlDbType.Time:
                    return TypeCode.DateTime;
                case SqlDbType.DateTime2:
                    return TypeCode.DateTime;
                case SqlDbType.DateTimeOffset:
                    return TypeCode.DateTime;
                default:
                    return TypeCode.Object;
            }
        }

        /// <summary>
        /// Converts a boxed value with the matching Convert.ToX call. For example, a long 42 with
        /// TypeCode.String gives "42".
        /// </summary>
        public static object ConvertData(object data, TypeCode convertType)
        {
            // A null input becomes DBNull.Value so the parameter is sent as SQL NULL.
            if (data == null)
                return DBNull.Value;
            switch (convertType)
            {
                case TypeCode.Boolean:
                    return Convert.ToBoolean(data);
                case TypeCode.Char:
                    return Convert.ToChar(data);
                case TypeCode.SByte:
                    return Convert.ToSByte(data);
                case TypeCode.Byte:
                    return Convert.ToByte(data);
                case TypeCode.Int16:
                    return Convert.ToInt16(data);
                case TypeCode.UInt16:
                    return Convert.ToUInt16(data);
                case TypeCode.Int32:
                    return Convert.ToInt32(data);
                case TypeCode.UInt32:
                    return Convert.ToUInt32(data);
                case TypeCode.Int64:
                    return Convert.ToInt64(data);
                case TypeCode.UInt64:
                    return Convert.ToUInt64(data);
                case TypeCode.Single:
                    return Convert.ToSingle(data);
                case TypeCode.Double:
                    return Convert.ToDouble(data);
                case TypeCode.Decimal:
                    return Convert.ToDecimal(data);
                case TypeCode.DateTime:
                    return Convert.ToDateTime(data);
                case TypeCode.String:
                    return Convert.ToString(data);
            }
            // Object, DBNull, Empty and any other unlisted TypeCode pass the value through
            // unchanged.
            return data;
        }

        /// <summary>
        /// Forces value to exactly FullCharCount characters; a count of 0 leaves it unchanged.
        /// Example with count 5 and '0': Direction true turns "42" into "00042" and "1234567" into
        /// "12345". Direction false gives "42000" and "34567".
        /// </summary>
        public static string SetPading(string value, FieldTransffer field)
        {
            if (field.FullCharCount != 0)
            {
                // Padding reads FullChar.Value, so FullChar must be set whenever a value can be
                // shorter than the width. value must not be null while a width is set.
                if (value.Length < field.FullCharCount)
                {
                    if (field.Direction)
                    {
                        value = value.PadLeft(field.FullCharCount, field.FullChar.Value);
                    }
                    else
                    {
                        value = value.PadRight(field.FullCharCount, field.FullChar.Value);
                    }
                }
                else
                {
                    // Direction true pads on the left but keeps the leading characters when
                    // cutting. False pads on the right and keeps the trailing characters. Equal
                    // lengths come back unchanged.
                    if (field.Direction)
                    {
                        value = value.Substring(0, field.FullCharCount);
                    }
                    else
                    {
                        value = value.Substring(value.Length - field.FullCharCount, field.FullCharCount);
                    }
                }
            }
            return value;
        }
    }
    /// <summary>
    /// Describes one target column: its name, SQL type, source of data and text shaping. GetCommand
    /// turns each instance into a column and a parameter.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    public class FieldTransffer
    {
        /// <summary>
        /// Used both as the SQL column name and as the suffix of the parameter name, so it must be
        /// unique within a template.
        /// </summary>
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public SqlDbType Type { get; set; }
        [DataMember]
        public ColumnLog Data { get; set; }
        /// <summary>
        /// Date/time template passed to Format for TrafficDateTime and ReciveDate fields. Null or
        /// empty passes the raw DateTime.
        /// </summary>
        [DataMember]
        public string Format { get; set; }
        /// <summary>
        /// Target width for SetPading, limited to 0–255 by its byte type. 0 disables padding and
        /// cutting, and Format receives it as a null length.
        /// </summary>
        [DataMember]
        public byte FullCharCount { get; set; }
        [DataMember]
        public char? FullChar { get; set; }
        [DataMember]
        public bool Direction { get; set; }
        [DataMember]
        public string ConstData { get; set; }
    }
    /// <summary>
    /// Maps a TrafficType enum value to the text GetCommand writes instead of its number.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    public class TrafficTypeCode
    {
        [DataMember]
        public TrafficType type { get; set; }
        [DataMember]
        public string TypeCode { get; set; }
    }
    [Serializable]
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    public class IdentificationTypeCode
    {
        [DataMember]
        public IdentificationType type { get; set; }
        [DataMember]
        public string TypeCode { get; set; }
    }
    /// <summary>
    /// Maps a numeric custom traffic code to replacement text for CustomCodeID columns. Lookup uses
    /// the first entry whose type matches.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    public class TrafficTypeCustomCode
    {
        [DataMember]
        public int type { get; set; }
        [DataMember]
        public string TypeCode { get; set; }
    }
    /// <summary>
    /// Carries data-contract fields only; unlike the classes above it has no [Serializable].
    /// </summary>
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    public class TerminalIdentificationInfo
    {
        [DataMember]
        public byte[] Image { get; set; }
        [DataMember]
        public byte Quality { get; set; }
        [DataMember]
        public IdentificationInfo IdentificationInfo { get; set; }
        [DataMember]
        public byte[] StateData { get; set; }
    }
    /// <summary>
    /// Serializable carrier of a count, a size and a list of Sector entries. No code here reads
    /// them.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    public class CardPattern
    {
        [DataMember]
        public byte FingerPrintCount { get; set; }
        [DataMember]
        public byte CardSize { get; set; }
        [DataMember]
        public List<Sector> Sectors { get; set; }
    }
    /// <summary>
    /// Serializable record of a sector number, a key type and the key bytes. No code here
    /// interprets them.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    public class Sector
    {
        [DataMember]
        public byte SectorNumber { get; set; }
        [DataMember]
        public byte KeyType { get; set; }
        [DataMember]
        public byte[] KeyValue { get; set; }
    }
    /// <summary>
    /// All members except CanBeCancel are nullable, so a message can leave any of them unset.
    /// </summary>
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    public class ProgressWork
    {
        [DataMember]
        public int? MethodID { get; set; }
        [DataMember]
        public int? DeviceID { get; set; }
        [DataMember]
        public float? Percent { get; set; }
        [DataMember]
        public Result? Result { get; set; }
        [DataMember]
        public bool CanBeCancel { get; set; }
    }
    /// <summary>
    /// The KnownType attributes register the two list types with the data-contract serializer.
    /// </summary>
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    [KnownType(typeof(List<SettingItem>))]
    [KnownType(typeof(List<SettingCategory>))]
    public class SettingInfo
    {
        [DataMember]
        public string UniqueDeviceType { get; set; }
        [DataMember]
        public List<SettingCategory> SettingCategorys { get; set; }
        [DataMember]
        public List<SettingItem> SettingItems { get; set; }
    }
    /// <summary>
    /// MaxValue, MinValue, RegularExpression and DefaultValue are carried as data only; nothing in
    /// this file checks a value against them.
    /// </summary>
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    [KnownType(typeof(List<SettingValue>))]
    public class SettingItem
    {
        [DataMember]
        public string UniqueName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public SettingType SettingType { get; set; }
        [DataMember]
        public ActionType ActionType { get; set; }
        [DataMember]
        public int CategoryID { get; set; }
        [DataMember]
        public bool IsSampleData { get; set; }
        [DataMember]
        public int? MaxValue { get; set; }
        [DataMember]
        public int? MinValue { get; set; }
        [DataMember]
        public string RegularExpression { get; set; }
        [DataMember]
        public string DefaultValue { get; set; }
        [DataMember]
        public List<SettingValue> SettingValues { get; set; }
    }
    /// <summary>
    /// SubCategory holds further SettingCategory instances, forming a tree of arbitrary depth.
    /// </summary>
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    [KnownType(typeof(List<SettingCategory>))]
    public class SettingCategory
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsData { get; set; }
        [DataMember]
        public List<SettingCategory> SubCategory { get; set; }
    }
    /// <summary>
    /// Value is typed object, so whatever runtime type it holds must be one the data-contract
    /// serializer knows in order to round-trip.
    /// </summary>
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    public class SettingValue
    {
        [DataMember]
        public object Value { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
    /// <summary>
    /// Plain data-contract carrier of license details; nothing in this file evaluates DeviceTypes
    /// or Limitation.
    /// </summary>
    [DataContract(Namespace = "http://www.devices.example/deviceconsole/clientsocket/entities")]
    public class LicenseInfo
    {
        [DataMember]
        public string Discription { get; set; }
        [DataMember]
        public int[] DeviceTypes { get; set; }
        [DataMember]
        public bool HaveLicense { get; set; }
        [DataMember]
        public int Limitation { get; set; }
    }
}
