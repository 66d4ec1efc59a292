/*
 * Declares plain data-holding types for reports, with auto-properties only and no behaviour or
 * validation. A Report pairs a DataTable with a list of ReportTemplateDetail entries and a flag.
 * ReportTemplate extends ReportTemplateInfo with a user, its TemplateOutput entries and an
 * ExportTemplate, so any code that takes a ReportTemplateInfo also accepts a full template. List,
 * string and object properties start as null because nothing here initializes them.
 */
using Minolin.Common;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Process;
using Minolin.Time.Setting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Data.SqlClient;

namespace Minolin.Time.Report
{
    public class Report
    {
        public DataTable Data { get; set; }
        /// <summary>
        /// Starts as null, so a caller must assign a list before adding entries.
        /// </summary>
        public List<ReportTemplateDetail> ReportTemplateDetails { get; set; }
        public bool HasInvalidProcess { get; set; }
    }

    #region ReportTemplateDetail
    public class ReportTemplateDetail
    {
        public string ResourceName { get; set; }
        public bool HasSum { get; set; }
        /// <summary>
        /// Being a byte, Sequence can hold only 0 to 255.
        /// </summary>
        public byte Sequence { get; set; }
        public double Width { get; set; }
        public double FontSize { get; set; }
        public string Caption { get; set; }
        public string ClrType { get; set; }
        public string ColumnName { get; set; }
        /// <summary>
        /// Nullable, so an unset value (null) stays distinct from a stored 0.
        /// </summary>
        public byte? Formatting { get; set; }
        public bool IsVerticalColumn { get; set; }
        public bool IsSorted { get; set; }
        public int OutputID { get; set; }
        public bool IsDescend { get; set; }
        public byte? FieldWidth { get; set; }
    }
    #endregion ReportTemplateDetail

    #region ReportCondition
    public class ReportCondition
    {
        public int OutputID { get; set; }
        /// <summary>
        /// Typed as object, so value types stored here are boxed and must be unboxed to their exact
        /// type; a boxed int cannot be unboxed directly as a long.
        /// </summary>
        public object ConditionValue { get; set; }
        public ConditionType Type { get; set; }

    }
    #endregion ReportCondition

    #region User

    public class ReportUser
    {
        public string FullName { get; set; }
        public int UserID { get; set; }
        public string PersonelCode { get; set; }

    }
    #endregion User

    #region ReportInfo
    public class ReportInfo
    {
        public int ReportID { get; set; }
        public string ReportName { get; set; }
    }
    #endregion

    #region TemplateOutputInfo
    public class TemplateOutputInfo
    {
        public int ReportOutputID { get; set; }
        public string OutputCaption { get; set; }
    }
    #endregion


    #region TemplateOutput
    public class TemplateOutput
    {
        /// <summary>
        /// Nullable, unlike ReportOutputID in TemplateOutputInfo; reading .Value while it is null
        /// throws InvalidOperationException.
        /// </summary>
        public int? ReportOutputID { get; set; }
        public string OutputCaption { get; set; }
        public int? OutputID { get; set; }
        public byte Sequence { get; set; }
        /// <summary>
        /// Width and Size are float here but double in ReportTemplateDetail: float converts to
        /// double implicitly, while the reverse needs an explicit cast and can lose precision.
        /// </summary>
        public float Width { get; set; }
        public float Size { get; set; }
        public bool Mandatory { get; set; }
        public bool IsSorted { get; set; }
        public bool IsDescend { get; set; }
        public bool IsVerticalColumn { get; set; }
        public byte? FieldWidth { get; set; }
        public bool IsExport { get; set; }
        public bool WithoutZeroValue { get; set; }
        public int? OutputTypeID { get; set; }
    }
    #endregion TemplateOutput

    #region ReportTemplateInfo
    public class ReportTemplateInfo
    {
        public int ReportTemplateID { get; set; }
        public string ReportTemplateName { get; set; }
        public int Count { get; set; }
        public bool IsPortrait { get; set; }
        public int ReportID { get; set; }
        public bool ShowTrafficType { get; set; }
    }
    #endregion ReportTemplateInfo

    #region ReportTemplate
    /// <summary>
    /// Inherits every ReportTemplateInfo property and adds the user, the outputs and the export
    /// settings.
    /// </summary>
    public class ReportTemplate : ReportTemplateInfo
    {
        public int UserID { get; set; }
        /// <summary>
        /// Null until assigned, like ExportTemplate below.
        /// </summary>
        public List<TemplateOutput> TemplateOutputs { get; set; }
        public ExportTemplate ExportTemplate { get; set; }
    }
    #endregion ReportTemplate

    #region ExportTemplate
    public class ExportTemplate
    {
        public int ExportTemplateID { get; set; }
        public string FieldSeparator { get; set; }
        public string RecordSeparator { get; set; }
        public string PaddingChar { get; set; }
        /// <summary>
        /// A nullable bool has three states: true, false, and null for unset.
        /// </summary>
        public bool? PaddingType { get; set; }
        public byte? DateFormatTypeID { get; set; }
        public byte? TimeFormatTypeID { get; set; }

    }
    #endregion ExportTemplate

    /// <summary>
    /// Every numeric field is a non-nullable int that defaults to 0, so a value that was never set
    /// reads as 0 rather than as missing.
    /// </summary>
    public class DbfExport
    {
        public string CardNo { get; set; }
        public string FullName { get; set; }
        public int PresenceDays { get; set; }
        public int PresenceMinutes { get; set; }
        public int LackWorkingMinutes { get; set; }
        public int HolidayOverWorkingMinutes { get; set; }
        public int OverWorkingMinutes { get; set; }
        public int VacationMinutes { get; set; }
        public int VacationDays { get; set; }
        public int MissionTimes { get; set; }
        public int AbsenceMinutes { get; set; }
    }
}
