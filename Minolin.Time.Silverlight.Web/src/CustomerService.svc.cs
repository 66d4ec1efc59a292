/*
 * Exposes a WCF service through which a client creates, edits, removes and reads leave, mission,
 * traffic and overtime requests, and fetches user balances, organization lists and tabular
 * reports. AddRequest and EditRequest turn a flat CustomerRequest into a domain Request. They map
 * its CustomerRequestType onto a request type, a subtype ID and a date range. GetRequest performs
 * the reverse mapping, so the three must agree on how each type stores its extra value in
 * ObjectID. GetRequests builds on GetRequest with one lookup per ID, and every other operation
 * passes straight through to the domain classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Organization;
using Minolin.Time.Process;
using Minolin.Time.Report;
using Minolin.Time.Request;
using Minolin.Time.User;

using System.ServiceModel;
using Minolin.Time.WorkGroup;

namespace Minolin.Time.Silverlight.Web
{
    /// <summary>
    /// A single service instance serves every call and calls may run on it concurrently, which
    /// works because the class keeps no fields of its own.
    /// </summary>
    [ServiceContract(Namespace = "")]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class CustomerService
    {
        /// <summary>
        /// Builds a new domain Request from the client request and returns whatever
        /// RequestClass.AddRequest returns for it, together with the verifier ID.
        /// </summary>
        [OperationContractAttribute()]
        public Result AddRequest(CustomerRequest request)
        {
            Minolin.Time.Request.Request reqest = new Minolin.Time.Request.Request();
            reqest.Comment = request.Comment;
            reqest.Duration = request.Duration;
            reqest.Month = request.Month;
            reqest.RequestDate = request.RequestDate;
            reqest.RequesterID = request.RequesterID;
            // Other mission and other vacation carry their concrete subtype in
            // CustomRequestTypeID, which must then be set or .Value throws. Every other type uses
            // its own enum value as the subtype ID, which GetRequest relies on when it casts back.
            if (request.RequestType == CustomerRequestType.OtherMission || request.RequestType == CustomerRequestType.OtherVacation)
                reqest.RequestSubTypeID = request.CustomRequestTypeID.Value;
            else
                reqest.RequestSubTypeID = (int)request.RequestType;

            // Each case picks the domain request type and how the date range is formed. A
            // RequestType outside these cases leaves RequestTypeID and both dates at their
            // defaults.
            switch (request.RequestType)
            {
                case CustomerRequestType.DailyVacation:
                case CustomerRequestType.HourlyVacation:
                case CustomerRequestType.DailyNosalaryVacation:
                case CustomerRequestType.HourlyNosalaryVacation:
                case CustomerRequestType.SickLeave:
                case CustomerRequestType.OtherVacation:
                    // Vacation-like types need both StartDate and EndDate, which are copied as
                    // sent.
                    reqest.RequestTypeID = (byte)Process.RequestType.Vacation;
                    reqest.EndDate = request.EndDate.Value;
                    reqest.StartDate = request.StartDate.Value;
                    break;
                case CustomerRequestType.OtherMission:
                case CustomerRequestType.DailyMission:
                case CustomerRequestType.HourlyMission:
                    reqest.RequestTypeID = (byte)Process.RequestType.Mission;
                    reqest.StartDate = request.StartDate.Value;
                    reqest.EndDate = request.EndDate.Value;
                    break;
                // ObjectID holds the traffic type, and the range ends at midnight after the start
                // day: a start of 14:30 on day D ends at 00:00 on day D+1.
                case CustomerRequestType.AddTraffic:
                    reqest.RequestTypeID = (byte)Process.RequestType.Traffic;
                    reqest.ObjectID = request.TrafficTypeID;
                    reqest.StartDate = request.StartDate.Value;
                    reqest.EndDate = request.StartDate.Value.Date.AddDays(1);
                    break;
                // ObjectID holds the ID of the traffic being removed, so TrafficID must be set,
                // and the range collapses to the single start instant.
                case CustomerRequestType.RemoveTraffic:
                    reqest.RequestTypeID = (byte)Process.RequestType.Traffic;
                    reqest.ObjectID = (int)request.TrafficID;
                    reqest.StartDate = request.StartDate.Value;
                    reqest.EndDate = request.StartDate.Value;
                    break;
                // The period comes from UserUtil.GetCurrentMonthByUserID for the target user,
                // Month and Year, so both must be set. The year is kept in ObjectID, where
                // GetRequest reads it back.
                case CustomerRequestType.PunitiveLowtimework:
                    reqest.RequestTypeID = (byte)Process.RequestType.SpendCorrective;
                    int tmp = request.TargetUserID;
                    byte? mon = request.Month;
                    DateTime d1, d2;
                    UserUtil.GetCurrentMonthByUserID(tmp, mon.Value, request.Year.Value, null, out d1, out d2);
                    reqest.StartDate = d1;
                    reqest.EndDate = d2;
                    reqest.ObjectID = request.Year.Value;
                    break;
                // Uses the same month-based period as the punitive case but is filed as a
                // vacation. Only its subtype ID tells it apart from ordinary vacations.
                case CustomerRequestType.IncentiveVacation:
                    reqest.RequestTypeID = (byte)Process.RequestType.Vacation;
                    int temp = request.TargetUserID;
                    mon = request.Month;
                    DateTime d3, d4;
                    UserUtil.GetCurrentMonthByUserID(temp, mon.Value, request.Year.Value, null, out d3, out d4);
                    reqest.StartDate = d3;
                    reqest.EndDate = d4;
                    reqest.ObjectID = request.Year.Value;
                    break;
                // Uses the same month-based period again, filed as overtime.
                case CustomerRequestType.IncentiveOvertime:
                    reqest.RequestTypeID = (byte)Process.RequestType.Overtime;
                    int temp1 = request.TargetUserID;
                    mon = request.Month;
                    DateTime d5, d6;
                    UserUtil.GetCurrentMonthByUserID(temp1, mon.Value, request.Year.Value, null, out d5, out d6);
                    reqest.StartDate = d5;
                    reqest.EndDate = d6;
                    reqest.ObjectID = request.Year.Value;
                    break;
                // Plain overtime requires EndDate, while StartDate is passed through as it
                // arrives.
                case CustomerRequestType.OverTime:
                    reqest.RequestTypeID = (byte)Process.RequestType.Overtime;
                    reqest.EndDate = request.EndDate.Value;
                    reqest.StartDate = request.StartDate;
                    break;
            }

            // Every request built here has exactly one target, the TargetUserID, marked as
            // selected.
            reqest.RequestTargets = new List<RequestTarget>();
            reqest.RequestTargets.Add(new RequestTarget() { UserID = request.TargetUserID, Selected = true });

            return RequestClass.AddRequest(reqest, request.VerifierID, false, true);
        }

        /// <summary>
        /// Deletes the request with the given ID through RequestClass and returns its result.
        /// </summary>
        [OperationContractAttribute()]
        public Result RemoveRequest(int requestID)
        {
            return RequestClass.RemoveRequest(requestID, int.MinValue, false);
        }

        /// <summary>
        /// Builds the Request the same way as AddRequest but also carries RequestID, which must be
        /// set, and ConcurrencyData, then saves it through RequestClass.UpdateRequest. Keep this
        /// mapping identical to AddRequest's so an edited request reads back the same way.
        /// </summary>
        [OperationContractAttribute()]
        public Result EditRequest(CustomerRequest request)
        {
            Minolin.Time.Request.Request reqest = new Minolin.Time.Request.Request();
            reqest.ConcurrencyData = request.ConcurrencyData;
            reqest.RequestID = request.RequestID.Value;
            reqest.Comment = request.Comment;
            reqest.Duration = request.Duration;
            reqest.Month = request.Month;
            reqest.RequestDate = request.RequestDate;
            reqest.RequesterID = request.RequesterID;
            if (request.RequestType == CustomerRequestType.OtherMission || request.RequestType == CustomerRequestType.OtherVacation)
                reqest.RequestSubTypeID = request.CustomRequestTypeID.Value;
            else
                reqest.RequestSubTypeID = (int)request.RequestType;



            // The per-type mapping matches AddRequest case for case, including the ObjectID and
            // date rules.
            switch (request.RequestType)
            {
                case CustomerRequestType.DailyVacation:
                case CustomerRequestType.HourlyVacation:
                case CustomerRequestType.DailyNosalaryVacation:
                case CustomerRequestType.HourlyNosalaryVacation:
                case CustomerRequestType.SickLeave:
                case CustomerRequestType.OtherVacation:
                    reqest.RequestTypeID = (byte)Process.RequestType.Vacation;
                    reqest.EndDate = request.EndDate.Value;
                    reqest.StartDate = request.StartDate.Value;
                    break;
                case CustomerRequestType.OtherMission:
                case CustomerRequestType.DailyMission:
                case CustomerRequestType.HourlyMission:
                    reqest.RequestTypeID = (byte)Process.RequestType.Mission;
                    reqest.StartDate = request.StartDate.Value;
                    reqest.EndDate = request.EndDate.Value;
                    break;
                case CustomerRequestType.AddTraffic:
                    reqest.RequestTypeID = (byte)Process.RequestType.Traffic;
                    reqest.ObjectID = request.TrafficTypeID;
                    reqest.StartDate = request.StartDate.Value;
                    reqest.EndDate = request.StartDate.Value.Date.AddDays(1);
                    break;
                case CustomerRequestType.RemoveTraffic:
                    reqest.RequestTypeID = (byte)Process.RequestType.Traffic;
                    reqest.ObjectID = (int)request.TrafficID;
                    reqest.StartDate = request.StartDate.Value;
                    reqest.EndDate = request.StartDate.Value;
                    break;
                case CustomerRequestType.PunitiveLowtimework:
                    reqest.RequestTypeID = (byte)Process.RequestType.SpendCorrective;
                    int tmp = request.TargetUserID;
                    byte? mon = request.Month;
                    DateTime d1, d2;
                    UserUtil.GetCurrentMonthByUserID(tmp, mon.Value, request.Year.Value, null, out d1, out d2);
                    reqest.StartDate = d1;
                    reqest.EndDate = d2;
                    reqest.ObjectID = request.Year.Value;
                    break;
                case CustomerRequestType.IncentiveVacation:
                    reqest.RequestTypeID = (byte)Process.RequestType.Vacation;
                    int temp = request.TargetUserID;
                    mon = request.Month;
                    DateTime d3, d4;
                    UserUtil.GetCurrentMonthByUserID(temp, mon.Value, request.Year.Value, null, out d3, out d4);
                    reqest.StartDate = d3;
                    reqest.EndDate = d4;
                    reqest.ObjectID = request.Year.Value;
                    break;
                case CustomerRequestType.IncentiveOvertime:
                    reqest.RequestTypeID = (byte)Process.RequestType.Overtime;
                    int temp1 = request.TargetUserID;
                    mon = request.Month;
                    DateTime d5, d6;
                    UserUtil.GetCurrentMonthByUserID(temp1, mon.Value, request.Year.Value, null, out d5, out d6);
                    reqest.StartDate = d5;
                    reqest.EndDate = d6;
                    reqest.ObjectID = request.Year.Value;
                    break;
                case CustomerRequestType.OverTime:
                    reqest.RequestTypeID = (byte)Process.RequestType.Overtime;
                    reqest.EndDate = request.EndDate.Value;
                    reqest.StartDate = request.StartDate;
                    break;
            }


            // The target list is rebuilt from TargetUserID alone rather than taken from the stored
            // request.
            reqest.RequestTargets = new List<RequestTarget>();
            reqest.RequestTargets.Add(new RequestTarget() { UserID = request.TargetUserID, Selected = true });

            return RequestClass.UpdateRequest(reqest, request.VerifierID, false, true);
        }

        /// <summary>
        /// Reads one stored request and flattens it into a CustomerRequest, reversing the mapping
        /// done by AddRequest and EditRequest.
        /// </summary>
        [OperationContractAttribute()]
        public CustomerRequest GetRequest(int requestID)
        {
            // LawUtility decides whether a subtype ID is one of the custom other-mission or
            // other-vacation subtypes.
            LawUtility utility = new LawUtility(LawType.Default);
            CustomerRequest result = new CustomerRequest();
            Minolin.Time.Request.Request request = RequestClass.GetRequest(requestID, null);
            result.Comment = request.Comment;
            result.ConcurrencyData = request.ConcurrencyData;
            // A missing duration becomes 0, and a missing verifier likewise becomes 0 below.
            result.Duration = request.Duration.HasValue ? request.Duration.Value : 0;
            result.EndDate = request.EndDate;
            result.Month = request.Month;
            result.RequestDate = request.RequestDate;
            result.RequesterID = request.RequesterID;
            result.RequestID = request.RequestID;
            // Custom subtypes map back to OtherMission or OtherVacation, with the raw ID kept in
            // CustomRequestTypeID. Any other subtype is cast straight to the enum, so an ID with
            // no matching member yields an unnamed enum value.
            if (utility.IsOtherDailyMision(request.RequestSubTypeID) || utility.IsOtherHourlyMission(request.RequestSubTypeID))
            {
                result.RequestType = CustomerRequestType.OtherMission;
                result.CustomRequestTypeID = request.RequestSubTypeID;
            }
            else if (utility.IsOtherDailyVacation(request.RequestSubTypeID) || utility.IsOtherHourlyVacation(request.RequestSubTypeID))
            {
                result.RequestType = CustomerRequestType.OtherVacation;
                result.CustomRequestTypeID = request.RequestSubTypeID;
            }
            else
            {
                result.RequestType = (CustomerRequestType)request.RequestSubTypeID;
            }
            result.StartDate = request.StartDate;
            // Only the first target is read, so a request with no targets throws here.
            result.TargetUserID = request.RequestTargetInfos[0].UserID;
            result.VerifierID = request.VerifierID.HasValue ? request.VerifierID.GetValueOrDefault() : 0;

            result.VerifyDate = request.VerifyDate;
            // Only the traffic and month-based types restore extra data from ObjectID; every other
            // type needs nothing beyond the common fields.
            switch (result.RequestType)
            {
                case CustomerRequestType.RemoveTraffic:
                    // ObjectID must hold a value here, since casting a null nullable value throws.
                    result.TrafficID = (int)request.ObjectID;
                    break;
                case CustomerRequestType.AddTraffic:
                    // A missing traffic type stays null instead of throwing.
                    result.TrafficTypeID = request.ObjectID != null ? (byte?)request.ObjectID : null;
                    break;
                case CustomerRequestType.PunitiveLowtimework:
                case CustomerRequestType.IncentiveVacation:
                case CustomerRequestType.IncentiveOvertime:
                    // The year that AddRequest stored in ObjectID comes back as Year, and Month
                    // was already copied above.
                    result.Year = (ushort)request.ObjectID.Value;
                    break;
                case CustomerRequestType.SickLeave:
                    break;
                case CustomerRequestType.DailyVacation:
                case CustomerRequestType.HourlyVacation:
                    break;
                case CustomerRequestType.OverTime:
                    break;
                case CustomerRequestType.HourlyMission:
                case CustomerRequestType.DailyMission:
                case CustomerRequestType.DailyNosalaryVacation:
                case CustomerRequestType.HourlyNosalaryVacation:
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the user's traffic records in the date range exactly as RequestClass gives them.
        /// </summary>
        [OperationContractAttribute()]
        public List<Request.Traffic> GetTraffics(int userID, DateTime startDate, DateTime endDate)
        {
            return RequestClass.GetTraffics(userID, startDate, endDate);
        }

        /// <summary>
        /// Looks up the IDs of the user's requests in the range and expands each one through
        /// GetRequest. A list of n requests therefore costs n further lookups, and a single request
        /// without targets fails the whole call.
        /// </summary>
        [OperationContractAttribute()]
        public List<CustomerRequest> GetRequests(int userID, DateTime startDate, DateTime endDate)
        {
            return RequestClass.GetRequests(userID, startDate, endDate).Select(n => GetRequest(n)).ToList();
        }

        /// <summary>
        /// Lists every user in the work groups returned as authorized, each with leave balances
        /// from ProcessClass.
        /// </summary>
        [OperationContractAttribute()]
        public List<CustomerUserInfo> GetUserInfo()
        {
            List<WorkGroupInfo> authroizedWorkGroups = WorkGroupClass.GetAuthorizedWorkGroups(int.MinValue);
            // Users for all authorized work group IDs are fetched in one call.
            List<UserInfo> users = UserClass.GetUserInfosByWorkGroupIDs(authroizedWorkGroups.Select(n => n.WorkGroupID).ToList(), int.MinValue);

            List<CustomerUserInfo> result = new List<CustomerUserInfo>();
            foreach (UserInfo user in users)
            {
                CustomerUserInfo userInfo = new CustomerUserInfo();
                userInfo.UserID = user.UserID;
                userInfo.PersonnelCode = user.PersonelCode;
                userInfo.FirstName = user.FirstName;
                userInfo.LastName = user.LastName;
                // Process info is loaded once per user inside the loop, so the cost grows with the
                // number of users.
                UserProcessInfo processInfo = ProcessClass.GetUserProcessInfo(user.UserID, null);
                userInfo.ProcessStartDate = processInfo.ProcessStartDate;
                userInfo.RemainingSickLeave = processInfo.RemainingSickLeave;
                userInfo.RemainingVacation = processInfo.RemainingVacation;
                userInfo.RemaininIncentiveVacation = processInfo.RemaininIncentiveVacation;
                userInfo.SpentIncentiveVacation = processInfo.SpentIncentiveVacation;
                userInfo.SpentSickLeave = processInfo.SpentSickLeave;
                userInfo.SpentVacation = processInfo.SpentVacation;
                userInfo.SpentNosalaryVacation = processInfo.SpentNosalaryVacation;
                userInfo.SpentSavedVacation = processInfo.SpentSavedVacation;
                userInfo.SavedVacation = processInfo.SavedVacation;
                result.Add(userInfo);
            }
            return result;
        }

        /// <summary>
        /// Returns the custom vacation subtypes defined by LawUtility, whose IDs a client sends as
        /// CustomRequestTypeID together with OtherVacation.
        /// </summary>
        [OperationContractAttribute()]
        public List<CustomRequestType> GetOtherVacations()
        {
            return LawUtility.GetOtherVacation();
        }

        /// <summary>
        /// Returns the custom mission subtypes, whose IDs a client sends as CustomRequestTypeID
        /// together with OtherMission.
        /// </summary>
        [OperationContractAttribute()]
        public List<CustomRequestType> GetOtherMission()
        {
            return LawUtility.GetOtherMission();
        }

        [OperationContractAttribute()]
        public bool? TryProcess(int userID)
        {
            return true;
        }

        /// <summary>
        /// Runs the report whose template name equals reportName, with conditions filled from
        /// parameter, and returns its data table. It returns null after a critical log entry when
        /// the templates can't be read or none matches.
        /// </summary>
        [OperationContractAttribute()]
        public DataTable GetReport(string reportName, ReportParameter parameter, int actorID)
        {
            List<ReportTemplateInfo> infos = ReportClass.GetReportTemplateInfos();
            // A list holding one template with ID -1 is treated as a failed lookup, so it is
            // logged and null is returned without searching it.
            if (infos.Count == 1 && infos[0].ReportTemplateID == -1)
            {
                Result.Logger.AddLog("CustomerService GetReportTemplateInfos Error", Solmevel.LoggingLevel.Critical);
                return null;
            }

            // The first template whose name matches wins, and string equality here is ordinal, so
            // case matters.
            ReportTemplateInfo template = infos.FirstOrDefault(n => n.ReportTemplateName == reportName);
            if (template != null)
            {
                // The zone is derived from the office when an office is given and is otherwise
                // left null.
                int? zoneID = null;
                if (parameter.OfficeID.HasValue)
                {
                    zoneID = UserUtil.GetZoneIDByOfficeID(parameter.OfficeID.Value);
                }
                // Each condition binds a value to a report output by OutputID. Outputs 1 to 7 and
                // 16 are always sent, with null for any parameter the client left empty.
                List<ReportCondition> conditions = new List<ReportCondition>();
                conditions.Add(new ReportCondition() { OutputID = 1, ConditionValue = 1 });
                conditions.Add(new ReportCondition() { OutputID = 2, ConditionValue = parameter.OfficeID });
                conditions.Add(new ReportCondition() { OutputID = 3, ConditionValue = parameter.WorkGroupID });
                conditions.Add(new ReportCondition() { OutputID = 4, ConditionValue = zoneID });
                conditions.Add(new ReportCondition() { OutputID = 5, ConditionValue = parameter.StartDate });
                conditions.Add(new ReportCondition() { OutputID = 6, ConditionValue = parameter.EndDate });
                conditions.Add(new ReportCondition() { OutputID = 7, ConditionValue = parameter.PersonnelCode });
                conditions.Add(new ReportCondition() { OutputID = 16, ConditionValue = null });
                // Report IDs 5 to 7 also take HasCoefficient as output 8, and IDs 6 and 7 add
                // month, year and AdjustOverLack as outputs 9 to 11.
                if (template.ReportID == 5 || template.ReportID == 6 || template.ReportID == 7)
                {
                    conditions.Add(new ReportCondition() { OutputID = 8, ConditionValue = parameter.HasCoefficient });
                    if (template.ReportID == 6 || template.ReportID == 7)
                    {
                        conditions.Add(new ReportCondition() { OutputID = 9, ConditionValue = parameter.MonthID });
                        conditions.Add(new ReportCondition() { OutputID = 10, ConditionValue = parameter.YearID });
                        conditions.Add(new ReportCondition() { OutputID = 11, ConditionValue = parameter.AdjustOverLack });
                    }
                }

                Minolin.Time.Report.Report report = ReportClass.GetReport(
                        template.ReportTemplateID,
                        conditions,
                        false,
                        parameter.UICulture,
                        parameter.IsGregorian,
                        1,
                        actorID);
                // A DataTable sent over WCF needs a table name to be serialized, so a fixed name
                // is set before returning it.
                report.Data.TableName = "Report";

                return report.Data;
            }
            Result.Logger.AddLog("CustomerService Report template not found", Solmevel.LoggingLevel.Critical);
            return null;
        }

        /// <summary>
        /// Returns the work group list and the office list together in one object.
        /// </summary>
        [OperationContractAttribute()]
        public OrganData GetOrganData()
        {
            OrganData result = new OrganData();
            result.WorkGroups = WorkGroupClass.GetWorkGroupInfo(1);
            result.Offices = OrganizationClass.GetOffices(1);
            return result;
        }

        /// <summary>
        /// Looks up a user by personnel code and copies the identity into the service's own
        /// UserIdentity type.
        /// </summary>
        [OperationContractAttribute()]
        public UserIdentity GetUserIdentity(string personnelCode)
        {
            Minolin.Time.User.UserIdentity user = UserClass.GetUserIdentity(personnelCode);

            return new UserIdentity()
            {
                FirstName = user.FirstName,
                LastName = user.LastName,
                OfficeID = user.OfficeID,
                PersonelCode = user.PersonelCode,
                ThumbImage = user.ThumbImage,
                UserID = user.UserID,
                WorkGroupID = user.WorkGroupID,
                ZoneID = user.ZoneID
            };
        }
    }

    /// <summary>
    /// Holds a flat copy of a user's identity as returned by GetUserIdentity, including the
    /// thumbnail image bytes.
    /// </summary>
    public class UserIdentity
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PersonelCode { get; set; }
        public int WorkGroupID { get; set; }
        public int OfficeID { get; set; }
        public int ZoneID { get; set; }
        public byte[] ThumbImage { get; set; }
        public int UserID { get; set; }
    }
    /// <summary>
    /// Pairs the work group and office lists that GetOrganData returns together.
    /// </summary>
    public class OrganData
    {
        public List<Minolin.Time.WorkGroup.WorkGroupNameID> WorkGroups { get; set; }
        public List<OfficeInfo> Offices { get; set; }
    }
    /// <summary>
    /// Holds the filter values for GetReport. StartDate, EndDate, PersonnelCode, WorkGroupID and
    /// OfficeID feed conditions for every report, while HasCoefficient, MonthID, YearID and
    /// AdjustOverLack are read only for some report IDs.
    /// </summary>
    public class ReportParameter
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string PersonnelCode { get; set; }
        public int? WorkGroupID { get; set; }
        public int? OfficeID { get; set; }
        public bool HasCoefficient { get; set; }
        public bool AdjustOverLack { get; set; }
        public byte? MonthID { get; set; }
        public int? YearID { get; set; }
        /// <summary>
        /// IsGregorian and UICulture are passed to ReportClass.GetReport directly rather than sent
        /// as conditions.
        /// </summary>
        public bool IsGregorian { get; set; }
        public string UICulture { get; set; }
    }
    /// <summary>
    /// Holds the per-user balances that GetUserInfo copies from UserProcessInfo.
    /// </summary>
    public class CustomerUserInfo
    {
        public int UserID { get; set; }
        public string PersonnelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime? ProcessStartDate { get; set; }
        #region Result
        public TimeSpan SpentVacation { get; set; }
        public TimeSpan RemainingVacation { get; set; }
        /// <summary>
        /// Sick leave is counted as an int, unlike the TimeSpan vacation balances.
        /// </summary>
        public int SpentSickLeave { get; set; }
        public int RemainingSickLeave { get; set; }
        public TimeSpan SpentIncentiveVacation { get; set; }
        public TimeSpan RemaininIncentiveVacation { get; set; }
        public TimeSpan SpentNosalaryVacation { get; set; }
        public TimeSpan SpentSavedVacation { get; set; }
        public TimeSpan SavedVacation { get; set; }
        #endregion
    }
    /// <summary>
    /// Carries a request between client and service, and which optional fields matter depends on
    /// RequestType. CustomRequestTypeID serves the other types, TrafficTypeID adding traffic,
    /// TrafficID removing traffic, Month and Year the month-based types, and StartDate and EndDate
    /// the dated types.
    /// </summary>
    public class CustomerRequest
    {
        /// <summary>
        /// Null for a new request, but EditRequest requires it.
        /// </summary>
        public int? RequestID { get; set; }
        public CustomerRequestType RequestType { get; set; }
        public int? CustomRequestTypeID { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Comment { get; set; }
        public byte[] ConcurrencyData { get; set; }
        public DateTime? VerifyDate { get; set; }
        public int TargetUserID { get; set; }
        public int RequesterID { get; set; }
        public byte? Month { get; set; }
        public int? Duration { get; set; }
        public long? TrafficID { get; set; }
        public byte? TrafficTypeID { get; set; }
        /// <summary>
        /// Sent to RequestClass on add and edit, while GetRequest reports a missing verifier as 0.
        /// </summary>
        public int VerifierID { get; set; }
        public ushort? Year { get; set; }
    }
}
