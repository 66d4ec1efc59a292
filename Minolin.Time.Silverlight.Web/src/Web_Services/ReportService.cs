/*
 * Serves Stimulsoft reports over WCF to a Silverlight client and to server-side callers. The
 * simple operations forward to ReportClass inside GlobalClass.RunWithCheck, which hands each
 * lambda a userID. LoadReport, LoadAttentanceReport and LoadInOutReport gather rows, describe the
 * columns as ReportTemplateDetail entries and pass both to PrivateLoadReport. PrivateLoadReport
 * lays out header, row and footer panels on a loaded .mrt template, binds the data, renders it and
 * returns a string from StiSLRenderingReportHelper. LoadRequestReport fills a fixed request
 * template directly. The Asp variants repeat these steps outside RunWithCheck and hand back an
 * unrendered StiReport through an out parameter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using System.Windows;
using Solmevel;
using Solmevel.Localization;
using Solmevel.Web;
using Minolin.Time.General;
using Minolin.Time.Framework;
using Minolin.Time.Report;
using Minolin.Time.Request;
using Minolin.Time.Organization;
using Minolin.Time.Process;
using Minolin.Time.Setting;
using Minolin.Time.Traffic;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using System.Data;
using System.Globalization;
using WCFHelper;
using System.Reflection;
using Minolin.Time.WebResource;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>
    /// With InstanceContextMode.Single and ConcurrencyMode.Multiple, WCF sends every call to one
    /// shared instance and lets calls overlap. The class therefore keeps no instance fields: each
    /// operation holds its state in locals, and its shared state is static.
    /// </summary>
    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior][AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ReportService
    {
        #region Fields

        /// <summary>
        /// Typefaces built once per process for GetMeasureSring. Tahoma is used for cultures whose
        /// two-letter ISO name is "en", and B Nazanin for all others.
        /// </summary>
        private static System.Windows.Media.Typeface BNazaninTypeFace;
        private static System.Windows.Media.Typeface TahomaTypeFace;
        private static Graphics GraphicsPrivate;

        /// <summary>
        /// Runs once, before the type is first used, so the typefaces exist before any concurrent
        /// operation measures text with them.
        /// </summary>
        static ReportService()
        {
            BNazaninTypeFace = new System.Windows.Media.Typeface("B Nazanin");
            TahomaTypeFace = new System.Windows.Media.Typeface("Tahoma");
            GraphicsPrivate = Graphics.FromImage(new Bitmap(2200, 2200));
        }
        #endregion

        #region Report

        [OperationContract]
        [MethodIDAttribute(113)]
        public List<ReportTemplateInfo> GetReportTemplateInfos(byte[] token)
        {
            // Each simple operation returns what ReportClass gives back, run inside
            // GlobalClass.RunWithCheck with the token and the current method's metadata.
            // Data-returning operations read their payload from Item1 of that call's result, while
            // Add, Edit and Remove return the Result itself.
            return GlobalClass.RunWithCheck(userID => ReportClass.GetReportTemplateInfos(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        [MethodIDAttribute(114)]
        public ReportTemplate GetReportTemplate(byte[] token, int reportTemplateID)
        {
            return GlobalClass.RunWithCheck(userID => ReportClass.GetReportTemplate(reportTemplateID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        [MethodIDAttribute(115)]
        public Result AddReportTemplate(byte[] token, ReportTemplate reportTemplate)
        {
            // Writes pass the userID from RunWithCheck on to ReportClass; the read operations
            // above ignore it.
            return GlobalClass.RunWithCheck(userID => ReportClass.AddReportTemplate(reportTemplate, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        [MethodIDAttribute(116)]
        public Result EditReportTemplate(byte[] token, ReportTemplate reportTemplate)
        {
            return GlobalClass.RunWithCheck(userID => ReportClass.EditReportTemplate(reportTemplate, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        [MethodIDAttribute(117)]
        public List<ReportInfo> GetReportInfos(byte[] token)
        {
            return GlobalClass.RunWithCheck(userID => ReportClass.GetReportInfos(), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        [MethodIDAttribute(118)]
        public List<TemplateOutput> GetReportOutputs(byte[] token, int reportID)
        {
            return GlobalClass.RunWithCheck(userID => ReportClass.GetReportOutputs(reportID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        [MethodIDAttribute(119)]
        public List<TemplateOutputInfo> GetReportOutputInfos(byte[] token, int reportID)
        {
            return GlobalClass.RunWithCheck(userID => ReportClass.GetReportOutputInfos(reportID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        [MethodIDAttribute(120)]
        public Result RemoveReportTemplate(byte[] token, int reportTemplateID)
        {
            return GlobalClass.RunWithCheck(userID => ReportClass.RemoveReportTemplate(reportTemplateID, userID), token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        [MethodIDAttribute(121)]
        public List<ReportUser> GetReportUsers(byte[] token, byte organizationID)
        {
            return GlobalClass.RunWithCheck(userID => ReportClass.GetReportUsers(organizationID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        [MethodIDAttribute(122)]
        public List<ReportTemplateInfo> GetReportTemplateInfoByReport(byte[] token, int reportID)
        {
            return GlobalClass.RunWithCheck(userID => ReportClass.GetReportTemplateInfoByReport(reportID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        [MethodIDAttribute(123)]
        public ExportTemplate GetExportTemplate(byte[] token, int exportTemplateID)
        {
            return GlobalClass.RunWithCheck(userID => ReportClass.GetExportTemplate(exportTemplateID), token, MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        [MethodIDAttribute(124)]
        public Result LoadReport(byte[] token, ReportTemplateInfo templateInfo, List<ReportCondition> conditions, bool isIndividual, string fullName, string uiCulture, bool isGregorian, int reportTypeID)
        {
            // Builds a report from a saved template. ReportClass.GetReport runs the query for the
            // template and conditions, a day-status lookup string is assembled from mission and
            // vacation types, and both go to PrivateLoadReport for layout and rendering.
            return GlobalClass.RunWithCheck(userID =>
                {
                    CultureInfo culture;
                    // An unknown or null uiCulture makes the CultureInfo constructor throw, so the
                    // resource lookups fall back to fa-IR. uiCulture itself is passed on
                    // unchanged, and PrivateLoadReport applies its own fallback to "fa".
                    try
                    {
                        culture = new CultureInfo(uiCulture);
                    }
                    catch
                    {
                        culture = new CultureInfo("fa-IR");
                    }

                    // A null Data on the returned report is mapped to InvalidReportCondition. In
                    // that case PrivateLoadReport is skipped and nothing is rendered.
                    var report = ReportClass.GetReport(templateInfo.ReportTemplateID, conditions, false, uiCulture, isGregorian, reportTypeID, userID);
                    Result resultFinal;
                    if (report.Data == null)
                    {
                        // Only ErrorType is set here; IsSucceeded is not assigned.
                        resultFinal = new Result
                        {
                            ErrorType = ErrorType.InvalidReportCondition,

                        };
                    }
                    else
                    {
                        // Each extra mission type and then each extra vacation type becomes a
                        // "name/ID" pair, with the name run through ConvertFromXML for uiCulture.
                        var dayStatusTypes = LawUtility.GetOtherMission().Select(n => string.Format("{0}/{1}", GlobalClass.ConvertFromXML(n.Name, uiCulture), n.ID)).ToList();
                        dayStatusTypes.AddRange(LawUtility.GetOtherVacation().Select(n => string.Format("{0}/{1}", GlobalClass.ConvertFromXML(n.Name, uiCulture), n.ID)).ToList());

                        var resultDayStatus = string.Empty;

                        // Aggregate throws on an empty sequence, so with no extra types the
                        // DayStatuses resource is used on its own.
                        if (dayStatusTypes.Count == 0)
                        {
                            resultDayStatus = Resource.ResourceManager.GetString("DayStatuses", culture);
                        }
                        else
                        {
                            // Aggregate puts each new element in front, reversing the list. For
                            // "A/1", "B/2", "C/3" it gives "B/2/A/1" and then "C/3/B/2/A/1". The
                            // DayStatuses resource is then appended after one more slash.
                            resultDayStatus = dayStatusTypes.Aggregate((a, b) => b + "/" + a);
                            resultDayStatus = resultDayStatus + "/" + Resource.ResourceManager.GetString("DayStatuses", culture);
                        }


                        // PrivateLoadReport passes resultDayStatus into GetResource only for a
                        // column whose OutputID is 15.
                        resultFinal = this.PrivateLoadReport(report, templateInfo, conditions, isIndividual, resultDayStatus, fullName, uiCulture, isGregorian, reportTypeID);
                    }

                    return resultFinal;
                }, token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        [MethodIDAttribute(125)]
        public Result LoadRequestReport(byte[] token, int requestID, string fullName, string uiCulture)
        {
            // Fills the fixed RequestReport template for one request and renders it. No column
            // layout is built: every value goes in as a named report variable or a registered
            // business object.
            return GlobalClass.RunWithCheck(userID =>
                {
                    var request = RequestClass.GetRequestData(requestID);

                    // A requestID with no data ends the call with InvalidReportCondition before
                    // any template is loaded.
                    if (request == null)
                    {
                        return new Result
                        {
                            IsSucceeded = false,
                            ErrorType = ErrorType.InvalidReportCondition,

                        };
                    }


                    var report = new StiReport();
                    report.CacheAllData = true;

                    // Only the exact string "en" picks the English template. Anything else,
                    // including "en-US", loads the default file and resets uiCulture to "fa",
                    // which then drives the ConvertFromXML calls and the CultureInfo below.
                    if (uiCulture == "en")
                    {
                        report.Load(AppDomain.CurrentDomain.BaseDirectory + @"Reports\RequestReport.en.mrt");
                    }
                    else
                    {
                        uiCulture = "fa";
                        report.Load(AppDomain.CurrentDomain.BaseDirectory + @"Reports\RequestReport.mrt");
                    }

                    // The logo is written into the dictionary variable Image before Compile, so
                    // the template must declare a variable of that name.
                    if (TimeSettings.Instance.CustomerLogo != null)
                    {
                        report.Dictionary.Variables["Image"].ValueObject = LoadCustomerLogo(TimeSettings.Instance.CustomerLogo);
                    }

                    // The request fields below are assigned through the report indexer only after
                    // Compile. Keep any new fields after this call.
                    report.Compile();

                    report["RegisterDate"] = request.RequestDate;
                    report["RequestID"] = request.RequestID;
                    report["RequestSubTypeID"] = request.RequestSubTypeID;
                    report["StartDate"] = request.StartDate;

                    // For daily missions and vacations the stored EndDate is shown one day
                    // earlier, so a stored day N+1 prints as day N. A null EndDate stays null. The
                    // change is made on the fetched request object itself.
                    if (
                        LawUtility.Instance.IsDailyMission(request.RequestSubTypeID) ||
                        LawUtility.Instance.IsDailyVacation(request.RequestSubTypeID))
                    {
                        if (request.EndDate.HasValue)
                        {
                            request.EndDate = request.EndDate.Value.AddDays(-1);
                        }
                    }

                    var culture = new CultureInfo(uiCulture);
                    // The RequestStatuses resource is split on '/'. The status text is taken from
                    // parts 0, 2, 4 and 6, every other part, so the resource needs at least seven
                    // parts for the false case to resolve without IndexOutOfRangeException.
                    var statusParts = Resource.ResourceManager.GetString("RequestStatuses", culture).Split('/');

                    report["EndDate"] = request.EndDate;
                    report["RequestDescription"] = GlobalClass.ConvertFromXML(request.Comment, uiCulture);
                    report["RequestRegisterarName"] = GlobalClass.ConvertFromXML(request.RequesterFullName, uiCulture);
                    report["PersonnelCode"] = request.PersonelCode;
                    report["FullName"] = GlobalClass.ConvertFromXML(request.FullName, uiCulture);
                    // RequestTargets[0] is read here and again for OfficeName, so a request with
                    // no targets throws ArgumentOutOfRangeException.
                    report["WorkGroup"] = GlobalClass.ConvertFromXML(request.RequestTargets[0].WorkGroup, uiCulture);

                    // A null RequestStatus gives part 0 while the request has no ReferDatas, and
                    // part 2 once it has any. True gives part 4 and false gives part 6. The key
                    // RequsteStatus must match the variable name in the template exactly.
                    if (request.RequestStatus == null)
                    {
                        if (request.ReferDatas.Count == 0)
                        {
                            report["RequsteStatus"] = statusParts[0];
                        }
                        else
                        {
                            report["RequsteStatus"] = statusParts[2];
                        }
                    }
                    else if (request.RequestStatus == true)
                    {
                        report["RequsteStatus"] = statusParts[4];
                    }
                    else
                    {
                        report["RequsteStatus"] = statusParts[6];
                    }

                    report["VerifyDate"] = request.VerifyDate;
                    report["VerifierFullName"] = GlobalClass.ConvertFromXML(request.VerifierFullName, uiCulture);
                    report["VerifyDescription"] = GlobalClass.ConvertFromXML(request.VerifyDescription, uiCulture);
                    report["OfficeName"] = GlobalClass.ConvertFromXML(request.RequestTargets[0].Office, uiCulture);
                    report["CompanyName"] = GlobalClass.ConvertFromXML(TimeSettings.Instance.CustomerName, uiCulture);
                    report["RequestSubTypes"] = Resource.ResourceManager.GetString("RequestSubTypes", culture);
                    report["RequestStatusTypes"] = Resource.ResourceManager.GetString("RequestStatuses", culture);

                    // ReferDatas is registered under the business-object name ReferData, and the
                    // report is rendered only after every variable has been set.
                    report.RegBusinessObject("ReferData", request.ReferDatas);
                    report.Render(false);


                    // The rendered report goes to CheckReportOnInteractions, and its return value
                    // becomes the Value of a succeeded Result.
                    var path = StiSLRenderingReportHelper.CheckReportOnInteractions(report, true);
                    return new Result
                    {
                        IsSucceeded = true,
                        Value = path
                    };

                }, token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        [MethodIDAttribute(126)]
        public Result LoadAttentanceReport(byte[] token, List<ReportCondition> conditions, string fullName, string uiCulture)
        {
            // Builds an ad hoc group report of traffic panel users. The filter values come from
            // conditions keyed by OutputID, GetTrafficPanelUsers supplies the rows, and seven
            // fixed columns are laid out and passed to PrivateLoadReport.
            return GlobalClass.RunWithCheck(userID =>
                {
                    // Every lookup uses First, so conditions must contain OutputIDs 1, 2, 3, 4, 7,
                    // 8, 9, 10 and 15, or InvalidOperationException is thrown. Convert.ToByte
                    // turns a null value into 0 and throws OverflowException above 255.
                    var officeID = Convert.ToByte(conditions.First(n => n.OutputID == 1).ConditionValue);
                    var workGroupID = (int?)conditions.First(n => n.OutputID == 2).ConditionValue;
                    var userStatus = (int?)conditions.First(n => n.OutputID == 3).ConditionValue;

                    // The bool cast unboxes directly, so a null or non-bool value for OutputID 4
                    // throws. The int? and TimeSpan? casts accept null, but not a box of another
                    // type such as a long.
                    var onlyNotExit = (bool)conditions.First(n => n.OutputID == 4).ConditionValue;

                    // A null value or one whose text is empty becomes null, so the name filter
                    // receives null rather than an empty string.
                    string name = ((conditions.First(n => n.OutputID == 15).ConditionValue == null) || (((conditions.First(n => n.OutputID == 15).ConditionValue).ToString() == string.Empty))) ? null : ((conditions.First(n => n.OutputID == 15).ConditionValue).ToString()); 

                    var day =
                      (TimeSpan?)conditions.First(n => n.OutputID == 7).ConditionValue;

                    var night =
                          (TimeSpan?)conditions.First(n => n.OutputID == 8).ConditionValue;

                    var fromHour =
                          (TimeSpan?)conditions.First(n => n.OutputID == 9).ConditionValue;

                    var toHour =
                          (TimeSpan?)conditions.First(n => n.OutputID == 10).ConditionValue;

                    var list = Minolin.Time.Traffic.TrafficClass.GetTrafficPanelUsers(officeID, userStatus, workGroupID, name, onlyNotExit, day, night, fromHour, toHour);

                    // This Report object is built by hand rather than by ReportClass, so only
                    // ReportTemplateDetails and Data are set here. PrivateLoadReport also reads
                    // HasInvalidProcess from it.
                    var report = new Minolin.Time.Report.Report();
                    // IsPortrait gives PrivateLoadReport a page width of 21. The title comes from
                    // the Resource property, not from ResourceManager with the requested culture.
                    var templateInfo = new ReportTemplateInfo
                    {
                        IsPortrait = true,
                        ReportTemplateName = Resource.AttendanceReport,
                        ShowTrafficType = false
                    };

                    // Unlike LoadReport, an unknown culture here also rewrites uiCulture to "fa".
                    // The ConvertFromXML calls and PrivateLoadReport then use that value.
                    CultureInfo culture;
                    try
                    {
                        culture = new CultureInfo(uiCulture);
                    }
                    catch
                    {
                        uiCulture = "fa";
                        culture = new CultureInfo(uiCulture);
                    }

                    // Sequence fixes column order, reversed for "fa". Width is in the same units
                    // as the page width. OutputID 2 keeps every column out of PrivateLoadReport's
                    // traffic, day-status and request-subtype branches. The widths 2+2+3+4+4+2+2
                    // sum to 19, so on the portrait page the grid starts at x = (21 - 19) / 2 -
                    // 0.5 = 0.5.
                    report.ReportTemplateDetails = new List<ReportTemplateDetail>();

                    report.ReportTemplateDetails.Add(new ReportTemplateDetail
                    {
                        Caption = Resource.ResourceManager.GetString("PersonnelCode", culture),
                        ColumnName = "PersonnelCode",
                        FieldWidth = 1,
                        FontSize = 12,
                        OutputID = 2,
                        Width = 2,
                        Sequence = 1
                    });
                    report.ReportTemplateDetails.Add(new ReportTemplateDetail
                    {
                        Caption = Resource.ResourceManager.GetString("FirstName", culture),
                        ColumnName = "FirstName",
                        FieldWidth = 1,
                        FontSize = 12,
                        OutputID = 2,
                        Width = 2,
                        Sequence = 2
                    });
                    report.ReportTemplateDetails.Add(new ReportTemplateDetail
                    {
                        Caption = Resource.ResourceManager.GetString("LastName", culture),
                        ColumnName = "LastName",
                        FieldWidth = 1,
                        FontSize = 12,
                        OutputID = 2,
                        Width = 3,
                        Sequence = 3

                    });
                    report.ReportTemplateDetails.Add(new ReportTemplateDetail
                    {
                        Caption = Resource.ResourceManager.GetString("WorkGroup", culture),
                        ColumnName = "WorkGroup",
                        FieldWidth = 1,
                        FontSize = 12,
                        OutputID = 2,
                        Width = 4,
                        Sequence = 4

                    });
                    report.ReportTemplateDetails.Add(new ReportTemplateDetail
                    {
                        Caption = Resource.ResourceManager.GetString("Office", culture),
                        ColumnName = "Office",
                        FieldWidth = 1,
                        FontSize = 12,
                        OutputID = 2,
                        Width = 4,
                        Sequence = 5
                    });
                    report.ReportTemplateDetails.Add(new ReportTemplateDetail
                    {
                        Caption = Resource.ResourceManager.GetString("FirstTraffic", culture),
                        ColumnName = "FirstTraffic",
                        FieldWidth = 1,
                        FontSize = 12,
                        OutputID = 2,
                        Width = 2,
                        Sequence = 6
                    });

                    report.ReportTemplateDetails.Add(new ReportTemplateDetail
                    {
                        Caption = Resource.ResourceManager.GetString("LastTraffic", culture),
                        ColumnName = "LastTraffic",
                        FieldWidth = 1,
                        FontSize = 12,
                        OutputID = 2,
                        Width = 2,
                        Sequence = 7
                    });

                    // One DataTable column is created per detail ColumnName. Columns added without
                    // a type are string columns, so every value below is stored as text.
                    var data = new DataTable();
                    foreach (var field in report.ReportTemplateDetails)
                    {
                        data.Columns.Add(field.ColumnName);
                    }

                    // BeginLoadData suspends notifications, index maintenance and constraints
                    // until EndLoadData, while the rows are added.
                    data.BeginLoadData();
                    foreach (var trafficPanelUser in list)
                    {
                        var row = data.NewRow();

                        row.BeginEdit();

                        row["PersonnelCode"] = trafficPanelUser.PersonelCode;

                        row["FirstName"] = GlobalClass.ConvertFromXML(trafficPanelUser.FirstName, uiCulture);
                        row["LastName"] = GlobalClass.ConvertFromXML(trafficPanelUser.LastName, uiCulture);

                        row["WorkGroup"] = GlobalClass.ConvertFromXML(trafficPanelUser.WorkGroupName, uiCulture);

                        row["Office"] = GlobalClass.ConvertFromXML(trafficPanelUser.OfficeName, uiCulture);

                        // A missing first or last traffic prints as an empty cell. A present one
                        // keeps only hours and minutes in 24-hour form, such as 07:45.
                        row["FirstTraffic"] = trafficPanelUser.First.HasValue ? trafficPanelUser.First.Value.ToString("HH:mm") : "";

                        row["LastTraffic"] = trafficPanelUser.Last.HasValue ? trafficPanelUser.Last.Value.ToString("HH:mm") : "";
                        row.EndEdit();
                        data.Rows.Add(row);
                    }
                    data.EndLoadData();

                    report.Data = data;
                    // isIndividual false with reportTypeID 1 selects the group template, the
                    // even-line shading and the ReporterName variable. The null day-status string
                    // is never read, because no column here has OutputID 15.
                    var resultFinal = this.PrivateLoadReport(report, templateInfo, conditions, false, null, fullName, uiCulture, false, 1);

                    return resultFinal;
                }, token, MethodBase.GetCurrentMethod(), true);
        }

        [OperationContract]
        [MethodIDAttribute(127)]
        public Result LoadInOutReport(byte[] token, string fullName, string uiCulture)
        {
            // Lists the users that GetUsersInVacationMission returns for this userID as a group
            // report dated today, following the same pattern as LoadAttentanceReport.
            return GlobalClass.RunWithCheck(userID =>
            {
                var inOut = RequestClass.GetUsersInVacationMission(userID);
                // Office names come from the offices this userID is authorized for. Every listed
                // user's OfficeID must appear in that list, or the First call in the loop throws.
                var offices = OrganizationClass.GetAuthorizedOffices(userID);

                var report = new Minolin.Time.Report.Report();
                var templateInfo = new ReportTemplateInfo
                {
                    IsPortrait = true,
                    ReportTemplateName = Resource.InOutControlReport,
                    ShowTrafficType = false
                };

                CultureInfo culture;
                try
                {
                    culture = new CultureInfo(uiCulture);
                }
                catch
                {
                    uiCulture = "fa";
                    culture = new CultureInfo(uiCulture);
                }

                // Sequences start at 2 here, and only their relative order matters downstream. The
                // widths 2+3+4+5+2+2+2 sum to 20, giving x = (21 - 20) / 2 - 0.5 = 0 on the
                // portrait page.
                report.ReportTemplateDetails = new List<ReportTemplateDetail>();

                report.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("FirstName", culture),
                    ColumnName = "FirstName",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 2
                });
                report.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("LastName", culture),
                    ColumnName = "LastName",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 3,
                    Sequence = 3

                });

                report.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("Office", culture),
                    ColumnName = "Office",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 4,
                    Sequence = 4
                });

                // Because a ResourceName is set and OutputID 2 is neither 15 nor 607,
                // PrivateLoadReport declares this column as int and shows it through GetResource
                // over the RequestSubTypes resource. The row therefore stores the numeric
                // RequestSubTypeID.
                report.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("RequestSubType", culture),
                    ColumnName = "RequestSubType",
                    ResourceName = "RequestSubTypes",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 5,
                    Sequence = 5
                });

                // A non-null Formatting other than 2 or 3 routes the column through CustomFormat
                // with 10 written into the expression, and the data-source column is declared as
                // string.
                report.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("StartDate", culture),
                    ColumnName = "StartDate",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 6,
                    Formatting = 10,
                });
                report.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("FromTime", culture),
                    ColumnName = "FromTime",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 7
                });

                report.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("ToTime", culture),
                    ColumnName = "ToTime",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 8
                });

                var data = new DataTable();
                foreach (var field in report.ReportTemplateDetails)
                {
                    data.Columns.Add(field.ColumnName);
                }

                data.BeginLoadData();
                foreach (var item in inOut.InOutUsers)
                {
                    var row = data.NewRow();

                    row.BeginEdit();
                    row["FirstName"] = GlobalClass.ConvertFromXML(item.FirstName, uiCulture);
                    row["LastName"] = GlobalClass.ConvertFromXML(item.LastName, uiCulture);
                    row["Office"] = GlobalClass.ConvertFromXML(offices.First(n => n.OfficeID == item.OfficeID).OfficeName, uiCulture);

                    row["RequestSubType"] = item.RequestSubTypeID;

                    // StartDate is stored whole for the formatted date column. FromTime and ToTime
                    // keep only the HH:mm part of the start and end times.
                    row["StartDate"] = item.StartDate;
                    row["FromTime"] = item.StartDate.ToString("HH:mm");
                    row["ToTime"] = item.EndDate.ToString("HH:mm");
                    row.EndEdit();
                    data.Rows.Add(row);
                }
                data.EndLoadData();

                report.Data = data;

                // These two conditions only feed FromDate and ToDate in PrivateLoadReport.
                // OutputID 5 is today and OutputID 6 is tomorrow, and because ToDate subtracts a
                // day, both header dates show today.
                var conditions = new List<ReportCondition>();
                conditions.Add(new ReportCondition
                {
                    OutputID = 5,
                    ConditionValue = DateTime.Today
                });

                conditions.Add(new ReportCondition
                {
                    OutputID = 6,
                    ConditionValue = DateTime.Today.AddDays(1)
                });
                var resultFinal = this.PrivateLoadReport(report, templateInfo, conditions, false, null, fullName, uiCulture, false, 1);

                return resultFinal;
            }, token, MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// Server-side counterpart of LoadReport, carrying the same MethodIDAttribute value.
        /// RunWithCheck only produces the userID, carried as a string in Value, and the rest of the
        /// work runs outside it. The out report stays null unless PrivateLoadReportAsp is reached;
        /// a failed check is returned unchanged.
        /// </summary>
        [MethodIDAttribute(124)]
        public Result LoadReportAsp(byte[] token, ReportTemplateInfo templateInfo, List<ReportCondition> conditions, bool isIndividual, string fullName, string uiCulture, bool isGregorian, int reportTypeID, out StiReport report)
        {
            report = null;
            var resultToken = GlobalClass.RunWithCheck(userID =>
            {
                return new Result
                {
                    IsSucceeded = true,
                    Value = userID.ToString()
                };
            }, token, MethodBase.GetCurrentMethod(), true);

            if (resultToken.IsSucceeded)
            {
                CultureInfo culture;
                try
                {
                    culture = new CultureInfo(uiCulture);
                }
                catch
                {
                    culture = new CultureInfo("fa-IR");
                }

                // int.Parse restores the userID that the lambda wrote with ToString. The round
                // trip is exact for any int.
                var report0 = ReportClass.GetReport(templateInfo.ReportTemplateID, conditions, false, uiCulture, isGregorian, reportTypeID, int.Parse(resultToken.Value));
                if (report0.Data == null)
                {
                    return new Result
                    {
                        ErrorType = ErrorType.InvalidReportCondition,
                    };
                }

                var dayStatusTypes = LawUtility.GetOtherMission().Select(n => string.Format("{0}/{1}", GlobalClass.ConvertFromXML(n.Name, uiCulture), n.ID)).ToList();
                dayStatusTypes.AddRange(LawUtility.GetOtherVacation().Select(n => string.Format("{0}/{1}", GlobalClass.ConvertFromXML(n.Name, uiCulture), n.ID)).ToList());

                var resultDayStatus = string.Empty;

                if (dayStatusTypes.Count == 0)
                {
                    resultDayStatus = Resource.ResourceManager.GetString("DayStatuses", culture);
                }
                else
                {
                    resultDayStatus = dayStatusTypes.Aggregate((a, b) => b + "/" + a);
                    resultDayStatus = resultDayStatus + "/" + Resource.ResourceManager.GetString("DayStatuses", culture);
                }

                // The same day-status string as in LoadReport is built above. The out parameter is
                // handed straight through, so PrivateLoadReportAsp creates the StiReport.
                return this.PrivateLoadReportAsp(report0, templateInfo, conditions, isIndividual, resultDayStatus, fullName, uiCulture, isGregorian, reportTypeID, out report);
            }
            return resultToken;
        }
        /// <summary>
        /// Fills the RequestReport template exactly as LoadRequestReport does, but skips Render and
        /// CheckReportOnInteractions. The compiled, data-filled report comes back through the out
        /// parameter, with a Result that carries no Value.
        /// </summary>
        [MethodIDAttribute(125)]
        public Result LoadRequestReportAsp(byte[] token, int requestID, string fullName, string uiCulture, out StiReport report)
        {
            report = null;
            var resultToken = GlobalClass.RunWithCheck(userID =>
            {
                return new Result
                {
                    IsSucceeded = true,
                    Value = userID.ToString()
                };
            }, token, MethodBase.GetCurrentMethod(), true);

            if (resultToken.IsSucceeded)
            {
                var request = RequestClass.GetRequestData(requestID);

                if (request == null)
                {
                    return new Result
                    {
                        IsSucceeded = false,
                        ErrorType = ErrorType.InvalidReportCondition,

                    };
                }
                // report is assigned only after the request is found, so the not-found path leaves
                // the out parameter null.
                report = new StiReport();
                report.CacheAllData = true;

                if (uiCulture == "en")
                {
                    report.Load(AppDomain.CurrentDomain.BaseDirectory + @"Reports\RequestReport.en.mrt");
                }
                else
                {
                    uiCulture = "fa";
                    report.Load(AppDomain.CurrentDomain.BaseDirectory + @"Reports\RequestReport.mrt");
                }

                if (TimeSettings.Instance.CustomerLogo != null)
                {
                    report.Dictionary.Variables["Image"].ValueObject = LoadCustomerLogo(TimeSettings.Instance.CustomerLogo);
                }

                report.Compile();

                report["RegisterDate"] = request.RequestDate;
                report["RequestID"] = request.RequestID;
                report["RequestSubTypeID"] = request.RequestSubTypeID;
                report["StartDate"] = request.StartDate;

                if (
                    LawUtility.Instance.IsDailyMission(request.RequestSubTypeID) ||
                    LawUtility.Instance.IsDailyVacation(request.RequestSubTypeID))
                {
                    if (request.EndDate.HasValue)
                    {
                        request.EndDate = request.EndDate.Value.AddDays(-1);
                    }
                }

                var culture = new CultureInfo(uiCulture);
                var statusParts = Resource.ResourceManager.GetString("RequestStatuses", culture).Split('/');

                report["EndDate"] = request.EndDate;
                report["RequestDescription"] = GlobalClass.ConvertFromXML(request.Comment, uiCulture);
                report["RequestRegisterarName"] = GlobalClass.ConvertFromXML(request.RequesterFullName, uiCulture);
                report["PersonnelCode"] = request.PersonelCode;
                report["FullName"] = GlobalClass.ConvertFromXML(request.FullName, uiCulture);
                report["WorkGroup"] = GlobalClass.ConvertFromXML(request.RequestTargets[0].WorkGroup, uiCulture);

                if (request.RequestStatus == null)
                {
                    if (request.ReferDatas.Count == 0)
                    {
                        report["RequsteStatus"] = statusParts[0];
                    }
                    else
                    {
                        report["RequsteStatus"] = statusParts[2];
                    }
                }
                else if (request.RequestStatus == true)
                {
                    report["RequsteStatus"] = statusParts[4];
                }
                else
                {
                    report["RequsteStatus"] = statusParts[6];
                }

                report["VerifyDate"] = request.VerifyDate;
                report["VerifierFullName"] = GlobalClass.ConvertFromXML(request.VerifierFullName, uiCulture);
                report["VerifyDescription"] = GlobalClass.ConvertFromXML(request.VerifyDescription, uiCulture);
                report["OfficeName"] = GlobalClass.ConvertFromXML(request.RequestTargets[0].Office, uiCulture);
                report["CompanyName"] = GlobalClass.ConvertFromXML(TimeSettings.Instance.CustomerName, uiCulture);
                report["RequestSubTypes"] = Resource.ResourceManager.GetString("RequestSubTypes", culture);
                report["RequestStatusTypes"] = Resource.ResourceManager.GetString("RequestStatuses", culture);

                // Nothing is rendered here. The report is returned through the out parameter after
                // ReferData is registered.
                report.RegBusinessObject("ReferData", request.ReferDatas);



                return new Result
                {
                    IsSucceeded = true,

                };
            }
            return resultToken;
        }

        [MethodIDAttribute(126)]
        public Result LoadAttentanceReportAsp(byte[] token, List<ReportCondition> conditions, string fullName, string uiCulture, out StiReport report)
        {
            report = null;
            // This check lambda puts no Value in its result, because the attendance data is not
            // filtered by userID.
            var resultToken = GlobalClass.RunWithCheck(userID =>
                {
                    return new Result
                    {
                        IsSucceeded = true
                    };
                }, token, MethodBase.GetCurrentMethod(), true);


            if (resultToken.IsSucceeded)
            {
                // The same condition rules as LoadAttentanceReport apply. Every listed OutputID
                // must be present, and OutputID 4 must hold a bool.
                var officeID = Convert.ToByte(conditions.First(n => n.OutputID == 1).ConditionValue);
                var workGroupID = (int?)conditions.First(n => n.OutputID == 2).ConditionValue;
                var userStatus = (int?)conditions.First(n => n.OutputID == 3).ConditionValue;

                var onlyNotExit = (bool)conditions.First(n => n.OutputID == 4).ConditionValue;

                string name = ((conditions.First(n => n.OutputID == 15).ConditionValue == null) || (((conditions.First(n => n.OutputID == 15).ConditionValue).ToString() == string.Empty))) ? null : ((conditions.First(n => n.OutputID == 15).ConditionValue).ToString()); 

                var day =
                  (TimeSpan?)conditions.First(n => n.OutputID == 7).ConditionValue;

                var night =
                      (TimeSpan?)conditions.First(n => n.OutputID == 8).ConditionValue;

                var fromHour =
                      (TimeSpan?)conditions.First(n => n.OutputID == 9).ConditionValue;

                var toHour =
                      (TimeSpan?)conditions.First(n => n.OutputID == 10).ConditionValue;

                var list = Minolin.Time.Traffic.TrafficClass.GetTrafficPanelUsers(officeID, userStatus, workGroupID, name, onlyNotExit, day, night, fromHour, toHour);

                var report0 = new Minolin.Time.Report.Report();
                var templateInfo = new ReportTemplateInfo
                {
                    IsPortrait = true,
                    ReportTemplateName = Resource.AttendanceReport,
                    ShowTrafficType = false
                };

                CultureInfo culture;
                try
                {
                    culture = new CultureInfo(uiCulture);
                }
                catch
                {
                    uiCulture = "fa";
                    culture = new CultureInfo(uiCulture);
                }

                report0.ReportTemplateDetails = new List<ReportTemplateDetail>();

                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("PersonnelCode", culture),
                    ColumnName = "PersonnelCode",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 1
                });
                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("FirstName", culture),
                    ColumnName = "FirstName",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 2
                });
                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("LastName", culture),
                    ColumnName = "LastName",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 3,
                    Sequence = 3

                });
                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("WorkGroup", culture),
                    ColumnName = "WorkGroup",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 4,
                    Sequence = 4

                });
                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("Office", culture),
                    ColumnName = "Office",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 4,
                    Sequence = 5
                });
                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("FirstTraffic", culture),
                    ColumnName = "FirstTraffic",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 6
                });

                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("LastTraffic", culture),
                    ColumnName = "LastTraffic",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 7
                });

                var data = new DataTable();
                foreach (var field in report0.ReportTemplateDetails)
                {
                    data.Columns.Add(field.ColumnName);
                }

                data.BeginLoadData();
                foreach (var trafficPanelUser in list)
                {
                    var row = data.NewRow();

                    row.BeginEdit();

                    row["PersonnelCode"] = trafficPanelUser.PersonelCode;
                    row["FirstName"] = GlobalClass.ConvertFromXML(trafficPanelUser.FirstName, uiCulture);
                    row["LastName"] = GlobalClass.ConvertFromXML(trafficPanelUser.LastName, uiCulture);
                    row["WorkGroup"] = GlobalClass.ConvertFromXML(trafficPanelUser.WorkGroupName, uiCulture);
                    row["Office"] = GlobalClass.ConvertFromXML(trafficPanelUser.OfficeName, uiCulture);
                    row["FirstTraffic"] = trafficPanelUser.First.HasValue ? trafficPanelUser.First.Value.ToString("HH:mm") : "";
                    row["LastTraffic"] = trafficPanelUser.Last.HasValue ? trafficPanelUser.Last.Value.ToString("HH:mm") : "";
                    row.EndEdit();
                    data.Rows.Add(row);
                }
                data.EndLoadData();

                report0.Data = data;
                // The layout matches LoadAttentanceReport. PrivateLoadReportAsp creates the
                // StiReport and assigns it to the out parameter.
                return this.PrivateLoadReportAsp(report0, templateInfo, conditions, false, null, fullName, uiCulture, false, 1, out report);



            }
            return resultToken;
        }

        [MethodIDAttribute(127)]
        public Result LoadInOutReportAsp(byte[] token, string fullName, string uiCulture, out StiReport report)
        {
            report = null;
            var resultToken = GlobalClass.RunWithCheck(userID =>
            {
                return new Result
                {
                    IsSucceeded = true,
                    Value = userID.ToString()
                };
            }, token, MethodBase.GetCurrentMethod(), true);

            if (resultToken.IsSucceeded)
            {
                // The parsed userID sets both which users are listed and which offices can name
                // them.
                var inOut = RequestClass.GetUsersInVacationMission(int.Parse(resultToken.Value));
                var offices = OrganizationClass.GetAuthorizedOffices(int.Parse(resultToken.Value));

                var report0 = new Minolin.Time.Report.Report();
                var templateInfo = new ReportTemplateInfo
                {
                    IsPortrait = true,
                    ReportTemplateName = Resource.InOutControlReport,
                    ShowTrafficType = false
                };

                CultureInfo culture;
                try
                {
                    culture = new CultureInfo(uiCulture);
                }
                catch
                {
                    uiCulture = "fa";
                    culture = new CultureInfo(uiCulture);
                }

                report0.ReportTemplateDetails = new List<ReportTemplateDetail>();

                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("FirstName", culture),
                    ColumnName = "FirstName",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 2
                });
                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("LastName", culture),
                    ColumnName = "LastName",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 3,
                    Sequence = 3

                });

                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("Office", culture),
                    ColumnName = "Office",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 4,
                    Sequence = 4
                });

                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("RequestSubType", culture),
                    ColumnName = "RequestSubType",
                    ResourceName = "RequestSubTypes",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 5,
                    Sequence = 5
                });

                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("StartDate", culture),
                    ColumnName = "StartDate",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 6,
                    Formatting = 10,
                });
                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("FromTime", culture),
                    ColumnName = "FromTime",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 7
                });

                report0.ReportTemplateDetails.Add(new ReportTemplateDetail
                {
                    Caption = Resource.ResourceManager.GetString("ToTime", culture),
                    ColumnName = "ToTime",
                    FieldWidth = 1,
                    FontSize = 12,
                    OutputID = 2,
                    Width = 2,
                    Sequence = 8
                });

                var data = new DataTable();
                foreach (var field in report0.ReportTemplateDetails)
                {
                    data.Columns.Add(field.ColumnName);
                }

                data.BeginLoadData();
                foreach (var item in inOut.InOutUsers)
                {
                    var row = data.NewRow();

                    row.BeginEdit();

                    row["FirstName"] = GlobalClass.ConvertFromXML(item.FirstName, uiCulture);
                    row["LastName"] = GlobalClass.ConvertFromXML(item.LastName, uiCulture);
                    row["Office"] = GlobalClass.ConvertFromXML(offices.First(n => n.OfficeID == item.OfficeID).OfficeName, uiCulture);

                    row["RequestSubType"] = item.RequestSubTypeID;

                    row["StartDate"] = item.StartDate;
                    row["FromTime"] = item.StartDate.ToString("HH:mm");
                    row["ToTime"] = item.EndDate.ToString("HH:mm");
                    row.EndEdit();
                    data.Rows.Add(row);
                }
                data.EndLoadData();

                report0.Data = data;

                var conditions = new List<ReportCondition>();
                conditions.Add(new ReportCondition
                {
                    OutputID = 5,
                    ConditionValue = DateTime.Today
                });

                conditions.Add(new ReportCondition
                {
                    OutputID = 6,
                    ConditionValue = DateTime.Today.AddDays(1)
                });

                // Today and tomorrow are passed as OutputIDs 5 and 6, so FromDate and ToDate both
                // show today, as in LoadInOutReport.
                return this.PrivateLoadReportAsp(report0, templateInfo, conditions, false, null, fullName, uiCulture, false, 1, out report);

            }
            return resultToken;

        }


        /// <summary>
        /// Turns a data-filled Report and its ReportTemplateDetails into a rendered Stimulsoft
        /// report. It loads the individual or group .mrt, sets the header variables, builds the
        /// DataBand sort and creates header, row and optional footer panels with one text cell per
        /// column. It then declares matching data-source columns, binds r.Data, renders and returns
        /// the helper's string joined with HasInvalidProcess. For individual reports it also
        /// changes the caller's r.ReportTemplateDetails list.
        /// </summary>
        private Result PrivateLoadReport(Minolin.Time.Report.Report r, ReportTemplateInfo templateInfo, List<ReportCondition> conditions, bool isIndividual, string dayStatusTypes, string fullName, string uiCulture, bool isGregorian, int reportTypeID)
        {
            try
            {
                // requestSubTypes stays null except for ReportID 8. Only a column with OutputID
                // 607 reads it.
                string requestSubTypes = null;
                CultureInfo culture;
                try
                {
                    culture = new CultureInfo(uiCulture);
                }
                catch
                {
                    uiCulture = "fa";
                    culture = new CultureInfo(uiCulture);
                }

                if (templateInfo.ReportID == 8)
                {
                    requestSubTypes = Resource.ResourceManager.GetString("RequestSubTypes", culture);
                    // Non-systemic laws of LawTypeID 1 or 2 that have no parent, or one of the two
                    // listed parent IDs, become name/ID pairs. Aggregate reverses their order as
                    // in LoadReport, and the Count check avoids Aggregate's exception on an empty
                    // sequence.
                    var parts = GlobalClass.GetDefaultLaws().Where(n => !n.IsSystemic && ( n.LawTypeID == 1 || n.LawTypeID == 2) && (!n.ParentID.HasValue || n.ParentID==340 ||n.ParentID==319)).Select(n => GlobalClass.ConvertFromXML(n.LawName, uiCulture) + "/" + n.LawID);
                    if (parts.Count() > 0)
                    {
                        requestSubTypes = requestSubTypes + "/" + parts.Aggregate((a, b) => b + "/" + a);
                    }
                }

                var report = new StiReport();
                report.CacheAllData = true;
                var repoertFileName = string.Empty;

                

                // reportTypeID 2 forces the group template even when isIndividual is set. The same
                // isIndividual && reportTypeID != 2 test recurs below for sorting, row shading,
                // footer sums and landscape width, and all of them must stay in step with this
                // one.
                if (isIndividual && reportTypeID != 2)
                {
                    if (uiCulture == "en")
                    {
                        repoertFileName = AppDomain.CurrentDomain.BaseDirectory + @"Reports\IndividualReport.en.mrt";
                    }
                    else
                    {
                        repoertFileName = AppDomain.CurrentDomain.BaseDirectory + @"Reports\IndividualReport.mrt";
                    }
                }
                else
                {
                    if (uiCulture == "en")
                    {
                        repoertFileName = AppDomain.CurrentDomain.BaseDirectory + @"Reports\GroupReport.en.mrt";
                    }
                    else
                    {
                        repoertFileName = AppDomain.CurrentDomain.BaseDirectory + @"Reports\GroupReport.mrt";
                    }
                }

                // Template files are looked up under Reports in the application base directory. A
                // missing file makes Load throw, which the catch logs and rethrows.
                report.Load(repoertFileName);

                // Columns are declared on the template's first data source. The first page must
                // contain bands named GroupHeaderBand, GroupFooterBand and DataBand; a missing one
                // leaves its as-cast null and fails at first use.
                StiDataSource dataSource = report.Dictionary.DataSources[0];

                var GroupHeaderBand = report.Pages[0].Components["GroupHeaderBand"] as StiGroupHeaderBand;
                var GroupFooterBand = report.Pages[0].Components["GroupFooterBand"] as StiGroupFooterBand;
                var DataBand = report.Pages[0].Components["DataBand"] as StiDataBand;


                StiText txtRow = null;
                StiText txtHeader = null;
                StiText txtFooter = null;

                StiText trafficTypePanel = null;
                
                report.Dictionary.Variables["PageHeaderTitle"].Value = GlobalClass.ConvertFromXML(templateInfo.ReportTemplateName, uiCulture);
                report.Dictionary.Variables["CompanyName"].Value = GlobalClass.ConvertFromXML(TimeSettings.Instance.CustomerName, uiCulture);

                // isGregorian chooses between DateTime.Today in yyyy/MM/dd and
                // ShamsiDate.Today.ToString(). The same choice formats FromDate and ToDate.
                if (isGregorian)
                {
                    report.Dictionary.Variables["ReportDate"].Value = DateTime.Today.ToString("yyyy/MM/dd");

                }
                else
                {
                    report.Dictionary.Variables["ReportDate"].Value = ShamsiDate.Today.ToString();
                }
                report.Dictionary.Variables["ReportTime"].Value = DateTime.Now.ToString("HH:mm");

                // Group reports print the period. OutputID 5 is shown as FromDate, and OutputID 6
                // minus one day as ToDate, so an end value of day N+1 prints as N. A missing
                // condition, or one whose value is null, leaves the variable as the template
                // defines it.
                if (!isIndividual)
                {
                    if (conditions.FirstOrDefault(n => n.OutputID == 5) != null)
                    {
                        var day = (DateTime?)conditions.First(n => n.OutputID == 5).ConditionValue;


                        if (day.HasValue)
                        {
                            if (isGregorian)
                            {
                                report.Dictionary.Variables["FromDate"].Value = day.Value.ToString("yyyy/MM/dd");
                            }
                            else
                            {
                                report.Dictionary.Variables["FromDate"].Value = ShamsiDate.FromGregorian(day.Value).ToString();
                            }
                        }
                    }

                    if (conditions.FirstOrDefault(n => n.OutputID == 6) != null)
                    {
                        var day = (DateTime?)conditions.First(n => n.OutputID == 6).ConditionValue;

                        if (day.HasValue)
                        {
                            if (isGregorian)
                            {
                                report.Dictionary.Variables["ToDate"].Value = day.Value.AddDays(-1).ToString("yyyy/MM/dd");
                            }
                            else
                            {
                                report.Dictionary.Variables["ToDate"].Value = ShamsiDate.FromGregorian(day.Value.AddDays(-1)).ToString();
                            }
                        }
                    }

                    // The DayStatusLegend resource is shown only on group reports whose ReportID
                    // is 2.
                    if (templateInfo.ReportID == 2)
                    {
                        report.Dictionary.Variables["Legend"].Value = Resource.ResourceManager.GetString("DayStatusLegend", culture);
                    }
                }

                if (TimeSettings.Instance.CustomerLogo != null)
                {
                    report.Dictionary.Variables["Logo"].ValueObject = LoadCustomerLogo(TimeSettings.Instance.CustomerLogo);
                }

                // DataBand.Sort receives a flat list of direction and column pairs. For an
                // individual report whose sorted fields are B (ascending, Sequence 1) and A
                // (descending, Sequence 2), the list is ASC UserID ASC B DESC A. If either field
                // has one of the listed OutputIDs, it becomes ASC B DESC A ASC UserID.
                var sortDetermined = new List<string>();
                bool sortDetermined2 = false;

                // When no sorted field has one of the listed OutputIDs, UserID leads the sort.
                // Otherwise UserID is appended after the fields. sortDetermined2 records which
                // case ran, so UserID is added only once either way.
                if (isIndividual && reportTypeID != 2 && !r.ReportTemplateDetails.Where(n => n.IsSorted).Any(n => n.OutputID == 12 || n.OutputID == 13 || n.OutputID == 14 || n.OutputID == 21 || n.OutputID == 22 || n.OutputID == 110))
                {
                    sortDetermined.Add("ASC");
                    sortDetermined.Add("UserID");
                    sortDetermined2 = true;
                }



                // A field with OutputID 1 never joins the sort, even when IsSorted is set. The
                // others are added in Sequence order.
                foreach (var source in r.ReportTemplateDetails.Where(n => n.IsSorted && n.OutputID != 1).OrderBy(n => n.Sequence))
                {
                    if (source.IsDescend)
                    {
                        sortDetermined.Add("DESC");
                        sortDetermined.Add(source.ColumnName);
                    }
                    else
                    {
                        sortDetermined.Add("ASC");
                        sortDetermined.Add(source.ColumnName);
                    }
                }

                if (isIndividual && reportTypeID != 2 && !sortDetermined2)
                {
                    sortDetermined.Add("ASC");
                    sortDetermined.Add("UserID");
                }


                DataBand.Sort = sortDetermined.ToArray();

                // panelY is the header panel's top offset. panelHeight is its height, 0.6 unless a
                // vertical caption needs more.
                var panelY = 0d;
                var panelHeight = 0.6d;

                if (r.ReportTemplateDetails.Any(n => n.IsVerticalColumn))
                {
                    // The widest vertical caption is measured in device-independent pixels (1/96
                    // inch) and converted to centimetres, so a caption 192 wide gives 192 / 96 *
                    // 2.54 = 5.08. ConvertFromXML runs first, so the measured text matches the
                    // printed caption.
                    panelHeight = (r.ReportTemplateDetails.Where(n => n.IsVerticalColumn).Max(n => GetMeasureSring(GlobalClass.ConvertFromXML(n.Caption, uiCulture), culture, n.FontSize)) / 96) * 2.54;
                }

                // Page widths in the same units: 21 for portrait and 29.7 for landscape. They are
                // used only to centre the grid.
                var parentWidth = 21.0;
                if (!templateInfo.IsPortrait)
                {
                    parentWidth = 29.7;
                }

                // Three panels carry the grid: PHeader goes in the group header band, PRow in the
                // data band and is repeated per record, and PFooter goes in the group footer band.
                var PRow = new StiPanel();
                PRow.Name = "PanelRow";

                var PFooter = new StiPanel();
                PFooter.Name = "PanelFooter";

                var PHeader = new StiPanel();
                PHeader.Name = "PanelColumn";


                if (!isIndividual || reportTypeID == 2)
                {
                    // Group reports shade every even Line light gray and print fullName as
                    // ReporterName.
                    PRow.Conditions.Add(new StiCondition("Line % 2 == 0", Color.Black, Color.LightGray,
                                                         new Font("B Nazanin", 12), true));
                    report.Dictionary.Variables["ReporterName"].Value = GlobalClass.ConvertFromXML(fullName, uiCulture);
                }
                else
                {
                    // Individual reports start the header panel at y 1.6.
                    panelY = 1.6;
                    // The predicate selects the identity columns WorkGroup, Office, UserID,
                    // CardNo, PersonelCode, FirstName, LastName and DayStatusID, which are taken
                    // out of the grid. This runs on the caller's list, and before totalWidth is
                    // summed, so their widths are not counted.
                    r.ReportTemplateDetails.RemoveBy(delegate(ReportTemplateDetail n)
                                                         {
                                                             return (
                                                                         n.ColumnName == "WorkGroup" ||
                                                                         n.ColumnName == "Office" ||
                                                                         n.ColumnName == "UserID" ||
                                                                         n.ColumnName == "CardNo" ||
                                                                         n.ColumnName == "PersonelCode" ||
                                                                         n.ColumnName == "FirstName" ||
                                                                         n.ColumnName == "LastName" ||
                                                                         n.ColumnName == "DayStatusID")
                                                                         ;
                                                         });
                    // These fields are declared on the data source directly because the grid loop
                    // no longer declares them. The group condition and row colouring below still
                    // read UserID and DayStatusID.
                    dataSource.Columns.Add("TrafficTypeID", typeof(byte));
                    dataSource.Columns.Add("UserID", typeof(int));
                    dataSource.Columns.Add("PersonelCode", typeof(string));
                    dataSource.Columns.Add("FirstName", typeof(string));
                    dataSource.Columns.Add("LastName", typeof(string));
                    dataSource.Columns.Add("WorkGroup", typeof(string));
                    dataSource.Columns.Add("Office", typeof(string));
                    dataSource.Columns.Add("CardNo", typeof(string));
                    dataSource.Columns.Add("DayStatusID", typeof(byte));

                    // Rows with DayStatusID 1 get a pink fill, and rows with DayStatusID 3 a gray
                    // fill.
                    PRow.Conditions.Add(new StiCondition("DataSource.DayStatusID == 1", Color.Black, Color.FromArgb(248, 192, 202),
                                                         new Font("B Nazanin", 12), true));
                    PRow.Conditions.Add(new StiCondition("DataSource.DayStatusID == 3", Color.Black, Color.FromArgb(192, 193, 196),
                                                         new Font("B Nazanin", 12), true));

                    // Each UserID forms a group, and the groups are sorted by UserID in descending
                    // order.
                    GroupHeaderBand.SortDirection = Stimulsoft.Report.Components.StiGroupSortDirection.Descending;
                    GroupHeaderBand.Condition.Value = "{DataSource.UserID}";
                }

                var totalWidth = r.ReportTemplateDetails.Sum(n => n.Width);
                // Centres the grid: x = (page width - total column width) / 2 - 0.5. For 15 units
                // of columns on a landscape page, x = (29.7 - 15) / 2 - 0.5 = 6.85. x goes
                // negative when the columns are wider than the page.
                var x = (parentWidth - totalWidth) / 2 - 0.5;

                PHeader.ClientRectangle = new RectangleD(x, panelY, totalWidth, panelHeight);
                PRow.ClientRectangle = new RectangleD(x, 0, totalWidth, 0.6);
                PFooter.ClientRectangle = new RectangleD(x, 0, totalWidth, 0.6);

                // Panels get a heavier outer border of 3, and each cell gets a border of 1. The
                // row panel has only left and right edges, so stacked rows join up.
                PRow.Border = new StiBorder(StiBorderSides.Left | StiBorderSides.Right, Color.Black, 3, StiPenStyle.Solid);
                PHeader.Border = new StiBorder(StiBorderSides.All, Color.Black, 3f, StiPenStyle.Solid);
                PHeader.Brush = new StiSolidBrush(Color.Orange);

                PFooter.Border = new StiBorder(StiBorderSides.All, Color.Black, 3f, StiPenStyle.Solid);
                PFooter.Brush = new StiSolidBrush(Color.Orange);

                var currentX = 0d;

                IOrderedEnumerable<Minolin.Time.Report.ReportTemplateDetail> orderedFields = null;

                // Only the exact string "fa" reverses the order. The highest Sequence is placed at
                // x 0, so the first column ends up at the right edge; "fa-IR" and every other
                // value run left to right. With Sequences 1, 2, 3 and widths 2, 2, 3, "fa" places
                // 3 at 0, 2 at 3 and 1 at 5.
                if (uiCulture == "fa")
                {
                    orderedFields = r.ReportTemplateDetails.OrderByDescending(n => n.Sequence);
                }
                else
                {
                    orderedFields = r.ReportTemplateDetails.OrderBy(n => n.Sequence);
                }

                // Each field produces a header cell and a row cell at currentX, plus a footer cell
                // when it qualifies. Each branch also declares the field's data-source column with
                // the type its expression expects.
                foreach (var gridField in orderedFields)
                {
                    txtRow = new StiText();
                    txtHeader = new StiText();
                    txtRow.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                    txtRow.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                    txtRow.Name = gridField.ColumnName;

                    // Exact "fa" uses B Nazanin at the field's FontSize, and every other culture
                    // uses Tahoma.
                    if (uiCulture == "fa")
                    {
                        txtRow.Font = new Font("B Nazanin", (float)gridField.FontSize);
                        txtHeader.Font = new Font("B Nazanin", (float)gridField.FontSize);
                    }
                    else
                    {
                        txtRow.Font = new Font("Tahoma", (float)gridField.FontSize);
                        txtHeader.Font = new Font("Tahoma", (float)gridField.FontSize);
                    }

                    txtRow.WordWrap = true;
                    txtRow.ClientRectangle = new RectangleD(currentX, 0, gridField.Width, 0.6);
                    txtRow.Border = new StiBorder(StiBorderSides.All, Color.Black, 1f, StiPenStyle.Solid);
                    txtHeader.Border = new StiBorder(StiBorderSides.All, Color.Black, 1f, StiPenStyle.Solid);

                    txtHeader.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                    txtHeader.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                    txtHeader.Name = "H" + gridField.ColumnName;

                    // Vertical captions are rotated 90 degrees, which is why panelHeight was sized
                    // from their measured width.
                    if (gridField.IsVerticalColumn)
                    {
                        txtHeader.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 90.0f, System.Drawing.Text.HotkeyPrefix.Hide, System.Drawing.StringTrimming.None);
                    }

                    txtHeader.ClientRectangle = new RectangleD(currentX, 0, gridField.Width, panelHeight);

                    // A ColumnName containing "{" marks an expression column. It shows the running
                    // Line number and declares no data-source column.
                    if (!gridField.ColumnName.Contains("{"))
                    {
                        txtHeader.Text = GlobalClass.ConvertFromXML(gridField.Caption, uiCulture);
                        txtRow.TextFormat = new StiGeneralFormatService();
                        // Formatting 3 binds a bool column through GetResource over the field's
                        // ResourceName resource. Formatting 2 shows the value as plain text, and
                        // any other value wraps it in CustomFormat with that number.
                        if (gridField.Formatting != null)
                        {
                            if ((int?)gridField.Formatting == 3)
                            {
                                dataSource.Columns.Add(gridField.ColumnName, typeof(bool));
                                txtRow.Text = "{ GetResource(\"" + Resource.ResourceManager.GetString(gridField.ResourceName, culture) + "\",DataSource." + gridField.ColumnName + ")}";
                            }
                            else if ((int?)gridField.Formatting == 2)
                            {
                                dataSource.Columns.Add(gridField.ColumnName, typeof(string));
                                txtRow.Text = "{DataSource." + gridField.ColumnName + "}";
                            }
                            else
                            {
                                dataSource.Columns.Add(gridField.ColumnName, typeof(string));
                                txtRow.Text = "{CustomFormat(DataSource." + gridField.ColumnName + "," + gridField.Formatting.Value + ")}";
                            }
                        }
                        else if (gridField.HasSum)
                        {
                            // A summed field without Formatting is declared as int, so the footer
                            // Sum works on numbers.
                            dataSource.Columns.Add(gridField.ColumnName, typeof(int));
                            txtRow.Text = "{DataSource." + gridField.ColumnName + "}";
                        }
                        else
                        {
                            // Without a ResourceName the column is text. OutputIDs 204 to 217 are
                            // shown through GetTraffic instead of the raw value.
                            if (string.IsNullOrEmpty(gridField.ResourceName))
                            {
                                dataSource.Columns.Add(gridField.ColumnName, typeof(string));

                                if (gridField.OutputID >= 204 &&
                                    gridField.OutputID <= 217)
                                {
                                    // ShowTrafficType splits the 0.6-high cell in two. The time
                                    // takes the top 0.3 with top-aligned text, and a second
                                    // 0.3-high text below it shows GetTrafficType with the
                                    // TrafficTypes and TrafficRequestDevice resources. The borders
                                    // are split so the pair reads as one cell.
                                    if (templateInfo.ShowTrafficType)
                                    {
                                        trafficTypePanel = new StiText();

                                        trafficTypePanel.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                        trafficTypePanel.Name = "T" + gridField.ColumnName;
                                        trafficTypePanel.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                        trafficTypePanel.Font = new Font("B Nazanin", 6);
                                        trafficTypePanel.ClientRectangle = new RectangleD(currentX, 0.3, gridField.Width, 0.3);
                                        trafficTypePanel.Border = new StiBorder(StiBorderSides.Left | StiBorderSides.Right | StiBorderSides.Bottom, Color.Black, 1f, StiPenStyle.Solid);
                                        txtRow.Border = new StiBorder(StiBorderSides.Left | StiBorderSides.Top | StiBorderSides.Right, Color.Black, 1f, StiPenStyle.Solid);

                                        ((StiSimpleText)trafficTypePanel).Text = "{GetTrafficType(DataSource." + gridField.ColumnName + ",\"" + Resource.ResourceManager.GetString("TrafficTypes", culture) + "\",\"" + Resource.ResourceManager.GetString("TrafficRequestDevice", culture) + "\")}";

                                        txtRow.ClientRectangle = new RectangleD(currentX, 0, gridField.Width, 0.3);
                                        txtRow.Text = "{GetTraffic(DataSource." + gridField.ColumnName + ")}";
                                        txtRow.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Top;
                                    }
                                    else
                                    {
                                        txtRow.Text = "{GetTraffic(DataSource." + gridField.ColumnName + ")}";
                                    }
                                }
                                else
                                {
                                    txtRow.Text = "{DataSource." + gridField.ColumnName + "}";
                                }
                            }
                            else
                            {
                                // With a ResourceName the stored value is an int key looked up by
                                // GetResource. OutputID 15 uses the caller's dayStatusTypes
                                // string, 607 uses the requestSubTypes built above, and any other
                                // OutputID uses the named resource for the culture.
                                if (gridField.OutputID == 15)
                                {
                                    txtRow.Text = "{GetResource(\"" + dayStatusTypes + "\",DataSource." + gridField.ColumnName + ")}";
                                }
                                else if (gridField.OutputID == 607)
                                {
                                    txtRow.Text = "{GetResource(\"" + requestSubTypes + "\",DataSource." + gridField.ColumnName + ")}";
                                }
                                else
                                {
                                    txtRow.Text = "{GetResource(\"" + Resource.ResourceManager.GetString(gridField.ResourceName, culture) + "\",DataSource." + gridField.ColumnName + ")}";
                                }
                                dataSource.Columns.Add(gridField.ColumnName, typeof(int));
                            }
                        }
                    }
                    else
                    {
                        // Expression columns still get their caption in the header.
                        txtHeader.Text = GlobalClass.ConvertFromXML(gridField.Caption, uiCulture);
                        txtRow.Text = "{Line}";
                    }
                    // Sum 

                    if (gridField.HasSum && isIndividual && reportTypeID != 2)
                    {
                        // Footer sums appear only in individual reports. Each one sums its column
                        // and is wrapped in CustomFormat when the field has a Formatting.
                        txtFooter = new StiText();
                        txtFooter.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                        txtFooter.ClientRectangle = new RectangleD(currentX, 0, gridField.Width, 0.6);
                        txtFooter.Border = new StiBorder(StiBorderSides.All, Color.Black, 1f, StiPenStyle.Solid);
                        txtFooter.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                        txtFooter.Name = "F" + gridField.ColumnName;


                        if (uiCulture == "fa")
                        {
                            txtFooter.Font = new Font("B Nazanin", (float)gridField.FontSize);
                        }
                        else
                        {
                            txtFooter.Font = new Font("Tahoma", (float)gridField.FontSize);
                        }
                        if (gridField.Formatting != null)
                        {
                            txtFooter.Text = "{CustomFormat(Sum(DataSource." + gridField.ColumnName + ")," + gridField.Formatting.Value + ")}";
                        }
                        else
                        {
                            txtFooter.Text = "{Sum(DataSource." + gridField.ColumnName + ")}";
                        }

                        PFooter.Components.Add(txtFooter);
                    }


                    // Every field gets a header cell. For OutputIDs 204 to 217 with
                    // ShowTrafficType, the traffic-type text is added to the row panel next to the
                    // time cell.
                    PHeader.Components.Add(txtHeader);

                    if (gridField.OutputID >= 204 &&
                        gridField.OutputID <= 217)
                    {
                        PRow.Components.Add(txtRow);

                        if (templateInfo.ShowTrafficType)
                        {
                            PRow.Components.Add(trafficTypePanel);
                        }
                    }
                    else
                    {
                        PRow.Components.Add(txtRow);
                    }
                    // currentX advances by each width, so cells sit edge to edge from 0 to
                    // totalWidth inside their panel, and the panel's own x does the centring.
                    currentX += gridField.Width;
                }

                // Each panel gets its band as Parent and is also added to that band's Components.
                PRow.Parent = (StiContainer)DataBand;
                PHeader.Parent = (StiContainer)GroupHeaderBand;
                PFooter.Parent = (StiContainer)GroupFooterBand;

                ((StiContainer)GroupHeaderBand).Components.Add(PHeader);
                ((StiContainer)DataBand).Components.Add(PRow);
                // PFooter joins the footer band only when at least one sum cell was created, so
                // group reports print no empty footer panel.
                if (((StiContainer)PFooter).Components.Count > 0)
                {
                    ((StiContainer)GroupFooterBand).Components.Add(PFooter);
                }

                // r.Data is registered only after every data-source column has been declared.
                report.RegData(r.Data);

                // Landscape individual reports widen the template's Panel5 in the group header to
                // 12. The template must contain a component of that name.
                if (templateInfo.IsPortrait)
                {
                    report.Pages[0].Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
                }
                else
                {
                    if (isIndividual && reportTypeID != 2)
                    {
                        GroupHeaderBand.Components["Panel5"].Width = 12;
                    }
                    report.Pages[0].Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
                }
                report.Render(false);

                
                // Value joins the helper's string and HasInvalidProcess with a semicolon, so it
                // ends in ";True" or ";False".
                var path = StiSLRenderingReportHelper.CheckReportOnInteractions(report, true);
                return new Result { IsSucceeded = true, Value = path + ";" + r.HasInvalidProcess};
            }
            catch (Exception ex)
            {
                // Errors are logged under "Report" and rethrown with throw, which keeps the
                // original stack trace for the calling operation.
                Result.Logger.AddLog("Report", ex);
                throw;
            }
        }
        /// <summary>
        /// Same layout as PrivateLoadReport, with these differences: the StiReport is created into
        /// the out parameter and is never rendered, and CacheAllData is not set. Each header cell
        /// also gets its own orange fill, and vertical captions use a different first flag in
        /// TextOptions. Value holds only HasInvalidProcess, as "True" or "False".
        /// </summary>
        private Result PrivateLoadReportAsp(Minolin.Time.Report.Report r, ReportTemplateInfo templateInfo, List<ReportCondition> conditions, bool isIndividual, string dayStatusTypes, string fullName, string uiCulture, bool isGregorian, int reportTypeID, out StiReport report)
        {
            try
            {
                string requestSubTypes = null;
                CultureInfo culture;
                try
                {
                    culture = new CultureInfo(uiCulture);
                }
                catch
                {
                    uiCulture = "fa";
                    culture = new CultureInfo(uiCulture);
                }

                if (templateInfo.ReportID == 8)
                {
                    requestSubTypes = Resource.ResourceManager.GetString("RequestSubTypes", culture);
                    var parts = GlobalClass.GetDefaultLaws().Where(n => !n.IsSystemic && ( n.LawTypeID == 1 || n.LawTypeID == 2) && (!n.ParentID.HasValue || n.ParentID==340 ||n.ParentID==319)).Select(n => GlobalClass.ConvertFromXML(n.LawName, uiCulture) + "/" + n.LawID);
                    if (parts.Count() > 0)
                    {
                        requestSubTypes = requestSubTypes + "/" + parts.Aggregate((a, b) => b + "/" + a);
                    }
                }

                report = new StiReport();
                var repoertFileName = string.Empty;



                if (isIndividual && reportTypeID != 2)
                {
                    if (uiCulture == "en")
                    {
                        repoertFileName = AppDomain.CurrentDomain.BaseDirectory + @"Reports\IndividualReport.en.mrt";
                    }
                    else
                    {
                        repoertFileName = AppDomain.CurrentDomain.BaseDirectory + @"Reports\IndividualReport.mrt";
                    }
                }
                else
                {
                    if (uiCulture == "en")
                    {
                        repoertFileName = AppDomain.CurrentDomain.BaseDirectory + @"Reports\GroupReport.en.mrt";
                    }
                    else
                    {
                        repoertFileName = AppDomain.CurrentDomain.BaseDirectory + @"Reports\GroupReport.mrt";
                    }
                }

                report.Load(repoertFileName);

                StiDataSource dataSource = report.Dictionary.DataSources[0];

                var GroupHeaderBand = report.Pages[0].Components["GroupHeaderBand"] as StiGroupHeaderBand;
                var GroupFooterBand = report.Pages[0].Components["GroupFooterBand"] as StiGroupFooterBand;
                var DataBand = report.Pages[0].Components["DataBand"] as StiDataBand;


                StiText txtRow = null;
                StiText txtHeader = null;
                StiText txtFooter = null;

                StiText trafficTypePanel = null;

                report.Dictionary.Variables["PageHeaderTitle"].Value = GlobalClass.ConvertFromXML(templateInfo.ReportTemplateName, uiCulture);
                report.Dictionary.Variables["CompanyName"].Value = GlobalClass.ConvertFromXML(TimeSettings.Instance.CustomerName, uiCulture);

                if (isGregorian)
                {
                    report.Dictionary.Variables["ReportDate"].Value = DateTime.Today.ToString("yyyy/MM/dd");

                }
                else
                {
                    report.Dictionary.Variables["ReportDate"].Value = ShamsiDate.Today.ToString();
                }
                report.Dictionary.Variables["ReportTime"].Value = DateTime.Now.ToString("HH:mm");

                if (!isIndividual)
                {
                    if (conditions.FirstOrDefault(n => n.OutputID == 5) != null)
                    {
                        var day = (DateTime?)conditions.First(n => n.OutputID == 5).ConditionValue;


                        if (day.HasValue)
                        {
                            if (isGregorian)
                            {
                                report.Dictionary.Variables["FromDate"].Value = day.Value.ToString("yyyy/MM/dd");
                            }
                            else
                            {
                                report.Dictionary.Variables["FromDate"].Value = ShamsiDate.FromGregorian(day.Value).ToString();
                            }
                        }
                    }

                    if (conditions.FirstOrDefault(n => n.OutputID == 6) != null)
                    {
                        var day = (DateTime?)conditions.First(n => n.OutputID == 6).ConditionValue;

                        if (day.HasValue)
                        {
                            if (isGregorian)
                            {
                                report.Dictionary.Variables["ToDate"].Value = day.Value.AddDays(-1).ToString("yyyy/MM/dd");
                            }
                            else
                            {
                                report.Dictionary.Variables["ToDate"].Value = ShamsiDate.FromGregorian(day.Value.AddDays(-1)).ToString();
                            }
                        }
                    }

                    if (templateInfo.ReportID == 2)
                    {
                        report.Dictionary.Variables["Legend"].Value = Resource.ResourceManager.GetString("DayStatusLegend", culture);
                    }
                }

                if (TimeSettings.Instance.CustomerLogo != null)
                {
                    report.Dictionary.Variables["Logo"].ValueObject = LoadCustomerLogo(TimeSettings.Instance.CustomerLogo);
                }

                var sortDetermined = new List<string>();
                bool sortDetermined2 = false;

                if (isIndividual && reportTypeID != 2 && !r.ReportTemplateDetails.Where(n => n.IsSorted).Any(n => n.OutputID == 12 || n.OutputID == 13 || n.OutputID == 14 || n.OutputID == 21 || n.OutputID == 22 || n.OutputID == 110))
                {
                    sortDetermined.Add("ASC");
                    sortDetermined.Add("UserID");
                    sortDetermined2 = true;
                }



                foreach (var source in r.ReportTemplateDetails.Where(n => n.IsSorted && n.OutputID != 1).OrderBy(n => n.Sequence))
                {
                    if (source.IsDescend)
                    {
                        sortDetermined.Add("DESC");
                        sortDetermined.Add(source.ColumnName);
                    }
                    else
                    {
                        sortDetermined.Add("ASC");
                        sortDetermined.Add(source.ColumnName);
                    }
                }
                if (isIndividual && reportTypeID != 2 && !sortDetermined2)
                {
                    sortDetermined.Add("ASC");
                    sortDetermined.Add("UserID");
                }

                DataBand.Sort = sortDetermined.ToArray();

                var panelY = 0d;
                var panelHeight = 0.6d;

                if (r.ReportTemplateDetails.Any(n => n.IsVerticalColumn))
                {
                    panelHeight = (r.ReportTemplateDetails.Where(n => n.IsVerticalColumn).Max(n => GetMeasureSring(GlobalClass.ConvertFromXML(n.Caption, uiCulture), culture, n.FontSize)) / 96) * 2.54;
                }

                var parentWidth = 21.0;
                if (!templateInfo.IsPortrait)
                {
                    parentWidth = 29.7;
                }

                var PRow = new StiPanel();
                PRow.Name = "PanelRow";

                var PFooter = new StiPanel();
                PFooter.Name = "PanelFooter";

                var PHeader = new StiPanel();
                PHeader.Name = "PanelColumn";


                if (!isIndividual || reportTypeID == 2)
                {
                    PRow.Conditions.Add(new StiCondition("Line % 2 == 0", Color.Black, Color.LightGray,
                                                         new Font("B Nazanin", 12), true));
                    report.Dictionary.Variables["ReporterName"].Value = GlobalClass.ConvertFromXML(fullName, uiCulture);
                }
                else
                {
                    panelY = 1.6;
                    r.ReportTemplateDetails.RemoveBy(delegate(ReportTemplateDetail n)
                                                         {
                                                             return (
                                                                         n.ColumnName == "WorkGroup" ||
                                                                         n.ColumnName == "Office" ||
                                                                         n.ColumnName == "UserID" ||
                                                                         n.ColumnName == "CardNo" ||
                                                                         n.ColumnName == "PersonelCode" ||
                                                                         n.ColumnName == "FirstName" ||
                                                                         n.ColumnName == "LastName" ||
                                                                         n.ColumnName == "DayStatusID")
                                                                         ;
                                                         });
                    dataSource.Columns.Add("TrafficTypeID", typeof(byte));
                    dataSource.Columns.Add("UserID", typeof(int));
                    dataSource.Columns.Add("PersonelCode", typeof(string));
                    dataSource.Columns.Add("FirstName", typeof(string));
                    dataSource.Columns.Add("LastName", typeof(string));
                    dataSource.Columns.Add("WorkGroup", typeof(string));
                    dataSource.Columns.Add("Office", typeof(string));
                    dataSource.Columns.Add("CardNo", typeof(string));
                    dataSource.Columns.Add("DayStatusID", typeof(byte));

                    PRow.Conditions.Add(new StiCondition("DataSource.DayStatusID == 1", Color.Black, Color.FromArgb(248, 192, 202),
                                                         new Font("B Nazanin", 12), true));
                    PRow.Conditions.Add(new StiCondition("DataSource.DayStatusID == 3", Color.Black, Color.FromArgb(192, 193, 196),
                                                         new Font("B Nazanin", 12), true));

                    GroupHeaderBand.SortDirection = Stimulsoft.Report.Components.StiGroupSortDirection.Descending;
                    GroupHeaderBand.Condition.Value = "{DataSource.UserID}";
                }

                var totalWidth = r.ReportTemplateDetails.Sum(n => n.Width);
                var x = (parentWidth - totalWidth) / 2 - 0.5;

                PHeader.ClientRectangle = new RectangleD(x, panelY, totalWidth, panelHeight);
                PRow.ClientRectangle = new RectangleD(x, 0, totalWidth, 0.6);
                PFooter.ClientRectangle = new RectangleD(x, 0, totalWidth, 0.6);

                PRow.Border = new StiBorder(StiBorderSides.Left | StiBorderSides.Right, Color.Black, 3, StiPenStyle.Solid);
                PHeader.Border = new StiBorder(StiBorderSides.All, Color.Black, 3f, StiPenStyle.Solid);
                PHeader.Brush = new StiSolidBrush(Color.Orange);

                PFooter.Border = new StiBorder(StiBorderSides.All, Color.Black, 3f, StiPenStyle.Solid);
                PFooter.Brush = new StiSolidBrush(Color.Orange);

                var currentX = 0d;

                IOrderedEnumerable<Minolin.Time.Report.ReportTemplateDetail> orderedFields = null;

                if (uiCulture == "fa")
                {
                    orderedFields = r.ReportTemplateDetails.OrderByDescending(n => n.Sequence);
                }
                else
                {
                    orderedFields = r.ReportTemplateDetails.OrderBy(n => n.Sequence);
                }

                foreach (var gridField in orderedFields)
                {
                    txtRow = new StiText();
                    txtHeader = new StiText();
                    // Color.FromArgb(255, 165, 0) is the same colour as Color.Orange, which the
                    // header panel's brush uses.
                    txtHeader.Brush = new StiSolidBrush(Color.FromArgb(255,165,0));
                    txtRow.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                    txtRow.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                    txtRow.Name = gridField.ColumnName;

                    if (uiCulture == "fa")
                    {
                        txtRow.Font = new Font("B Nazanin", (float)gridField.FontSize);
                        txtHeader.Font = new Font("B Nazanin", (float)gridField.FontSize);
                    }
                    else
                    {
                        txtRow.Font = new Font("Tahoma", (float)gridField.FontSize);
                        txtHeader.Font = new Font("Tahoma", (float)gridField.FontSize);
                    }

                    txtRow.WordWrap = true;
                    txtRow.ClientRectangle = new RectangleD(currentX, 0, gridField.Width, 0.6);
                    txtRow.Border = new StiBorder(StiBorderSides.All, Color.Black, 1f, StiPenStyle.Solid);
                    txtHeader.Border = new StiBorder(StiBorderSides.All, Color.Black, 1f, StiPenStyle.Solid);

                    txtHeader.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                    txtHeader.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                    txtHeader.Name = "H" + gridField.ColumnName;

                    if (gridField.IsVerticalColumn)
                    {
                        // Only the first flag differs from the rotated caption options in
                        // PrivateLoadReport; the 90-degree angle is the same.
                        txtHeader.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(true, false, true, 90.0f, System.Drawing.Text.HotkeyPrefix.Hide, System.Drawing.StringTrimming.None);
                    }

                    txtHeader.ClientRectangle = new RectangleD(currentX, 0, gridField.Width, panelHeight);

                    if (!gridField.ColumnName.Contains("{"))
                    {
                        txtHeader.Text = GlobalClass.ConvertFromXML(gridField.Caption, uiCulture);
                        txtRow.TextFormat = new StiGeneralFormatService();
                        if (gridField.Formatting != null)
                        {
                            if ((int?)gridField.Formatting == 3)
                            {
                                dataSource.Columns.Add(gridField.ColumnName, typeof(bool));
                                txtRow.Text = "{ GetResource(\"" + Resource.ResourceManager.GetString(gridField.ResourceName, culture) + "\",DataSource." + gridField.ColumnName + ")}";
                            }
                            else if ((int?)gridField.Formatting == 2)
                            {
                                dataSource.Columns.Add(gridField.ColumnName, typeof(string));
                                txtRow.Text = "{DataSource." + gridField.ColumnName + "}";
                            }
                            else
                            {
                                dataSource.Columns.Add(gridField.ColumnName, typeof(string));
                                txtRow.Text = "{CustomFormat(DataSource." + gridField.ColumnName + "," + gridField.Formatting.Value + ")}";
                            }
                        }
                        else if (gridField.HasSum)
                        {
                            dataSource.Columns.Add(gridField.ColumnName, typeof(int));
                            txtRow.Text = "{DataSource." + gridField.ColumnName + "}";
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(gridField.ResourceName))
                            {
                                dataSource.Columns.Add(gridField.ColumnName, typeof(string));

                                if (gridField.OutputID >= 204 &&
                                    gridField.OutputID <= 217)
                                {
                                    if (templateInfo.ShowTrafficType)
                                    {
                                        trafficTypePanel = new StiText();

                                        trafficTypePanel.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                        trafficTypePanel.Name = "T" + gridField.ColumnName;
                                        trafficTypePanel.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                        trafficTypePanel.Font = new Font("B Nazanin", 6);
                                        trafficTypePanel.ClientRectangle = new RectangleD(currentX, 0.3, gridField.Width, 0.3);
                                        trafficTypePanel.Border = new StiBorder(StiBorderSides.Left | StiBorderSides.Right | StiBorderSides.Bottom, Color.Black, 1f, StiPenStyle.Solid);
                                        txtRow.Border = new StiBorder(StiBorderSides.Left | StiBorderSides.Top | StiBorderSides.Right, Color.Black, 1f, StiPenStyle.Solid);

                                        ((StiSimpleText)trafficTypePanel).Text = "{GetTrafficType(DataSource." + gridField.ColumnName + ",\"" + Resource.ResourceManager.GetString("TrafficTypes", culture) + "\",\"" + Resource.ResourceManager.GetString("TrafficRequestDevice", culture) + "\")}";

                                        txtRow.ClientRectangle = new RectangleD(currentX, 0, gridField.Width, 0.3);
                                        txtRow.Text = "{GetTraffic(DataSource." + gridField.ColumnName + ")}";
                                        txtRow.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Top;
                                    }
                                    else
                                    {
                                        txtRow.Text = "{GetTraffic(DataSource." + gridField.ColumnName + ")}";
                                    }
                                }
                                else
                                {
                                    txtRow.Text = "{DataSource." + gridField.ColumnName + "}";
                                }
                            }
                            else
                            {
                                if (gridField.OutputID == 15)
                                {
                                    txtRow.Text = "{GetResource(\"" + dayStatusTypes + "\",DataSource." + gridField.ColumnName + ")}";
                                }
                                else if (gridField.OutputID == 607)
                                {
                                    txtRow.Text = "{GetResource(\"" + requestSubTypes + "\",DataSource." + gridField.ColumnName + ")}";
                                }
                                else
                                {
                                    txtRow.Text = "{GetResource(\"" + Resource.ResourceManager.GetString(gridField.ResourceName, culture) + "\",DataSource." + gridField.ColumnName + ")}";
                                }
                                dataSource.Columns.Add(gridField.ColumnName, typeof(int));
                            }
                        }
                    }
                    else
                    {
                        txtHeader.Text = GlobalClass.ConvertFromXML(gridField.Caption, uiCulture);
                        txtRow.Text = "{Line}";
                    }
                    // Sum 

                    if (gridField.HasSum && isIndividual && reportTypeID != 2)
                    {
                        txtFooter = new StiText();
                        txtFooter.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                        txtFooter.ClientRectangle = new RectangleD(currentX, 0, gridField.Width, 0.6);
                        txtFooter.Border = new StiBorder(StiBorderSides.All, Color.Black, 1f, StiPenStyle.Solid);
                        txtFooter.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                        txtFooter.Name = "F" + gridField.ColumnName;


                        if (uiCulture == "fa")
                        {
                            txtFooter.Font = new Font("B Nazanin", (float)gridField.FontSize);
                        }
                        else
                        {
                            txtFooter.Font = new Font("Tahoma", (float)gridField.FontSize);
                        }
                        if (gridField.Formatting != null)
                        {
                            txtFooter.Text = "{CustomFormat(Sum(DataSource." + gridField.ColumnName + ")," + gridField.Formatting.Value + ")}";
                        }
                        else
                        {
                            txtFooter.Text = "{Sum(DataSource." + gridField.ColumnName + ")}";
                        }

                        PFooter.Components.Add(txtFooter);
                    }


                    PHeader.Components.Add(txtHeader);

                    if (gridField.OutputID >= 204 &&
                        gridField.OutputID <= 217)
                    {
                        PRow.Components.Add(txtRow);

                        if (templateInfo.ShowTrafficType)
                        {
                            PRow.Components.Add(trafficTypePanel);
                        }
                    }
                    else
                    {
                        PRow.Components.Add(txtRow);
                    }
                    currentX += gridField.Width;
                }

                PRow.Parent = (StiContainer)DataBand;
                PHeader.Parent = (StiContainer)GroupHeaderBand;
                PFooter.Parent = (StiContainer)GroupFooterBand;

                ((StiContainer)GroupHeaderBand).Components.Add(PHeader);
                ((StiContainer)DataBand).Components.Add(PRow);
                if (((StiContainer)PFooter).Components.Count > 0)
                {
                    ((StiContainer)GroupFooterBand).Components.Add(PFooter);
                }

                report.RegData(r.Data);

                if (templateInfo.IsPortrait)
                {
                    report.Pages[0].Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
                }
                else
                {
                    if (isIndividual && reportTypeID != 2)
                    {
                        GroupHeaderBand.Components["Panel5"].Width = 12;
                    }
                    report.Pages[0].Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
                }
                
                // No render and no helper path: callers receive the unrendered report through the
                // out parameter.
                return new Result { IsSucceeded = true, Value = r.HasInvalidProcess.ToString() };
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("Report", ex);
                throw;
            }
        }

        /// <summary>
        /// Image.FromStream needs its stream for as long as the image lives, so the logo is copied
        /// into a Bitmap that owns its pixels before the stream is closed.
        /// </summary>
        private static Image LoadCustomerLogo(byte[] bytes)
        {
            // An empty or unreadable byte array makes Image.FromStream throw ArgumentException,
            // which reaches the calling operation.
            using (var stream = new MemoryStream(bytes))
            using (var logo = Image.FromStream(stream))
                return new Bitmap(logo);
        }

        /// <summary>
        /// Measures value's width in device-independent pixels with WPF FormattedText, treating
        /// fontSize as an em size in those pixels. The flow direction is fixed to left-to-right
        /// because only the width is used. The caller converts the result to centimetres.
        /// </summary>
        private double GetMeasureSring(string value, CultureInfo cultureInfo, double fontSize)
        {
            var measuredString = new System.Windows.Media.FormattedText(value,
                                                                        cultureInfo,
                                                                        System.Windows.FlowDirection.LeftToRight,
                                                                        cultureInfo.TwoLetterISOLanguageName == "en" ?
                                                                        TahomaTypeFace : BNazaninTypeFace,
                                                                        fontSize,
                                                                        System.Windows.Media.Brushes.Black);
            // The width covers a single unwrapped line, because no maximum width is set on the
            // FormattedText.
            return measuredString.Width;
        }
        #endregion
    }
}
