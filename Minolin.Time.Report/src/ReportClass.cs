/*
 * Serves the report screens: it lists reports and their templates, loads, saves and removes a
 * template with its columns and export settings, and builds a report's data table. Reads go
 * through the typed table adapters and turn each row into a model object. Any exception is logged
 * and turned into an empty list, a null or a failed Result, so callers never see it. Saves run
 * through SaveTemplate, which opens one connection and one transaction and hands them to the
 * detail and export adapters. The template, its columns, its export settings and the log entry
 * therefore commit or roll back together. GetReport picks the data source by the template's
 * ReportID, and the request report keeps only the people GetUsers returns for the actor's role.
 */
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.Report.ReportDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Minolin.Time.Report
{
    /// <summary>
    /// Report templates (the columns a report shows, their layout and export settings) and the
    /// report data itself: the cardex, group and monthly reports (2, 6, 7) come from CardexReport,
    /// the denotative report (5) from ShiftItemReport, the request report (8) from the requests.
    /// Any other report has no data (Data null).
    /// </summary>
    public static class ReportClass
    {
        /// <summary>
        /// Each report as ID and name, ordered by ID. An empty list means either that there are no
        /// reports or that the query failed, which is only logged.
        /// </summary>
        public static List<ReportInfo> GetReportInfos()
        {
            try
            {
                return new ReportTableAdapter().GetReports().Select(n => new ReportInfo { ReportID = n.ReportID, ReportName = n.ReportName }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetReportInfos :", exception);
                return new List<ReportInfo>();
            }
        }

        /// <summary>
        /// All templates ordered by name, each with Count, the number of its column rows.
        /// </summary>
        public static List<ReportTemplateInfo> GetReportTemplateInfos()
        {
            return GetTemplateInfos(adapter => adapter.GetReportTemplates());
        }

        /// <summary>
        /// The templates of one report, ordered by name; the list is empty when the query fails.
        /// </summary>
        public static List<ReportTemplateInfo> GetReportTemplateInfoByReport(int reportID)
        {
            return GetTemplateInfos(adapter => adapter.GetReportTemplatesByReportID(reportID));
        }

        /// <summary>
        /// The template with its columns and export settings; null when there is none or the
        /// query fails.
        /// </summary>
        public static ReportTemplate GetReportTemplate(int reportTemplateID)
        {
            try
            {
                // The query filters by template ID, so FirstOrDefault yields that template's row
                // or null.
                var row = new ReportTemplateTableAdapter().GetReportTemplate(reportTemplateID).FirstOrDefault();
                if (row == null)
                    return null;
                // Columns come in Sequence order. GetExportTemplate catches its own errors, so a
                // failed export read leaves ExportTemplate null while the template is still
                // returned.
                var template = new ReportTemplate
                {
                    UserID = row.UserID,
                    TemplateOutputs = new TemplateOutputTableAdapter().GetTemplateOutputs(reportTemplateID).Select(ToTemplateOutput).ToList(),
                    ExportTemplate = GetExportTemplate(reportTemplateID)
                };
                // Fills the fields shared with ReportTemplateInfo after the initializer. UserID is
                // the template's owner, since AddReportTemplate stores the actor there.
                CopyInfo(row, template);
                return template;
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetReportTemplate :", exception);
                return null;
            }
        }

        public static Result AddReportTemplate(ReportTemplate reportTemplate, int actorID)
        {
            // The insert stores actorID as the template's owner and returns the new identity.
            // SaveTemplate then uses that ID for the columns, the export settings and the log
            // entry.
            return SaveTemplate(reportTemplate, actorID, LogAction.Insert, (templateAdapter, transaction) =>
                templateAdapter.InsertReportTemplate(reportTemplate.ReportTemplateName, reportTemplate.ReportID, actorID, reportTemplate.IsPortrait, reportTemplate.ShowTrafficType));
        }

        /// <summary>
        /// Saves the template's name and layout and replaces its columns and export settings.
        /// </summary>
        public static Result EditReportTemplate(ReportTemplate reportTemplate, int actorID)
        {
            return SaveTemplate(reportTemplate, actorID, LogAction.Update, (templateAdapter, transaction) =>
            {
                // No updated row means there is no template with that ID; returning 0 makes
                // SaveTemplate roll back and report OperationFailed. The update never changes
                // ReportID or the owner.
                if (templateAdapter.UpdateReportTemplate(reportTemplate.ReportTemplateName, reportTemplate.IsPortrait, reportTemplate.ShowTrafficType, reportTemplate.ReportTemplateID) == 0)
                    return 0;
                // The old columns and export settings are deleted in the same transaction, on the
                // template adapter's connection. SaveTemplate's inserts then replace them, and a
                // rollback restores them.
                new ReportTemplateDetailTableAdapter { Connection = templateAdapter.Connection, Transaction = transaction }.DeleteReportTemplateDetails(reportTemplate.ReportTemplateID);
                new ExportTemplateTableAdapter { Connection = templateAdapter.Connection, Transaction = transaction }.DeleteExportTemplate(reportTemplate.ReportTemplateID);
                return reportTemplate.ReportTemplateID;
            });
        }

        public static Result RemoveReportTemplate(int reportTemplateID, int actorID)
        {
            var result = new Result();
            try
            {
                var adapter = new ReportTemplateTableAdapter();
                // The connection is opened by hand so that the detail delete, the template delete
                // and the log entry share one transaction.
                adapter.Connection.Open();
                try
                {
                    adapter.Transaction = adapter.Connection.BeginTransaction();
                    // Column rows are deleted before the template row they belong to.
                    new ReportTemplateDetailTableAdapter { Connection = adapter.Connection, Transaction = adapter.Transaction }.DeleteReportTemplateDetails(reportTemplateID);
                    // Success needs exactly one deleted template row. A count of 0 (no such
                    // template) leads to the rollback below, which also restores the deleted
                    // columns.
                    result.IsSucceeded = adapter.DeleteReportTemplate(reportTemplateID) == 1;
                    if (result.IsSucceeded)
                    {
                        // The log entry is written inside the transaction, so it is kept only when
                        // the delete commits.
                        LogClass.AddLog(actorID, LogAction.Delete, Entity.ReportTemplate, reportTemplateID, adapter.Transaction);
                        adapter.Transaction.Commit();
                    }
                    else
                    {
                        result.ErrorType = ErrorType.OperationFailed;
                        adapter.Transaction.Rollback();
                    }
                }
                finally
                {
                    adapter.Connection.Close();
                }
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("RemoveReportTemplate :", exception);
                // SetResultByException turns the exception into the Result's error for the
                // ReportTemplate entity, instead of letting it propagate.
                result.SetResultByException(Entity.ReportTemplate, exception);
            }
            return result;
        }

        /// <summary>
        /// The outputs a report offers for its templates.
        /// </summary>
        public static List<TemplateOutput> GetReportOutputs(int reportID)
        {
            try
            {
                // Each visible output of the report, ordered by ReportOutputID. The adapter fills
                // in fixed layout values (Sequence 0, Size 0, IsExport true). The list is empty
                // when the query fails.
                return new TemplateOutputTableAdapter().GetReportOutputs(reportID).Select(ToTemplateOutput).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetReportOutputs :", exception);
                return new List<TemplateOutput>();
            }
        }

        public static List<TemplateOutputInfo> GetReportOutputInfos(int reportID)
        {
            // Projects GetReportOutputs to ID and caption, so this list is empty whenever that one
            // is.
            return GetReportOutputs(reportID).Select(n => new TemplateOutputInfo { ReportOutputID = n.ReportOutputID.Value, OutputCaption = n.OutputCaption }).ToList();
        }

        /// <summary>
        /// The people of the organization (not deleted), by personnel code.
        /// </summary>
        public static List<ReportUser> GetReportUsers(byte organizationID)
        {
            try
            {
                // FullName joins the first and last name with one space. People without an office
                // in the organization are not listed, because the adapter joins the office to
                // match the organization.
                return new ReportUserTableAdapter().GetUsersByOrganizationID(organizationID).Select(n => new ReportUser
                {
                    UserID = n.UserID,
                    PersonelCode = n.PersonelCode,
                    FullName = n.FirstName + " " + n.LastName
                }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetReportUsers :", exception);
                return new List<ReportUser>();
            }
        }

        /// <summary>
        /// The export settings of a template (they share its ID); null when it has none.
        /// </summary>
        public static ExportTemplate GetExportTemplate(int exportTemplateID)
        {
            try
            {
                // The export settings row is keyed by the template's own ID.
                var row = new ExportTemplateTableAdapter().GetExportTemplate(exportTemplateID).FirstOrDefault();
                if (row == null)
                    return null;
                // Each nullable column becomes null instead of a default, so an unset separator,
                // padding or format can still be told apart from a set one.
                return new ExportTemplate
                {
                    ExportTemplateID = row.ExportTemplateID,
                    FieldSeparator = row.IsFieldSeparatorNull() ? null : row.FieldSeparator,
                    RecordSeparator = row.IsRecordSeparatorNull() ? null : row.RecordSeparator,
                    PaddingChar = row.IsPaddingCharNull() ? null : row.PaddingChar,
                    PaddingType = row.IsPaddingTypeNull() ? (bool?)null : row.PaddingType,
                    DateFormatTypeID = row.IsDateFormatTypeIDNull() ? (byte?)null : row.DateFormatTypeID,
                    TimeFormatTypeID = row.IsTimeFormatTypeIDNull() ? (byte?)null : row.TimeFormatTypeID
                };
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetExportTemplate :", exception);
                // A failure looks the same to callers as having no export settings.
                return null;
            }
        }

        /// <summary>
        /// Runs the template's report with the conditions. Data stays null when the template or its
        /// report has no data source, a condition the report needs is missing, or a query fails.
        /// In export the template's export settings apply (empty ones when it has none).
        /// </summary>
        public static Report GetReport(int reportTemplateID, List<ReportCondition> conditions, bool isExport, string uiCulture, bool isGregorian, int reportTypeID, int actorID)
        {
            // Returned with Data null on every early exit and on failure.
            var report = new Report();
            try
            {
                var template = new ReportTemplateTableAdapter().GetReportTemplate(reportTemplateID).FirstOrDefault();
                if (template == null)
                    return report;
                // The template's column rows in Sequence order. The same table feeds both the data
                // source and the column layout built below.
                var profile = new ReportTemplateDetailTableAdapter().GetReportTemplateDetails(reportTemplateID);
                // Outside export, ex is null. In export, a template without settings gets an empty
                // ExportTemplate carrying its ID, so the data sources see export mode either way.
                // The request report gets only that flag, as ex != null.
                var ex = isExport ? GetExportTemplate(reportTemplateID) ?? new ExportTemplate { ExportTemplateID = reportTemplateID } : null;
                // Every branch that reaches the assignment after the switch sets this; the default
                // branch returns before it.
                bool hasInvalidProcess;
                switch (template.ReportID)
                {
                    case 2:
                    case 7:
                        report.Data = CardexReport.GetDataTable(template.ReportID, profile, conditions, ex, uiCulture, isGregorian, actorID, out hasInvalidProcess);
                        break;
                    case 5:
                        report.Data = ShiftItemReport.GetDataTable(profile, conditions, ex, uiCulture, isGregorian, actorID, out hasInvalidProcess);
                        break;
                    case 6:
                        // A person's totals over the period, as the cardex; the group report's
                        // callers send no day-status filter (10 is their year, 11 their over/lack
                        // adjustment).
                        var groupConditions = conditions.Where(n => n.OutputID != 10 && n.OutputID != 11).ToList();
                        // Output 10 is added back with no value and output 11 with false,
                        // replacing whatever the caller sent for them. Example: conditions for
                        // outputs 1, 10 and 3 become 1, 3, 10 (null) and 11 (false).
                        groupConditions.Add(new ReportCondition { OutputID = 10 });
                        groupConditions.Add(new ReportCondition { OutputID = 11, ConditionValue = false });
                        report.Data = CardexReport.GetDataTable(template.ReportID, profile, groupConditions, ex, uiCulture, isGregorian, actorID, out hasInvalidProcess);
                        break;
                    case 8:
                        report.Data = GetRequestTable(profile, conditions, ex != null, uiCulture, actorID);
                        hasInvalidProcess = false;
                        break;
                    default:
                        return report;
                }
                report.HasInvalidProcess = hasInvalidProcess;
                // The layout lists only rows whose OutputID is set and is not 1, so a column whose
                // report output row is missing drops out. The layout is set even when the data
                // source returned null Data. Sequence is narrowed from int to byte.
                report.ReportTemplateDetails = profile.Where(n => !n.IsOutputIDNull() && n.OutputID != 1).Select(n => new ReportTemplateDetail
                {
                    Sequence = (byte)n.Sequence,
                    ColumnName = n.ColumnName,
                    OutputID = n.OutputID,
                    Caption = n.IsCaptionNull() ? null : n.Caption,
                    Width = n.Width,
                    FontSize = n.Size,
                    Formatting = n.IsFormatNull() ? (byte?)null : n.Format,
                    IsVerticalColumn = n.IsVerticalColumn,
                    IsSorted = n.IsSorted,
                    IsDescend = n.IsDescend,
                    FieldWidth = n.IsFieldWidthNull() ? (byte?)null : n.FieldWidth
                }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetReport :", exception);
                // Clears any table assigned before the failure, for example when building the
                // layout throws after the data source has already run.
                report.Data = null;
            }
            return report;
        }

        internal static object GetConditionValue(List<ReportCondition> conditions, int outputID)
        {
            // The first condition with that output ID wins. The result is null both when there is
            // no such condition and when its value is null, and callers treat the two cases alike.
            return conditions.FirstOrDefault(n => n.OutputID == outputID)?.ConditionValue;
        }

        /// <summary>
        /// The people a report covers: roles 2 and 3 see only their work groups or offices (unless
        /// the personnel code is their own), roles 1, 4 and 5 everyone, any other role nobody.
        /// </summary>
        internal static ReportDataSet.UserDataTable GetUsers(byte? organizationID, int? officeID, int? zoneID, int? workGroupID, string personelCode, DateTime? fromDate, int actorID)
        {
            var adapter = new ReportDataSetTableAdapters.UserTableAdapter();
            // own is true only when a personnel code is given and it belongs to the actor. This
            // lets roles 2 and 3 see their own record outside their work groups or offices.
            var own = personelCode != null && UserUtil.GetUserIDByPersonelCode(personelCode) == actorID;
            // Every query gets no personnel version and today's date, which decides the current
            // card, the current work group and active membership.
            switch (UserUtil.GetRoleIDByUserID(actorID))
            {
                case 2:
                    return own ? adapter.GetUsers(organizationID, officeID, zoneID, workGroupID, personelCode, fromDate, null, DateTime.Today)
                        : adapter.GetUsersByRoleID2(organizationID, officeID, zoneID, workGroupID, personelCode, actorID, fromDate, null, DateTime.Today);
                case 3:
                    return own ? adapter.GetUsers(organizationID, officeID, zoneID, workGroupID, personelCode, fromDate, null, DateTime.Today)
                        : adapter.GetUsersByRoleID3(organizationID, officeID, zoneID, workGroupID, personelCode, actorID, fromDate, null, DateTime.Today);
                case 1:
                case 4:
                case 5:
                    return adapter.GetUsers(organizationID, officeID, zoneID, workGroupID, personelCode, fromDate, null, DateTime.Today);
                default:
                    // An empty table: the report covers nobody.
                    return new ReportDataSet.UserDataTable();
            }
        }

        /// <summary>
        /// The request report's rows, by the request window's conditions (1 organization; 2
        /// requester's, 3 registerer's, 4 verifier's personnel code; 5-6 start dates; 7 request
        /// type; 8-9 register dates; 10 status), for the people the actor's role covers. A column
        /// takes the request's field of its name, output 607 the request subtype.
        /// </summary>
        private static DataTable GetRequestTable(ReportDataSet.ReportTemplateDetailDataTable profile, List<ReportCondition> conditions, bool isExport, string uiCulture, int actorID)
        {
            // A condition value is parsed as a whole number and zero-padded to the configured
            // maximum code length. For example, with a length of 6 the value 42 becomes "000042".
            // A value that is not a number throws, and GetReport then returns no data.
            Func<int, string> code = outputID => GetConditionValue(conditions, outputID) == null ? null
                : long.Parse(GetConditionValue(conditions, outputID).ToString()).ToString("D" + Setting.TimeSettings.Instance.MaxPersonelCodeLength);
            // Convert.ToInt32 accepts any convertible value; the organization (condition 1) is
            // then narrowed to byte for the query.
            Func<int, int?> number = outputID => GetConditionValue(conditions, outputID) == null ? (int?)null : Convert.ToInt32(GetConditionValue(conditions, outputID));
            // Date conditions 5, 6, 8 and 9 are cast straight to DateTime?, so they must arrive as
            // dates or null. The adapter makes each to-date cover its whole day.
            var requests = new RequestReportTableAdapter().GetRequests((byte?)number(1), code(2), code(3), code(4), (DateTime?)GetConditionValue(conditions, 5), (DateTime?)GetConditionValue(conditions, 6),
                number(7), (DateTime?)GetConditionValue(conditions, 8), (DateTime?)GetConditionValue(conditions, 9), number(10));
            // Columns in Sequence order, skipping rows without an output and output 1. In export,
            // only the columns marked IsExport are kept.
            var columns = profile.Where(n => !n.IsOutputIDNull() && n.OutputID != 1 && (!isExport || n.IsExport)).OrderBy(n => n.Sequence).ToList();
            var table = new DataTable();
            // The result's columns are named after the template's field names, in the same order,
            // so each row array built below lines up with them.
            columns.ForEach(n => table.Columns.Add(n.ColumnName));
            // Called with no filters, so only the actor's role limits the set. The HashSet keeps
            // each row's membership check cheap.
            var people = new HashSet<int>(GetUsers(null, null, null, null, null, null, actorID).Select(n => n.UserID));
            // A request for a person outside that set is dropped. The query gives one row for each
            // selected person of a request.
            foreach (DataRow request in requests.Rows.Cast<DataRow>().Where(n => people.Contains((int)n["UserID"])))
                table.Rows.Add(columns.Select(n => n.OutputID == 607 ? request["RequestSubTypeID"]
                    : !requests.Columns.Contains(n.ColumnName) ? null : request[n.ColumnName] is string ? GlobalClass.ConvertFromXML((string)request[n.ColumnName], uiCulture) : request[n.ColumnName]).ToArray());
            return table;
        }

        private static List<ReportTemplateInfo> GetTemplateInfos(Func<ReportTemplateTableAdapter, ReportDataSet.ReportTemplateDataTable> query)
        {
            try
            {
                // The passed query decides which templates are read. Both public listings share
                // this mapping and its log label.
                return query(new ReportTemplateTableAdapter()).Select(n =>
                {
                    var info = new ReportTemplateInfo();
                    CopyInfo(n, info);
                    return info;
                }).ToList();
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("GetReportTemplateInfos :", exception);
                return new List<ReportTemplateInfo>();
            }
        }

        private static void CopyInfo(ReportDataSet.ReportTemplateRow row, ReportTemplateInfo info)
        {
            info.ReportTemplateID = row.ReportTemplateID;
            info.ReportTemplateName = row.ReportTemplateName;
            info.ReportID = row.ReportID;
            info.IsPortrait = row.IsPortrait;
            info.ShowTrafficType = row.ShowTrafficType;
            // Count is the number of column rows the template has.
            info.Count = row.Count;
        }

        /// <summary>
        /// Nullable columns become null, and Width and Size are narrowed from double to float.
        /// </summary>
        private static TemplateOutput ToTemplateOutput(ReportDataSet.TemplateOutputRow n)
        {
            return new TemplateOutput
            {
                ReportOutputID = n.IsReportOutputIDNull() ? (int?)null : n.ReportOutputID,
                OutputCaption = n.IsOutputCaptionNull() ? null : n.OutputCaption,
                OutputID = n.IsOutputIDNull() ? (int?)null : n.OutputID,
                Sequence = n.Sequence,
                Width = (float)n.Width,
                Size = (float)n.Size,
                Mandatory = n.Mandatory,
                IsSorted = n.IsSorted,
                IsDescend = n.IsDescend,
                IsVerticalColumn = n.IsVerticalColumn,
                FieldWidth = n.IsFieldWidthNull() ? (byte?)null : n.FieldWidth,
                IsExport = n.IsExport,
                WithoutZeroValue = n.WithoutZeroValue,
                OutputTypeID = n.IsOutputTypeIDNull() ? (int?)null : n.OutputTypeID
            };
        }

        /// <summary>
        /// Writes the template (a name already used by another template of the report is refused),
        /// then its columns and export settings, in one transaction. save returns the template's
        /// ID, 0 when there is no such template.
        /// </summary>
        private static Result SaveTemplate(ReportTemplate reportTemplate, int actorID, LogAction action, Func<ReportTemplateTableAdapter, SqlTransaction, int> save)
        {
            var result = new Result();
            try
            {
                var adapter = new ReportTemplateTableAdapter();
                // A template with the same name in the same report under another ID counts as a
                // duplicate, so an edited template never clashes with itself. This check runs
                // before the transaction opens.
                if (adapter.GetReportTemplateDuplicate(reportTemplate.ReportTemplateName, reportTemplate.ReportID, reportTemplate.ReportTemplateID) > 0)
                {
                    result.ErrorType = ErrorType.Duplicate;
                    return result;
                }
                adapter.Connection.Open();
                try
                {
                    // The one transaction is set on every adapter used below, since each of them
                    // runs on the template adapter's connection.
                    var transaction = adapter.Connection.BeginTransaction();
                    adapter.Transaction = transaction;
                    // save inserts or updates the template row and returns its ID; 0 means nothing
                    // was written.
                    var templateID = save(adapter, transaction);
                    if (templateID == 0)
                    {
                        transaction.Rollback();
                        result.ErrorType = ErrorType.OperationFailed;
                        return result;
                    }
                    var detailAdapter = new ReportTemplateDetailTableAdapter { Connection = adapter.Connection, Transaction = transaction };
                    // A null column list saves the template without columns. Each column is stored
                    // with the sequence and layout the caller gave it.
                    foreach (var output in reportTemplate.TemplateOutputs ?? new List<TemplateOutput>())
                        detailAdapter.InsertReportTemplateDetail(templateID, output.ReportOutputID, output.Sequence, output.Width, output.Size, output.Mandatory, output.IsSorted,
                            output.IsDescend, output.IsVerticalColumn, output.FieldWidth, output.IsExport, output.WithoutZeroValue);
                    var ex = reportTemplate.ExportTemplate;
                    // Without export settings nothing is stored. For an edit the old settings are
                    // already deleted, so the template ends up with none.
                    if (ex != null)
                        new ExportTemplateTableAdapter { Connection = adapter.Connection, Transaction = transaction }
                            .InsertExportTemplate(templateID, ex.FieldSeparator, ex.RecordSeparator, ex.PaddingChar, ex.PaddingType, ex.DateFormatTypeID, ex.TimeFormatTypeID);
                    // Logged inside the transaction so that the log entry and the change commit
                    // together.
                    LogClass.AddLog(actorID, action, Entity.ReportTemplate, templateID, transaction);
                    transaction.Commit();
                    result.IsSucceeded = true;
                    // The template ID as text, which after an insert is the new identity.
                    result.Value = templateID.ToString();
                }
                finally
                {
                    // Closed on every path, including the early return after a rollback and any
                    // exception.
                    adapter.Connection.Close();
                }
            }
            catch (Exception exception)
            {
                Result.Logger.AddLog("SaveReportTemplate :", exception);
                result.SetResultByException(Entity.ReportTemplate, exception);
            }
            return result;
        }
    }
}
