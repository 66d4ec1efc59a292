/*
 * Serves the web front end as a session-backed JSON service. Login signs the user in, stores a
 * UserProfile in the ASP.NET session and rebuilds Global.RequestTypes and Global.DayStatuses. The
 * other request-handling methods read that profile, call one of six backend clients with its
 * token, and map the backend objects into client types, converting DateTime values to millisecond
 * Unix-epoch longs and back. GetVerifyRequests and GetSearchRequests cache whole result lists in
 * the session and hand them out 50 at a time; approve, refer, revoke and cancel calls remove
 * handled requests from those caches. A backend list whose only entry has ID -1 is treated as no
 * result and returned as null.
 */
using Solmevel;
using Solmevel.Localization;
using Minolin.Time.Web.Web_Clients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel.Activation;
using System.Text;
using System.Web;

namespace Minolin.Time.Web.Web_Services
{
    /// <summary>
    /// With the host's ASP.NET compatibility turned on, HttpContext.Current and its Session are
    /// available here; every session lookup below depends on that, because under plain WCF
    /// HttpContext.Current is null.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class JsonService : IJsonService
    {
        #region Global members
        /// <summary>
        /// The six backend clients are created with each service instance and shared by all of its
        /// methods. Most calls hand them the session token explicitly, so the clients themselves
        /// hold no user state.
        /// </summary>
        RequestServiceClient prvRequestClient = new RequestServiceClient();
        UserServiceClient prvUserClient = new UserServiceClient();
        TrafficeServiceClient prvTrafficClient = new TrafficeServiceClient();
        WorkGroupServiceClient prvWorkGroupClient = new WorkGroupServiceClient();
        OrganizationServiceClient prvOrganizationClient = new OrganizationServiceClient();
        GeneralServiceClient prvGeneralClient = new GeneralServiceClient();
        #endregion

        #region Private methods
        /// <summary>
        /// Turns a flat '/'-separated string of name/id pairs into NameIDPair objects, for example
        /// "A/5/B/7" gives (5,"A") and (7,"B"). The input must hold an even number of segments, and
        /// every second segment must be an integer: an odd count makes items[i + 1] run past the
        /// array, and a non-numeric id makes int.Parse throw.
        /// </summary>
        private List<NameIDPair> GetNameIDPairs(string value)
        {
            var result = new List<NameIDPair>();
            var items = value.Split('/');
            // Steps two segments at a time, so index i is always a name and i + 1 its id.
            for (int i = 0; i < items.Length; i += 2)
            {
                result.Add(new NameIDPair(int.Parse(items[i + 1]), items[i]));
            }
            return result;
        }
        /// <summary>
        /// True when the id is 300 or matches the LawID of any entry in laws. An empty list leaves
        /// only the fixed id.
        /// </summary>
        private bool IsHourlyMission(int id, List<Law> laws)
        {
            return (id == 300) || laws.Any(n => n.LawID == id);
        }
        /// <summary>
        /// Same test as IsHourlyMission, but the fixed ids are 30 and 83.
        /// </summary>
        public bool IsHourlyVacation(int id, List<Law> laws)
        {
            return (id == 30 || id == 83) || laws.Any(n => n.LawID == id);
        }
        #endregion

        #region Json Service
        /// <summary>
        /// Hashes the UTF-8 bytes of the value with SHA-1 and returns the 20-byte digest. Login and
        /// ChangePassword send passwords to the user service only in this hashed form, so both
        /// sides must keep using this same encoding and algorithm.
        /// </summary>
        public byte[] ComputeHash(string value)
        {
            var md5 = new SHA1Managed();
            return md5.ComputeHash(Encoding.UTF8.GetBytes(value.ToString()));
        }

        /// <summary>
        /// Converts milliseconds counted from the base Global.UnixEpochTicks into a local DateTime.
        /// It scales by 10,000 ticks per millisecond, so v = 1,500 adds 15,000,000 ticks, that is
        /// 1.5 seconds past the base.
        /// </summary>
        public DateTime FromUnixEpoch(long v)
        {
            // FromBinary on a plain tick count yields a DateTime of unspecified kind, which
            // ToLocalTime treats as UTC before shifting it to the server's time zone.
            return DateTime.FromBinary(v * TimeSpan.TicksPerMillisecond + Global.UnixEpochTicks).ToLocalTime();
        }

        /// <summary>
        /// Inverse of FromUnixEpoch. The value is first taken to UTC (an unspecified kind counts as
        /// local), and the integer division drops any ticks below a whole millisecond, so
        /// 15,009,999 ticks past the base give 1,500.
        /// </summary>
        public long ToUnixEpoch(DateTime v)
        {
            return (v.ToUniversalTime().Ticks - Global.UnixEpochTicks) / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Maps a request's approval state to a status id and its caption from r, which must hold
        /// at least four entries. No status and no verifier gives (4, r[3]); no status but a
        /// verifier gives (3, r[2]); true gives (2, r[1]); false gives (1, r[0]). CancelRequest
        /// later picks its backend call by these same ids 1 to 3.
        /// </summary>
        public NameIDPair GetRequestStatus(Web_Clients.RequestData rd, string[] r)
        {
            if (!rd.RequestStatus.HasValue)
            {
                if (String.IsNullOrEmpty(rd.VerifierFullName))
                {
                    return new NameIDPair(4, r[3]);
                }
                else
                {
                    return new NameIDPair(3, r[2]);
                }
            }
            else if (rd.RequestStatus.Value)
            {
                return new NameIDPair(2, r[1]);
            }
            else
            {
                return new NameIDPair(1, r[0]);
            }
        }

        /// <summary>
        /// Signs the user in and prepares the shared lookup data that later calls depend on. On
        /// success, the profile goes into the session, the law list is merged into the request
        /// types, and Global.RequestTypes and Global.DayStatuses are replaced. Any exception is
        /// written to the log file and ends in a failed Result with no message.
        /// </summary>
        public Result Login(UserInfo login)
        {
            Result result = new Result();

            try
            {
                // With captcha turned off, the id is forced to 0 before sign-in, so a
                // client-supplied captcha id is never passed on in that mode.
                if (!Global.IsCaptchaEnabled)
                {
                    login.ID = 0;
                }
                // The password leaves this method only as its SHA-1 hash from ComputeHash.
                Minolin.Time.Web.Web_Clients.Result serviceResult = prvUserClient.SignIn(login.Username, ComputeHash(login.Password), login.ID, login.Text);
                if (serviceResult.IsSucceeded)
                {
                    // A successful sign-in returns "base64token;userId". The token bytes and the
                    // numeric id become the key for every later backend call in this session.
                    var r = serviceResult.Value.Split(';');
                    var up = new UserProfile();
                    up.Token = Convert.FromBase64String(r[0]);
                    up.UserID = int.Parse(r[1]);
                    var u = prvUserClient.GetUserSummary(up.Token, up.UserID);
                    // When no summary comes back, the user id is appended to the log file before
                    // the assignments below run.
                    if (u == null)
                    {
                        System.IO.File.AppendAllText("c:\\log.txt", "P is null\r\n");
                        System.IO.File.AppendAllText("c:\\log.txt", "UserID=" + up.UserID + "\r\n");
                    }
                    up.PositionID = u.PositionID;
                    up.IsLeaf = u.IsLeaf;
                    up.RoleID = u.RoleID;
                    up.PersonnelCode = u.PersonelCode;
                    up.FullName = u.FirstName + " " + u.LastName;
                    up.OrganizationID = u.OrganizationID;
                    up.EmploymentStartDate = u.EmploymentStartDate;
                    // The profile is stored before the request types are built, so the session
                    // already holds it even if a later step in this block throws.
                    HttpContext.Current.Session["UserProfile"] = up;
                    // The backend request types form the base list; the law-based types are
                    // appended to it below.
                    var requestTypes = prvRequestClient.GetRequestTypes(up.Token);

                    // Resource names for both types and sub-types are gathered into one list,
                    // keyed by id, for the naming pass further down.
                    var subTypesList = ResourceUtility.RetrieveNameIDPair("RequestTypes").ToList();
                    subTypesList.AddRange(ResourceUtility.RetrieveNameIDPair("RequestSubTypes", ExtractType.Custom));
                    // LawList keeps laws whose parent is neither 319 nor 340 and which are not
                    // systemic. hourlyM collects the ids of laws under parent 319. hourlyV
                    // collects the ids of child laws whose parent is in LawList with UnitTypeID
                    // below 3.
                    var allLaws = prvGeneralClient.GetDefaultLaws(null);
                    var LawList = allLaws.Where(n => n.ParentID != 319 && n.ParentID != 340 && !n.IsSystemic).ToList();
                    IEnumerable<int> hourlyM = allLaws.Where(n => n.ParentID == 319).Select(n => n.LawID);
                    List<int> hourlyV = (from n in LawList
                                         join m in allLaws on n.LawID equals m.ParentID
                                         where n.UnitTypeID < 3
                                         select m.LawID).ToList();
                    // Without any law, DayStatuses is built from the resource string alone.
                    if (LawList.Count > 0)
                    {
                        // The Aggregate puts each new element in front of the running string, so
                        // the order comes out reversed. Laws A(1), B(2) and C(3) give
                        // "C/3/B/2/A/1", which GetNameIDPairs then reads back as pairs.
                        string LawsString = LawList.Select(n => Global.ConvertFromXML(n.LawName, "fa") + "/" + n.LawID).Aggregate((a, b) => b + "/" + a);
                        // The law pairs come first, followed by the fixed resource pairs.
                        // GetUserTrafficPanel looks day statuses up by id in this list.
                        Global.DayStatuses = GetNameIDPairs(LawsString + "/" + global::Minolin.Time.Web.Properties.Resources.DayStatuses1);
                        // Each law becomes a request type with parent LawTypeID + 6, for example
                        // LawTypeID 1 gives ParentID 7, so GetRequestSubTypes lists it under that
                        // parent. Time fields are turned on only when the law id appears in
                        // hourlyM or hourlyV.
                        requestTypes.AddRange(LawList.Select(n => new RequestType {
                            ParentID = n.LawTypeID + 6,
                            RequestTypeID = n.LawID,
                            IsGroup = false,
                            EditableForTarget = true,
                            FromDate = true,
                            ToDate = true,
                            ToDateEnability = true,
                            FromTime = (hourlyM.Contains(n.LawID) || hourlyV.Contains(n.LawID)),
                            ToTime = (hourlyM.Contains(n.LawID) || hourlyV.Contains(n.LawID)),
                            Value = false,
                            MonthList = false,
                            TrafficList = false
                        }));
                    }
                    else
                    {
                        Global.DayStatuses = GetNameIDPairs(global::Minolin.Time.Web.Properties.Resources.DayStatuses1);
                    }

                    // The group join pairs every request type with its matching resource names,
                    // keyed by id; a type without any match gets an empty group.
                    foreach (var item in (from n in requestTypes
                                          join m in subTypesList on n.RequestTypeID equals m.ID into group1
                                          select new
                                          {
                                              RequestType = n,
                                              Names = group1.ToList()
                                          }))
                    {
                        if (item.Names.Count == 0)
                        {
                            // Without a resource name, the name comes from the law with the same
                            // id. First throws here when no law matches, and the outer catch then
                            // turns that into a failed login.
                            item.RequestType.RequestTypeName = Global.ConvertFromXML(allLaws.First(n => n.LawID == item.RequestType.RequestTypeID).LawName, "fa");
                        }
                        else
                        {
                            item.RequestType.RequestTypeName = Global.ConvertFromXML(item.Names[0].Name, "fa");
                        }
                    }
                    // Global.RequestTypes now holds the names that later methods use to label
                    // requests.
                    Global.RequestTypes = requestTypes;
                    result.IsSuccess = true;
                    return result;
                }
                result.IsSuccess = false;
                // The failure message is the resource string whose key is the error type's name.
                result.Message = global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(serviceResult.ErrorType.ToString());
                return result;
            }
            catch (Exception ex)
            {
                // Exception details are appended to the log file; control then falls through to
                // the failed result below.
                System.IO.File.AppendAllText("c:\\log.txt", ex.Message + "\r\n");
                System.IO.File.AppendAllText("c:\\log.txt", ex.StackTrace + "\r\n");
            }
            result.IsSuccess = false;
            return result;
        }

        /// <summary>
        /// Lists the current user's requests (category 1) with display names and millisecond dates.
        /// A lone entry with RequestID -1 means no data and returns null.
        /// </summary>
        public RequestInfo[] GetUserRequests(string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            // Redirects to the root page when no profile is in the session; this same check opens
            // most methods below.
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            List<Web_Clients.RequestInfo> data = prvRequestClient.GetRequestsByCategory(up.Token, 1);
            if (data.Count == 1 && data[0].RequestID == -1)
            {
                return null;
            }
            else
            {
                var result = new List<RequestInfo>();
                List<NameIDPair> requestTypes = ResourceUtility.RetrieveNameIDPair("RequestTypes");
                List<NameIDPair> subTypesList = ResourceUtility.RetrieveNameIDPair("RequestSubTypes", ExtractType.Custom);
                // The GroupJoin's result selector returns only the outer element, so each entry of
                // Global.RequestTypes is kept exactly once and in order, whether or not a resource
                // name matches.
                List<RequestType> requestSubTypes = Global.RequestTypes.GroupJoin(subTypesList, n => n.RequestTypeID, m => m.ID, (a, b) => a).ToList();
                foreach (var item in data)
                {
                    // An end at exactly midnight is moved back one day, so an end of 00:00 on day
                    // 6 is shown as day 5. AddRequest and EditRequest add that day back when they
                    // store an end date without a time.
                    if (item.EndDate?.TimeOfDay.TotalMinutes == 0)
                    {
                        item.EndDate = item.EndDate?.AddDays(-1);
                    }
                    // Both First lookups throw when the type id is missing from the resource list
                    // or the sub-type id is missing from the request types.
                    result.Add(new RequestInfo
                    {
                        EndDateTime = item.EndDate == null ? 0 : ToUnixEpoch(item.EndDate.Value),
                        RequestID = item.RequestID,
                        RequestTypeName = requestTypes.First(n => n.ID == item.RequestTypeID).Name + " " + requestSubTypes.First(n => n.RequestTypeID == item.RequestSubTypeID).RequestTypeName,
                        StartDateTime = item.StartDate == null ? 0 : ToUnixEpoch(item.StartDate.Value),
                        RequestSubTypeID = item.RequestSubTypeID,
                        RequestTypeID = item.RequestTypeID,
                        ConcurrencyData = item.ConcurrencyData
                    });
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Returns the resource list of request types, leaving out the entry with ID 6.
        /// </summary>
        public NameIDPair[] GetRequestTypes(string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var result = ResourceUtility.RetrieveNameIDPair("RequestTypes").ToList();
            result.RemoveBy(n => n.ID == 6);
            return result.ToArray();
        }

        /// <summary>
        /// Returns the request types whose ParentID equals typeID, minus the three excluded ids.
        /// The list is taken from Global.RequestTypes, so it reflects what Login built, including
        /// law types under LawTypeID + 6. A non-numeric typeID makes int.Parse throw.
        /// </summary>
        public RequestType[] GetRequestSubTypes(string typeID, string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var id = int.Parse(typeID);
            var items = ResourceUtility.RetrieveNameIDPair("RequestSubTypes", ExtractType.Custom);
            // Again the GroupJoin selector keeps every filtered entry once, so the resource list
            // does not narrow the result.
            var result = Global.RequestTypes.Where(n => n.ParentID == id).GroupJoin(items, n => n.RequestTypeID, m => m.ID, (a, b) => a).ToList();
            result.RemoveBy(n => n.RequestTypeID == -10005 || n.RequestTypeID == -10010 || n.RequestTypeID == -10004);
            return result.ToArray();
        }

        /// <summary>
        /// Builds a new backend request from the client's millisecond fields and submits it. The
        /// request's only target is the signed-in user. Conflict and other errors are turned into
        /// localized messages, and any exception is returned as its message.
        /// </summary>
        public Result AddRequest(Request request)
        {
            try
            {
                var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
                if (up == null)
                {
                    HttpContext.Current.Response.Redirect("/");
                }
                // Only the calendar date of StartDate is used as the base; start and end times
                // come from separate fields.
                var startDate = FromUnixEpoch(request.StartDate);
                var date = startDate.Date;
                var result = new Result();
                // Dates before the employment start date are refused before anything is sent.
                if (date < up.EmploymentStartDate)
                {
                    result.IsSuccess = false;
                    result.Message = "تاریخ باید بزرگتر از تاریخ استخدام باشد";
                    return result;
                }
                var r = new Web_Clients.Request();
                r.RequestID = 0;
                r.RequesterID = up.UserID;
                r.Comment = request.Comment;
                r.RequestTypeID = request.RequestTypeID;
                r.RequestSubTypeID = request.RequestSubTypeID;
                r.RequestTargets = new List<Web_Clients.RequestTarget>();
                r.RequestTargets.Add(new Web_Clients.RequestTarget() { UserID = up.UserID, Selected = true });
                int targetID;
                // TargetID is optional; when the text is not an integer, the backend request keeps
                // its default.
                if (int.TryParse(request.TargetID, out targetID))
                {
                    r.TargetID = targetID;
                }
                // A value of zero or less means absent. endDate then stays null, and each time
                // stays zero. Only the time of day is taken from StartTime and EndTime, so for
                // example 08:30 on any day gives 08:30.
                DateTime? endDate = request.EndDate <= 0 ? null : ((DateTime?)FromUnixEpoch(request.EndDate).Date);
                TimeSpan startTime = request.StartTime > 0 ? FromUnixEpoch(request.StartTime).TimeOfDay : TimeSpan.Zero;
                TimeSpan endTime = request.EndTime > 0 ? FromUnixEpoch(request.EndTime).TimeOfDay : TimeSpan.Zero;
                switch (request.RequestSubTypeID)
                {
                    // Start is midnight of the date, end is the date plus endTime, the traffic id
                    // goes into ObjectID and the traffic type into Duration. GetRequest reads
                    // Duration back for this sub-type.
                    case -10001: // وضعیت تردد
                        r.ObjectID = (int)request.TrafficID;
                        r.Duration = request.TrafficTypeID;
                        r.StartDate = date.Date;
                        r.EndDate = date + endTime;
                        break;
                    // Start and end are the same instant, and the traffic type goes into ObjectID,
                    // which is where GetRequest reads it for this sub-type.
                    case -10002: // ثبت مرخصی بالینی
                        r.ObjectID = request.TrafficTypeID;
                        r.StartDate = date + startTime;
                        r.EndDate = date + startTime;
                        break;
                    // The time comes from the Traffic text, for example "08:30" gives 08:30 on the
                    // date, and the end is the next midnight. TimeSpan.Parse throws on text it
                    // cannot read, and the catch below returns that message.
                    case -10003: // ثبت تردد
                        r.ObjectID = (int)request.TrafficID;
                        r.StartDate = date.Date + TimeSpan.Parse(request.Traffic);
                        r.EndDate = date.Date.AddDays(1);
                        break;
                    default:
                        // A zero start time means the request begins at midnight of the date.
                        if (startTime > TimeSpan.Zero)
                        {
                            r.StartDate = date + startTime;
                        }
                        else
                        {
                            r.StartDate = date;
                        }
                        // With an end time, the end is endDate plus that time; when endDate is
                        // null this lifted addition yields null. Without one, the end is the
                        // midnight after endDate, so a whole-day range ending on day 5 is stored
                        // as 00:00 on day 6. If endDate is also null, endDate.Value throws and the
                        // catch returns that message.
                        if (endTime > TimeSpan.Zero)
                        {
                            r.EndDate = endDate + endTime;
                        }
                        else
                        {
                            r.EndDate = endDate.Value.AddDays(1);
                        }
                        break;
                }
                // Drops the millisecond part, so 08:30:15.250 becomes 08:30:15.
                if (r.StartDate?.Millisecond > 0)
                {
                    r.StartDate = r.StartDate.Value.AddMilliseconds(-r.StartDate.Value.Millisecond);
                }
                if (r.EndDate?.Millisecond > 0)
                {
                    r.EndDate = r.EndDate.Value.AddMilliseconds(-r.EndDate.Value.Millisecond);
                }
                // On success the first ';'-separated part of Value is the new request id.
                var reqResult = prvRequestClient.AddRequest(up.Token, r, false);
                if (reqResult.IsSucceeded)
                {
                    result.IsSuccess = true;
                    result.Values = new object[1];
                    // The midnight end is moved back one day for display, the same way
                    // GetUserRequests does it.
                    if (r.EndDate?.TimeOfDay.TotalMinutes == 0)
                    {
                        r.EndDate = r.EndDate?.AddDays(-1);
                    }
                    // A type or sub-type missing from Global.RequestTypes adds nothing, because
                    // the null-conditional yields null and string concatenation treats null as
                    // empty. A missing type alone leaves a leading space.
                    result.Values[0] = new RequestInfo
                    {
                        EndDateTime = r.EndDate == null ? 0 : ToUnixEpoch(r.EndDate.Value),
                        RequestID = int.Parse(reqResult.Value.Split(';')[0]),
                        RequestTypeName = Global.RequestTypes.FirstOrDefault(n => n.RequestTypeID == r.RequestTypeID)?.RequestTypeName + " " + Global.RequestTypes.FirstOrDefault(n => n.RequestTypeID == r.RequestSubTypeID)?.RequestTypeName,
                        StartDateTime = r.StartDate == null ? 0 : ToUnixEpoch(r.StartDate.Value),
                        RequestSubTypeID = r.RequestSubTypeID,
                        RequestTypeID = r.RequestTypeID
                    };
                }
                else if (reqResult.ErrorType == Web_Clients.ErrorType.RequestWarningConflict)
                {
                    // A warning conflict is reported with a fixed resource message.
                    result.IsSuccess = false;
                    result.Message = Properties.Resources.RequestWarningConflict;
                }
                else if (reqResult.ErrorType == Web_Clients.ErrorType.RequestPreventConflict)
                {
                    // A blocking conflict is formatted with Value and a unit: a Value containing
                    // ':', such as "02:30", uses HourMinute, and any other value uses Daily.
                    // IsSuccess stays as constructed in this branch and in the one below.
                    if (String.IsNullOrEmpty(reqResult.Value))
                    {
                        result.Message = global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(reqResult.ErrorType.ToString());
                    }
                    else if (reqResult.Value.Contains(':'))
                    {
                        result.Message = String.Format(global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(reqResult.ErrorType.ToString()), reqResult.Value, global::Minolin.Time.Web.Properties.Resources.HourMinute);
                    }
                    else
                    {
                        result.Message = String.Format(global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(reqResult.ErrorType.ToString()), reqResult.Value, global::Minolin.Time.Web.Properties.Resources.Daily);
                    }
                }
                else
                {
                    if (String.IsNullOrEmpty(reqResult.Value))
                    {
                        result.Message = global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(reqResult.ErrorType.ToString());
                    }
                    else
                    {
                        // For other errors, Value has the form "index;text". The index picks one
                        // '/'-separated part of RequestConflictsError, and the text fills its
                        // placeholder, so "1;X" formats the second part with X. byte.Parse limits
                        // the index to 0 to 255.
                        var items = reqResult.Value.Split(';');
                        var indexItem = byte.Parse(items[0]);
                        var messageParts = global::Minolin.Time.Web.Properties.Resources.RequestConflictsError.Split('/');
                        result.Message = string.Format(messageParts[indexItem], items[1]);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any exception becomes a Result that carries only its message.
                return new Result { Message = ex.Message };
            }
        }

        /// <summary>
        /// Returns the user's traffic records for the local day given in milliseconds, each as its
        /// id and time of day in hh:mm form. A lone entry with id -1 returns null.
        /// </summary>
        public Traffic[] GetUserTraffics(string date, string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var d = FromUnixEpoch(long.Parse(date)).Date;
            List<Web_Clients.Traffic> data = prvRequestClient.GetTraffics(up.Token, up.UserID, d);
            if (data.Count == 1 && data[0].TrafficID == -1)
            {
                return null;
            }
            else
            {
                return data.Select(n => new Traffic() { ID = n.TrafficID, Time = n.Date.TimeOfDay.ToString("hh\\:mm") }).ToArray();
            }
        }

        /// <summary>
        /// Removes a request through the backend and maps a failure to the resource message keyed
        /// by the error type.
        /// </summary>
        public Result RemoveRequest(int requestID)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            Minolin.Time.Web.Web_Clients.Result serviceResult = prvRequestClient.RemoveRequest(up.Token, requestID);
            var result = new Result();
            if (serviceResult.IsSucceeded)
            {
                result.IsSuccess = true;
            }
            else
            {
                result.IsSuccess = false;
                result.Message = global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(serviceResult.ErrorType.ToString());
            }
            return result;
        }

        /// <summary>
        /// Loads one request and maps it back into the same client shape that AddRequest and
        /// EditRequest accept, so an edited request can be sent back unchanged. A request id of -1
        /// returns null.
        /// </summary>
        public Request GetRequest(string requestID, string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            Web_Clients.Request item = prvRequestClient.GetRequest(up.Token, int.Parse(requestID));
            if (item.RequestID == -1)
            {
                return null;
            }
            // The traffic type comes back from the field each sub-type stored it in: Duration for
            // -10001 and ObjectID for -10002. Any other sub-type leaves it 0. The byte cast keeps
            // only the low 8 bits.
            byte trafficTypeID = 0;
            if (item.RequestSubTypeID == -10001) // وضعیت تردد
            {
                if (item.Duration != null)
                {
                    trafficTypeID = (byte)item.Duration;
                }
            }
            else if (item.RequestSubTypeID == -10002)  // مرخصی بالینی
            {
                if (item.ObjectID != null)
                {
                    trafficTypeID = (byte)item.ObjectID;
                }
            }
            // EndDate and EndTime get the same full timestamp, and so do StartDate and StartTime.
            // This works because AddRequest and EditRequest read only the date from the date
            // fields and only the time of day from the time fields.
            return new Request
            {
                ConcurrencyData = item.ConcurrencyData,
                Comment = item.Comment,
                EndDate = item.EndDate == null ? 0 : ToUnixEpoch(item.EndDate.Value),
                EndTime = item.EndDate == null ? 0 : ToUnixEpoch(item.EndDate.Value),
                RequestID = item.RequestID,
                RequestSubTypeID = item.RequestSubTypeID,
                RequestTypeID = item.RequestTypeID,
                StartDate = item.StartDate == null ? 0 : ToUnixEpoch(item.StartDate.Value),
                StartTime = item.StartDate == null ? 0 : ToUnixEpoch(item.StartDate.Value),
                Traffic = item.StartDate == null ? "" : item.StartDate.Value.TimeOfDay.ToString("hh\\:mm"),
                TrafficID = (item.ObjectID ?? 0),
                TrafficTypeID = trafficTypeID
            };
        }

        /// <summary>
        /// Rebuilds a request the same way AddRequest does, adding the existing id, ConcurrencyData
        /// and the current time as RequestDate, and submits it as an update. Unlike AddRequest,
        /// nothing here catches exceptions, so parse errors and the endDate.Value case propagate.
        /// Milliseconds are not trimmed and TargetID is not set.
        /// </summary>
        public Result EditRequest(Request request)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var startDate = FromUnixEpoch(request.StartDate);
            var date = startDate.Date;
            var result = new Result();
            if (date < up.EmploymentStartDate)
            {
                result.IsSuccess = false;
                result.Message = "تاریخ باید بزرگتر از تاریخ استخدام باشد";
                return result;
            }
            var r = new Web_Clients.Request();
            r.RequestID = request.RequestID;
            r.RequesterID = up.UserID;
            r.Comment = request.Comment;
            r.RequestTypeID = request.RequestTypeID;
            r.RequestSubTypeID = request.RequestSubTypeID;
            r.RequestTargets = new List<Web_Clients.RequestTarget>();
            r.ConcurrencyData = request.ConcurrencyData;
            r.RequestTargets.Add(new Web_Clients.RequestTarget() { UserID = up.UserID, Selected = true });
            DateTime? endDate = request.EndDate <= 0 ? null : ((DateTime?)FromUnixEpoch(request.EndDate).Date);
            TimeSpan startTime = request.StartTime > 0 ? FromUnixEpoch(request.StartTime).TimeOfDay : TimeSpan.Zero;
            TimeSpan endTime = request.EndTime > 0 ? FromUnixEpoch(request.EndTime).TimeOfDay : TimeSpan.Zero;
            // RequestDate is the server's local time at the moment of the edit.
            r.RequestDate = DateTime.Now;
            switch (request.RequestSubTypeID)
            {
                case -10001: // وضعیت تردد
                    r.ObjectID = (int)request.TrafficID;
                    r.Duration = request.TrafficTypeID;
                    r.StartDate = date.Date;
                    r.EndDate = date + endTime;
                    break;
                case -10002: // ثبت مرخصی بالینی
                    r.ObjectID = request.TrafficTypeID;
                    r.StartDate = date + startTime;
                    r.EndDate = date + startTime;
                    break;
                case -10003: // ثبت تردد
                    r.ObjectID = (int)request.TrafficID;
                    r.StartDate = date.Date + TimeSpan.Parse(request.Traffic);
                    r.EndDate = date.Date.AddDays(1);
                    break;
                default:
                    if (startTime > TimeSpan.Zero)
                    {
                        r.StartDate = date + startTime;
                    }
                    else
                    {
                        r.StartDate = date;
                    }
                    if (endTime > TimeSpan.Zero)
                    {
                        r.EndDate = endDate + endTime;
                    }
                    else
                    {
                        r.EndDate = endDate.Value.AddDays(1);
                    }
                    break;
            }
            // The message handling below matches AddRequest, except that the returned id is the
            // one the client sent, since an update creates no new id.
            var reqResult = prvRequestClient.UpdateRequest(up.Token, r, false);
            if (reqResult.IsSucceeded)
            {
                result.IsSuccess = true;
                result.Values = new object[1];
                if (r.EndDate?.TimeOfDay.TotalMinutes == 0)
                {
                    r.EndDate = r.EndDate?.AddDays(-1);
                }
                result.Values[0] = new RequestInfo
                {
                    EndDateTime = r.EndDate == null ? 0 : ToUnixEpoch(r.EndDate.Value),
                    RequestID = request.RequestID,
                    RequestTypeName = Global.RequestTypes.FirstOrDefault(n => n.RequestTypeID == r.RequestTypeID)?.RequestTypeName + " " + Global.RequestTypes.FirstOrDefault(n => n.RequestTypeID == r.RequestSubTypeID)?.RequestTypeName,
                    StartDateTime = r.StartDate == null ? 0 : ToUnixEpoch(r.StartDate.Value),
                    RequestSubTypeID = r.RequestSubTypeID,
                    RequestTypeID = r.RequestTypeID
                };
            }
            else if (reqResult.ErrorType == Web_Clients.ErrorType.RequestWarningConflict)
            {
                result.IsSuccess = false;
                result.Message = Properties.Resources.RequestWarningConflict;
            }
            else if (reqResult.ErrorType == Web_Clients.ErrorType.RequestPreventConflict)
            {
                if (String.IsNullOrEmpty(reqResult.Value))
                {
                    result.Message = global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(reqResult.ErrorType.ToString());
                }
                else if (reqResult.Value.Contains(':'))
                {
                    result.Message = String.Format(global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(reqResult.ErrorType.ToString()), reqResult.Value, global::Minolin.Time.Web.Properties.Resources.HourMinute);
                }
                else
                {
                    result.Message = String.Format(global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(reqResult.ErrorType.ToString()), reqResult.Value, global::Minolin.Time.Web.Properties.Resources.Daily);
                }
            }
            else
            {
                if (String.IsNullOrEmpty(reqResult.Value))
                {
                    result.Message = global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(reqResult.ErrorType.ToString());
                }
                else
                {
                    var items = reqResult.Value.Split(';');
                    var indexItem = byte.Parse(items[0]);
                    var messageParts = global::Minolin.Time.Web.Properties.Resources.RequestConflictsError.Split('/');
                    result.Message = string.Format(messageParts[indexItem], items[1]);
                }
            }
            return result;
        }

        /// <summary>
        /// Lists requests awaiting the user's verification, 50 per page. With isRefresh false and a
        /// cached list present, the cache is paged and the filter arguments are ignored; a cached
        /// list holding only the -1 entry is fetched again. The backend sentinel itself returns
        /// null and is not cached.
        /// </summary>
        public RequestInfo[] GetVerifyRequests(string requestCatetoryID, string requestSubTypeID, string personnelCode, string startDate, string endDate, string pageNumber, string isRefresh, string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            List<RequestInfo> result = null;
            if (!Boolean.Parse(isRefresh) && HttpContext.Current.Session["VerifyRequests"] != null)
            {
                result = (List<RequestInfo>)HttpContext.Current.Session["VerifyRequests"];
            }
            if (result == null || (result.Count == 1 && result[0].RequestID == -1))
            {
                result = new List<RequestInfo>();
                byte? requestCategory = null;
                int? requestType = null;
                DateTime? sd = null, ed = null;
                // An argument that is empty or made up only of single quotes, such as "''", counts
                // as absent. Any other value is parsed as given, so a bad number throws.
                if (requestCatetoryID.Trim('\'') != String.Empty)
                {
                    requestCategory = byte.Parse(requestCatetoryID);
                }
                if (requestSubTypeID.Trim('\'') != String.Empty)
                {
                    requestType = int.Parse(requestSubTypeID);
                }
                if (startDate.Trim('\'') != String.Empty)
                {
                    sd = FromUnixEpoch(long.Parse(startDate));
                }
                if (endDate.Trim('\'') != String.Empty)
                {
                    ed = FromUnixEpoch(long.Parse(endDate));
                }
                personnelCode = personnelCode.Trim('\'');
                if (personnelCode == String.Empty)
                {
                    personnelCode = null;
                }
                // The category goes into the same argument slot that GetSearchRequests fills with
                // a status, and the final false separates this call from the search call.
                var data = prvRequestClient.GetSearchRequestData(up.Token, requestCategory, requestType, personnelCode, null, null, null, sd, ed, 0, false);
                if (data.Count == 1 && data[0].RequestID == -1)
                {
                    return null;
                }
                else
                {
                    foreach (var item in data)
                    {
                        if (item.EndDate?.TimeOfDay.TotalMinutes == 0)
                        {
                            item.EndDate = item.EndDate?.AddDays(-1);
                        }
                        result.Add(new RequestInfo
                        {
                            EndDateTime = item.EndDate == null ? 0 : ToUnixEpoch(item.EndDate.Value),
                            RequestID = item.RequestID,
                            RequestTypeName = Global.RequestTypes.FirstOrDefault(n => n.RequestTypeID == item.RequestTypeID)?.RequestTypeName + " " + Global.RequestTypes.FirstOrDefault(n => n.RequestTypeID == item.RequestSubTypeID)?.RequestTypeName,
                            StartDateTime = item.StartDate == null ? 0 : ToUnixEpoch(item.StartDate.Value),
                            RequestSubTypeID = item.RequestSubTypeID,
                            RequestTypeID = item.RequestTypeID,
                            FullName = item.FullName
                        });
                    }
                }
                // The complete list is cached so that later pages and approve, refer and revoke
                // updates can work on it without calling the backend again.
                HttpContext.Current.Session["VerifyRequests"] = result;
            }
            // Page n covers items n×50 to n×50+49, so page 2 gives items 100 to 149. A page past
            // the end returns an empty array.
            return result.Skip(int.Parse(pageNumber) * 50).Take(50).ToArray();
        }

        /// <summary>
        /// Loads the full detail of one request for display, converting every date to milliseconds
        /// and the XML-wrapped text fields to their "fa" text. A null backend result returns null.
        /// </summary>
        public RequestData GetRequestData(string requestID, string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var data = prvRequestClient.GetRequestData(up.Token, int.Parse(requestID));
            RequestData result = null;
            if (data != null)
            {
                result = new RequestData();
                result.ConcurrencyData = data.ConcurrencyData;
                result.Comment = data.Comment;
                result.Duration = data.Duration;
                // The end is moved back one day only when both start and end fall exactly at
                // midnight, which marks a whole-day range; a timed request keeps its end as
                // stored.
                if (data.EndDate.HasValue && data.StartDate.HasValue && data.EndDate.Value.TimeOfDay.TotalMinutes == 0 && data.StartDate.Value.TimeOfDay.TotalMinutes == 0)
                {
                    result.EndDate = ToUnixEpoch((data.EndDate).Value.AddDays(-1));
                }
                else { result.EndDate = data.EndDate == null ? 0 : ToUnixEpoch(data.EndDate.Value); }
                result.FullName = data.FullName;
                result.IsGroup = data.IsGroup;
                result.Month = data.Month;
                result.ObjectID = data.ObjectID;
                result.Office = Global.ConvertFromXML(data.Office, "fa");
                result.PersonelCode = data.PersonelCode;
                result.ReferDatas = data.ReferDatas.Select(n => new ReferData { Description = n.Description, ReferDate = ToUnixEpoch(n.ReferDate), RefereeName = n.RefereeName }).ToList();
                result.RequestDate = ToUnixEpoch(data.RequestDate);
                result.RequesterFullName = data.RequesterFullName;
                result.RequestID = data.RequestID;
                result.RequestStatus = data.RequestStatus;
                result.RequestSubTypeID = data.RequestSubTypeID;
                result.RequestTypeID = data.RequestTypeID;
                result.RequestSubTypeName = Global.RequestTypes.FirstOrDefault(n => n.RequestTypeID == data.RequestSubTypeID)?.RequestTypeName;
                // Only the first target is returned, and First throws when the request has no
                // targets.
                result.RequestTarget = data.RequestTargets.Select(n => new RequestTargetData()
                {
                    FullName = n.FullName,
                    Image = n.Image,
                    Office = n.Office,
                    PersonelCode = n.PersonelCode,
                    Selected = n.Selected,
                    UserID = n.UserID,
                    WorkGroup = n.WorkGroup
                }).First();
                result.RequestTypeName = Global.RequestTypes.FirstOrDefault(n => n.RequestTypeID == data.RequestTypeID)?.RequestTypeName;
                result.StartDate = data.StartDate == null ? 0 : ToUnixEpoch(data.StartDate.Value);
                result.TrafficDate = data.TrafficDate == null ? 0 : ToUnixEpoch(data.TrafficDate.Value);
                result.TrafficTypeID = data.TrafficTypeID;
                result.TransportService = data.TransportService;
                result.VerifierFullName = data.VerifierFullName;
                result.VerifyDate = data.VerifyDate == null ? 0 : ToUnixEpoch(data.VerifyDate.Value);
                result.VerifyDescription = Global.ConvertFromXML(data.VerifyDescription, "fa");
                result.WorkGroup = Global.ConvertFromXML(data.WorkGroup, "fa");
            }
            return result;
        }

        /// <summary>
        /// Approves or rejects a request, depending on IsConfirmed. On success the request is
        /// removed from the cached verify list, so later pages read without refresh no longer show
        /// it. A failure that carries Value returns its formatted text in Values[0], not in
        /// Message.
        /// </summary>
        public Result ApproveRequest(RequestStatusInfo statusInfo)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var value = new StatusInfo()
            {
                ConcurrencyData = statusInfo.ConcurrencyData,
                Message = statusInfo.Message,
                ReferTo = statusInfo.ReferTo,
                RequestID = statusInfo.RequestID,
                RequestSubTypeID = statusInfo.RequestSubTypeID,
                Targets = statusInfo.Targets.Select(n => new Web_Clients.RequestTarget() { Selected = n.Selected, UserID = n.UserID }).ToList()
            };
            var result = new Result();
            var serviceResult = prvRequestClient.ApproveRequest(up.Token, value, statusInfo.IsConfirmed);
            if (serviceResult.IsSucceeded)
            {
                (HttpContext.Current.Session["VerifyRequests"] as List<RequestInfo>)?.RemoveBy(n => n.RequestID == statusInfo.RequestID);
                result.IsSuccess = true;
            }
            else if (!String.IsNullOrEmpty(serviceResult.Value))
            {
                string result2 = string.Empty;
                // A Value containing ':' is formatted with the HourMinute unit and any other value
                // with Day.
                if (serviceResult.Value.Contains(':'))
                {
                    result2 = String.Format(global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(serviceResult.ErrorType.ToString()), serviceResult.Value, global::Minolin.Time.Web.Properties.Resources.HourMinute);
                }
                else
                {
                    result2 = String.Format(global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(serviceResult.ErrorType.ToString()), serviceResult.Value, global::Minolin.Time.Web.Properties.Resources.Day);
                }
                result.IsSuccess = false;
                result.Values = new object[] { result2 };
            }
            else
            {
                result.IsSuccess = false;
                result.Message = Properties.Resources.ResourceManager.GetString(serviceResult.ErrorType.ToString());
            }
            return result;
        }

        /// <summary>
        /// Refers the request onward, using the same StatusInfo mapping as ApproveRequest, and
        /// removes it from the cached verify list on success.
        /// </summary>
        public Result ReferRequest(RequestStatusInfo statusInfo)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var value = new StatusInfo()
            {
                ConcurrencyData = statusInfo.ConcurrencyData,
                Message = statusInfo.Message,
                ReferTo = statusInfo.ReferTo,
                RequestID = statusInfo.RequestID,
                RequestSubTypeID = statusInfo.RequestSubTypeID,
                Targets = statusInfo.Targets.Select(n => new Web_Clients.RequestTarget() { Selected = n.Selected, UserID = n.UserID }).ToList()
            };
            var result = new Result();
            Minolin.Time.Web.Web_Clients.Result serviceResult = prvRequestClient.ReferRequest(up.Token, value);
            if (serviceResult.IsSucceeded)
            {
                (HttpContext.Current.Session["VerifyRequests"] as List<RequestInfo>)?.RemoveBy(n => n.RequestID == statusInfo.RequestID);
                result.IsSuccess = true;
            }
            else
            {
                result.IsSuccess = false;
                result.Message = global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(serviceResult.ErrorType.ToString());
            }
            return result;
        }

        /// <summary>
        /// Revokes the request, using the same mapping and the same cache removal as ReferRequest.
        /// </summary>
        public Result RevokeRequest(RequestStatusInfo statusInfo)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var value = new StatusInfo()
            {
                ConcurrencyData = statusInfo.ConcurrencyData,
                Message = statusInfo.Message,
                ReferTo = statusInfo.ReferTo,
                RequestID = statusInfo.RequestID,
                RequestSubTypeID = statusInfo.RequestSubTypeID,
                Targets = statusInfo.Targets.Select(n => new Web_Clients.RequestTarget() { Selected = n.Selected, UserID = n.UserID }).ToList()
            };
            var result = new Result();
            Minolin.Time.Web.Web_Clients.Result serviceResult = prvRequestClient.RevokeRequest(up.Token, value);
            if (serviceResult.IsSucceeded)
            {
                (HttpContext.Current.Session["VerifyRequests"] as List<RequestInfo>)?.RemoveBy(n => n.RequestID == statusInfo.RequestID);
                result.IsSuccess = true;
            }
            else
            {
                result.IsSuccess = false;
                result.Message = global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(serviceResult.ErrorType.ToString());
            }
            return result;
        }

        /// <summary>
        /// Returns the work groups the user is authorized for as id/name pairs. A lone id of -1
        /// returns null.
        /// </summary>
        public NameIDPair[] GetWorkGroups(string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            List<Web_Clients.WorkGroupInfo> groups = prvWorkGroupClient.GetAuthorizedWorkGroups(up.Token);
            if (groups.Count == 1 && groups[0].WorkGroupID == -1)
            {
                return null;
            }
            return groups.Select(n => new NameIDPair(n.WorkGroupID, n.WorkGroupName)).ToArray();
        }

        /// <summary>
        /// Returns the offices the user is authorized for, with the same -1 handling as
        /// GetWorkGroups.
        /// </summary>
        public NameIDPair[] GetOffices(string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            List<Web_Clients.Office> offices = prvOrganizationClient.GetAuthorizedOffices(up.Token);
            if (offices.Count == 1 && offices[0].OfficeID == -1)
            {
                return null;
            }
            return offices.Select(n => new NameIDPair(n.OfficeID, n.OfficeName)).ToArray();
        }

        /// <summary>
        /// Searches requests with optional filters and caches the full list under "SearchRequests",
        /// paging it 50 at a time the same way GetVerifyRequests does. Each entry also gets a
        /// status from GetRequestStatus, which CancelRequest later reads from this cache.
        /// </summary>
        public RequestInfo[] GetSearchRequests(string requestTypeID, string requestSubTypeID, string requestStatusID, string workGroupID, string officeID, string personnelCode, string startDate, string endDate, string pageNumber, string isRefresh, string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            List<RequestInfo> result = null;
            if (!Boolean.Parse(isRefresh) && HttpContext.Current.Session["SearchRequests"] != null)
            {
                result = (List<RequestInfo>)HttpContext.Current.Session["SearchRequests"];
            }
            if (result == null || (result.Count == 1 && result[0].RequestID == -1))
            {
                result = new List<RequestInfo>();
                byte? requestType = null, status = null;
                int? requestSubtype = null, workGroup = null, office = null;
                DateTime? sd = null, ed = null;
                if (requestTypeID.Trim('\'') != String.Empty)
                {
                    requestType = byte.Parse(requestTypeID);
                }
                if (requestSubTypeID.Trim('\'') != String.Empty)
                {
                    requestSubtype = int.Parse(requestSubTypeID);
                }
                if (requestStatusID.Trim('\'') != String.Empty)
                {
                    status = byte.Parse(requestStatusID);
                }
                if (workGroupID.Trim('\'') != String.Empty)
                {
                    workGroup = int.Parse(workGroupID);
                }
                if (officeID.Trim('\'') != String.Empty)
                {
                    office = int.Parse(officeID);
                }
                // Search dates are cut to their calendar date, unlike in GetVerifyRequests, which
                // passes the full time.
                if (startDate.Trim('\'') != String.Empty)
                {
                    sd = FromUnixEpoch(long.Parse(startDate)).Date;
                }
                if (endDate.Trim('\'') != String.Empty)
                {
                    ed = FromUnixEpoch(long.Parse(endDate)).Date;
                }
                personnelCode = personnelCode.Trim('\'');
                if (personnelCode == String.Empty)
                {
                    personnelCode = null;
                }
                // requestTypeID is parsed above but not passed here; the request type is filtered
                // after the call only through the names below.
                var data = prvRequestClient.GetSearchRequestData(up.Token, status, requestSubtype, personnelCode, null, workGroup, office, sd, ed, 0, true);
                if (data.Count == 1 && data[0].RequestID == -1)
                {
                    return null;
                }
                else
                {
                    // The statuses array is the '/'-separated DualRequestStatuses followed by
                    // Pending; GetRequestStatus reads it at indexes 0 to 3.
                    var statuses = Properties.Resources.DualRequestStatuses.Split('/');
                    statuses = statuses.Concat(new string[] { Properties.Resources.Pending }).ToArray();
                    foreach (var item in data)
                    {
                        if(item.EndDate?.TimeOfDay.TotalMinutes==0)
                        {
                            item.EndDate = item.EndDate?.AddDays(-1);
                        }
                        // The type lookup has no null guard, so every request's RequestTypeID must
                        // exist in Global.RequestTypes; a missing sub-type only adds an empty
                        // part.
                        result.Add(new RequestInfo
                        {
                            EndDateTime = item.EndDate == null ? 0 : ToUnixEpoch(item.EndDate.Value),
                            RequestID = item.RequestID,
                            RequestTypeName = Global.RequestTypes.FirstOrDefault(n => n.RequestTypeID == item.RequestTypeID).RequestTypeName + " " + Global.RequestTypes.FirstOrDefault(n => n.RequestTypeID == item.RequestSubTypeID)?.RequestTypeName,
                            StartDateTime = item.StartDate == null ? 0 : ToUnixEpoch(item.StartDate.Value),
                            RequestSubTypeID = item.RequestSubTypeID,
                            RequestTypeID = item.RequestTypeID,
                            FullName = item.FullName,
                            Status = GetRequestStatus(item, statuses),
                            CanRevoke = item.CanRevoke
                        });
                    }
                }
                HttpContext.Current.Session["SearchRequests"] = result;
            }
            return result.Skip(int.Parse(pageNumber) * 50).Take(50).ToArray();
        }

        /// <summary>
        /// Undoes the last action on a request found in the cached search list. Status 1 calls
        /// CancelRevokeRequest, 2 calls CancelApproveRequest and 3 calls CancelReferRequest. Status
        /// 4 makes no backend call and returns the Unknown message. First throws when the id is not
        /// in the cache, so GetSearchRequests must have listed it.
        /// </summary>
        public Result CancelRequest(int requestID)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            if (HttpContext.Current.Session["SearchRequests"] == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var requestsData = HttpContext.Current.Session["SearchRequests"] as List<RequestInfo>;
            var item = requestsData.First(n => n.RequestID == requestID);
            Minolin.Time.Web.Web_Clients.Result serviceResult = null;
            if (item.Status.ID == 1)
            {
                serviceResult = prvRequestClient.CancelRevokeRequest(up.Token, requestID);
            }
            else if (item.Status.ID == 2)
            {
                serviceResult = prvRequestClient.CancelApproveRequest(up.Token, requestID);
            }
            else if (item.Status.ID == 3)
            {
                serviceResult = prvRequestClient.CancelReferRequest(up.Token, requestID);
            }
            if (serviceResult != null)
            {
                if (serviceResult.IsSucceeded)
                {
                    ((List<RequestInfo>)HttpContext.Current.Session["SearchRequests"]).RemoveBy(n => n.RequestID == requestID);
                    return new Result { IsSuccess = true };
                }
                else
                {
                    return new Result { IsSuccess = false, Message = global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(serviceResult.ErrorType.ToString()) };
                }
            }
            else
            {
                return new Result { IsSuccess = false, Message = Properties.Resources.Unknown };
            }
        }

        /// <summary>
        /// Builds the status filter choices. The verify view gets categories 3, 4 and 9. Otherwise,
        /// non-leaf users get categories 5, 7 and 8, and every user gets the four fixed entries
        /// with ids 10 to 13.
        /// </summary>
        public NameIDPair[] GetRequestStatusTypes(string isVerifyCall, string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var isVerify = Boolean.Parse(isVerifyCall);
            var result = new List<NameIDPair>();
            if (isVerify)
            {
                result = ResourceUtility.RetrieveNameIDPair("RequestCategories").Where(n => n.ID == 3 || n.ID == 4 || n.ID == 9).ToList();
            }
            else
            {
                 if (!up.IsLeaf)
                {
                    result = ResourceUtility.RetrieveNameIDPair("RequestCategories").Where(n => n.ID == 5 || n.ID == 7 || n.ID == 8).ToList();
                }
                result.Add(new NameIDPair(10, "تایید شده خودم"));
                result.Add(new NameIDPair(11, "رد شده خودم"));
                result.Add(new NameIDPair(12, "در حال بررسی"));
                result.Add(new NameIDPair(13, "بررسی نشده"));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Clearing the session drops the profile and both cached request lists;
        /// Global.RequestTypes and Global.DayStatuses are left as Login set them.
        /// </summary>
        public Result Logout()
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            HttpContext.Current.Session.Clear();
            return new Result { IsSuccess = true };
        }

        /// <summary>
        /// Builds the per-day attendance panel for the user's current or previous month. code
        /// "null" means the signed-in user; any other personnel code switches to that user when the
        /// lookup finds one, and otherwise stays on the signed-in user.
        /// </summary>
        public UserTrafficPanel GetUserTrafficPanel(string code, string isCurrentMonth, string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var result = new UserTrafficPanel();
            result.PersonnelCode = up.PersonnelCode;
            result.FullName = up.FullName;
            var items = new List<TrafficPanel>();
            DateTime sd, ed;
            var targetUserID = up.UserID;
            if (code != "null")
            {
                var targetUser = prvUserClient.GetUserIdentity(up.Token, code);
                if (targetUser!=null)
                {
                    targetUserID = targetUser.UserID;
                    result.PersonnelCode = targetUser.PersonelCode;
                    result.FullName = targetUser.FirstName + " " + targetUser.LastName;
                }
            }
            // The month bounds come from the out parameters. For the previous month, a second call
            // asks for the month that contains the day before the current start. When the first
            // call fails, the second is skipped and sd and ed keep whatever the first call
            // returned.
            if (prvGeneralClient.GetUserMonthDate(up.Token, targetUserID, DateTime.Now, out sd, out ed).IsSucceeded)
            {
                if (!Boolean.Parse(isCurrentMonth))
                {
                    prvGeneralClient.GetUserMonthDate(up.Token, targetUserID, sd.AddDays(-1), out sd, out ed);
                }
            }
            var data = prvTrafficClient.GetTrafficShiftItems(up.Token, targetUserID, sd, ed);
            foreach (var item in data.DayInfos)
            {
                var info = new TrafficPanel();
                // ShamsiDate gives the weekday name for each Gregorian date.
                info.Day = ShamsiDate.FromGregorian(item.Date).DayOfWeekName;
                info.DailyMission = item.DailyMission;
                info.DailyVacation = item.DailyVacation;
                info.Date = ToUnixEpoch(item.Date);
                info.DayInfoID = item.DayInfoID;
                info.DayStatusID = item.DayStatusID;
                info.DutyWork = item.DutyWork;
                info.FirstLackWork = item.FirstLackWork;
                info.FirstOverWork = item.FirstOverWork;
                // Missing first or last traffic times become empty strings; present ones use
                // hh:mm.
                info.FirstTraffic = item.FirstTraffic.HasValue ? item.FirstTraffic.Value.TimeOfDay.ToString("hh\\:mm") : "";
                info.HourlyMission = item.HourlyMission;
                info.HourlyMissionIn = item.HourlyMissionIn;
                info.HourlyMissionOut = item.HourlyMissionOut;
                info.HourlyVacation = item.HourlyVacation;
                info.IsValid = item.IsValid;
                info.LastLackWork = item.LastLackWork;
                info.LastOverWork = item.LastOverWork;
                info.LastTraffic = item.LastTraffic.HasValue ? item.LastTraffic.Value.TimeOfDay.ToString("hh\\:mm") : "";
                info.MiddleOverWork = item.MiddleOverWork;
                // Day status names come from Global.DayStatuses, which Login builds. An id that is
                // not in that list shows as an empty status.
                var statusItem = Global.DayStatuses.FirstOrDefault(n => n.ID == item.StatusID);
                if (statusItem == null)
                {
                    info.Status = "";
                }
                else
                {
                    info.Status = statusItem.Name;
                }
                info.TotalLackWork = item.TotalLackWork;
                info.TotalOverWork = item.TotalOverWork;
                info.TrafficCount = item.TrafficCount;
                items.Add(info);
            }
            result.Traffics = items.ToArray();
            return result;
        }

        /// <summary>
        /// Totals the signed-in user's current month: lack and over work from the shift items,
        /// medical vacation, missions and vacations from the day infos, counts of days with
        /// StatusID 1 and 4, and remaining vacation balances read at the month's end date ed.
        /// </summary>
        public UserTrafficPanelSummary GetUserTrafficPanelSummary(string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var result = new UserTrafficPanelSummary();
            var items = new List<TrafficPanel>();
            DateTime sd, ed;
            var targetUserID = up.UserID;
            prvGeneralClient.GetUserMonthDate(up.Token, targetUserID, DateTime.Now, out sd, out ed);
            var trafficUser = prvTrafficClient.GetTrafficUser(up.Token, up.UserID, ed);
            var data = prvTrafficClient.GetTrafficShiftItems(up.Token, targetUserID, sd, ed);
            result.TotalMonthLackWork = data.ShiftItems.Sum(n => n.OccureInfo.TotalLackWork).ToWorkingValue();
            result.TotalMedicalVacation = data.DayInfos.Sum(n => n.MedicalVacation).ToString();
            result.TotalMonthMission = data.DayInfos.Sum(n => n.DailyMission).ToString();
            result.TotalMonthOverWork = data.ShiftItems.Sum(n => n.OccureInfo.TotalOverWork).ToWorkingValue();
            result.TotalMonthVacation = data.DayInfos.Sum(n => n.DailyVacation).ToString();
            result.IncompleteTrafficCount = data.DayInfos.Count(n => n.StatusID == 1).ToString();
            result.AbsenceCount = data.DayInfos.Count(n => n.StatusID == 4).ToString();
            result.RemainingSavedVacation = trafficUser.RemainingSavedVacation.ToWorkingValue();
            result.RemainingVacation = trafficUser.RemainingVacation.ToWorkingValue();
            result.RemainingVacationToYearEnd = trafficUser.RemainingVacationToYearEnd.ToWorkingValue();
            return result;
        }

        /// <summary>
        /// Lists users of the profile's organization as name and personnel code. The text "null"
        /// for office or work group means no filter; any other value must be an integer.
        /// </summary>
        public UserData[] GetUserDatas(string workGroupID, string officeID, string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var result = new List<UserData>();
            int? office = officeID == "null" ? (int?)null : int.Parse(officeID);
            int? workGroup = workGroupID == "null" ? (int?)null : int.Parse(workGroupID);
            var items = prvUserClient.GetUserSummaries(up.Token, up.OrganizationID, office, workGroup);
            foreach (var item in items)
            {
                result.Add(new UserData() { FullName = item.FirstName + " " + item.LastName, PersonnelCode = item.PersonelCode });
            }
            return result.ToArray();
        }

        /// <summary>
        /// Builds a day-by-day traffic report for the current or previous month, choosing the
        /// target user and the month the same way GetUserTrafficPanel does. A null backend result
        /// returns a null report.
        /// </summary>
        public UserTrafficReport GetUserTrafficReport(string code, string isCurrentMonth, string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var result = new UserTrafficReport();
            result.PersonnelCode = up.PersonnelCode;
            result.FullName = up.FullName;
            var items = new List<Traffic>();
            DateTime sd, ed;
            var targetUserID = up.UserID;
            if (code != "null")
            {
                var targetUser = prvUserClient.GetUserIdentity(up.Token, code);
                if (targetUser != null)
                {
                    targetUserID = targetUser.UserID;
                    result.PersonnelCode = targetUser.PersonelCode;
                    result.FullName = targetUser.FirstName + " " + targetUser.LastName;
                }
            }
            if (prvGeneralClient.GetUserMonthDate(up.Token, targetUserID, DateTime.Now, out sd, out ed).IsSucceeded)
            {
                if (!Boolean.Parse(isCurrentMonth))
                {
                    prvGeneralClient.GetUserMonthDate(up.Token, targetUserID, sd.AddDays(-1), out sd, out ed);
                }
            }
            var data = prvTrafficClient.GetUserAllTraffics(up.Token, targetUserID, sd, ed);
            if (data == null)
            {
                result = null;
            }
            else
            {
                // Traffics are sorted and grouped by calendar date, and the enumerator is walked
                // alongside the day loop so that each group is used once.
                var groups = data.OrderBy(n => n.TrafficDateTime).GroupBy(n => n.TrafficDateTime.Date).GetEnumerator();
                var start = sd.Date;
                var rts = new List<ReportTraffic>();
                var t = groups.MoveNext();
                // Days run from sd's date up to, but not including, ed. A group is used only when
                // its date equals the loop day, and only then does the enumerator advance, so the
                // walk relies on every traffic lying in that range. For example, with traffics on
                // days 2 and 4 of a 5-day range, days 1, 3 and 5 get only their date and weekday.
                for (var date = start; date < ed; date = date.AddDays(1))
                {
                    var rt = new ReportTraffic();
                    if (t)
                    {
                        if (groups.Current.Key == date)
                        {
                            rt.Date = ToUnixEpoch(groups.Current.Key);
                            rt.Day = ShamsiDate.FromGregorian(groups.Current.Key).DayOfWeekName;
                            // Up to 16 times per day fill Traffic1 to Traffic16 in time order;
                            // ElementAtOrDefault leaves unused slots null, and any times beyond
                            // the sixteenth are not shown.
                            rt.Traffic1 = groups.Current.ElementAtOrDefault(0)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic2 = groups.Current.ElementAtOrDefault(1)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic3 = groups.Current.ElementAtOrDefault(2)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic4 = groups.Current.ElementAtOrDefault(3)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic5 = groups.Current.ElementAtOrDefault(4)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic6 = groups.Current.ElementAtOrDefault(5)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic7 = groups.Current.ElementAtOrDefault(6)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic8 = groups.Current.ElementAtOrDefault(7)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic9 = groups.Current.ElementAtOrDefault(8)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic10 = groups.Current.ElementAtOrDefault(9)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic11 = groups.Current.ElementAtOrDefault(10)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic12 = groups.Current.ElementAtOrDefault(11)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic13 = groups.Current.ElementAtOrDefault(12)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic14 = groups.Current.ElementAtOrDefault(13)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic15 = groups.Current.ElementAtOrDefault(14)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            rt.Traffic16 = groups.Current.ElementAtOrDefault(15)?.TrafficDateTime.TimeOfDay.ToString("hh\\:mm");
                            t = groups.MoveNext();
                        }
                        else
                        {
                            rt.Date = ToUnixEpoch(date);
                            rt.Day = ShamsiDate.FromGregorian(date).DayOfWeekName;
                        }
                    }
                    else
                    {
                        rt.Date = ToUnixEpoch(date);
                        rt.Day = ShamsiDate.FromGregorian(date).DayOfWeekName;
                    }
                    rts.Add(rt);
                }
                result.Traffics = rts.ToArray();
            }
            return result;
        }

        /// <summary>
        /// Returns the backend settings dictionary as it is, after the session check.
        /// </summary>
        public Dictionary<string, string> GetSettings(string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            return prvGeneralClient.GetSettings();
        }

        /// <summary>
        /// Lists the parent targets the backend returns for the signed-in user, with id, full name
        /// and position name.
        /// </summary>
        public ParentTarget[] GetParentTargets(string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var result = new List<ParentTarget>();
            var data = prvRequestClient.GetParentTargets(up.Token, up.UserID);
            foreach (var item in data)
            {
                result.Add(new ParentTarget() { UserID = item.UserID, FullName = item.FullName, PositionName = item.PositionName });
            }
            return result.ToArray();
        }

        /// <summary>
        /// Maps the user's access entries to the client type, keeping AccessID, IsAllowed and
        /// IsGranted.
        /// </summary>
        public UserAccessProfile[] GetUserAccessProfile(string random)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            return prvUserClient.GetUserAccessProfile(up.Token).Select(n => new UserAccessProfile()
            {
                AccessID = n.AccessID,
                IsAllowed = n.IsAllowed,
                IsGranted = n.IsGranted
            }).ToArray();
        }

        /// <summary>
        /// Both passwords are sent as SHA-1 hashes from ComputeHash, matching the form that Login
        /// sends. A null backend result becomes the Unknown message.
        /// </summary>
        public Result ChangePassword(Password password)
        {
            var up = HttpContext.Current.Session["UserProfile"] as UserProfile;
            if (up == null)
            {
                HttpContext.Current.Response.Redirect("/");
            }
            var result = prvUserClient.UpdatePassword(up.Token, ComputeHash(password.CurrentPassword), ComputeHash(password.NewPassword), up.UserID);
            if (result != null)
            {
                if (result.IsSucceeded)
                {
                    return new Result { IsSuccess = true };
                }
                else
                {
                    return new Result { IsSuccess = false, Message = global::Minolin.Time.Web.Properties.Resources.ResourceManager.GetString(result.ErrorType.ToString()) };
                }
            }
            else
            {
                return new Result { IsSuccess = false, Message = Properties.Resources.Unknown };
            }
        }

        /// <summary>
        /// Needs no session, since it is used before sign-in. The captcha id goes into Values[0],
        /// and Values[1] holds the image as a BMP data URI ready for an img src. Login passes the
        /// id back as login.ID when captcha is turned on.
        /// </summary>
        public Result GetCaptcha()
        {
            var result1 = prvGeneralClient.GetCaptcha();
            var result = new Result();
            result.IsSuccess = true;
            result.Values = new object[] { result1.ID, "data:image/bmp;base64," + Convert.ToBase64String(result1.Image) };
            return result;
        }
        #endregion
    }
}
