using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Setting;
using Minolin.Time.User.UserDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Minolin.Time.User
{
    /// <summary>
    /// Signs people in and out and tells who a personnel code is. A session is a random token
    /// stored on the user; UserUtil.ValidateToken checks it against LastCheckIn.
    /// </summary>
    public static partial class UserClass
    {
        private static readonly RandomNumberGenerator TokenSource = RandomNumberGenerator.Create();

        /// <summary>
        /// Checks the user name and password hash (none only when the web host already authenticated
        /// the Windows user: windowsAuthenticated) and issues a token. Value is "base64 token;user
        /// ID". Wrong passwords are counted: WrongPassValidCount of them within WrongPassResetTime
        /// minutes lock the account for LockoutTime minutes.
        /// </summary>
        public static Result SingIn(string userName, byte[] password, string userIp, bool windowsAuthenticated = false)
        {
            var result = new Result();
            try
            {
                if (password == null && !windowsAuthenticated)
                {
                    result.ErrorType = ErrorType.UsernameOrPassIsWrong;
                    return result;
                }
                // The built-in administrator has no User row: UserID int.MinValue, its password
                // hash (as the client sends it, in Base64) in the AdminPassword setting, and the
                // token UserUtil.ValidateToken takes for it.
                if (string.Equals(userName, "Admin", StringComparison.OrdinalIgnoreCase))
                {
                    if (password == null || Convert.ToBase64String(password) != TimeSettings.Instance.AdminPassword)
                    {
                        result.ErrorType = ErrorType.UsernameOrPassIsWrong;
                        return result;
                    }
                    result.Value = Convert.ToBase64String(Encoding.UTF8.GetBytes("<ADMIN_TOKEN>")) + ";" + int.MinValue;
                    result.IsSucceeded = true;
                    return result;
                }
                var adapter = new UserTableAdapter();
                var user = adapter.GetUserByUserName(userName, DateTime.Today).FirstOrDefault();
                var now = DateTime.Now;
                if (user == null)
                {
                    result.ErrorType = ErrorType.UsernameOrPassIsWrong;
                    return result;
                }
                if (user.IsDeleted)
                {
                    result.ErrorType = ErrorType.UserIsDeleted;
                    return result;
                }
                var settings = TimeSettings.Instance;
                bool recentWrong = !user.IsLastWrongPassNull() && now - user.LastWrongPass < TimeSpan.FromMinutes(settings.WrongPassResetTime);
                if (!user.IsLastWrongPassNull() && user.WrongPassCount >= settings.WrongPassValidCount && now - user.LastWrongPass < TimeSpan.FromMinutes(settings.LockoutTime))
                {
                    result.ErrorType = ErrorType.UserLockedByWrongPass;
                    return result;
                }
                if (password != null && (user.IsPasswordNull() || !user.Password.SequenceEqual(password)))
                {
                    adapter.UpdateWrongPass(recentWrong ? user.WrongPassCount + 1 : 1, now, user.UserID);
                    result.ErrorType = ErrorType.UsernameOrPassIsWrong;
                    return result;
                }
                var employmentStatusID = UserUtil.GetEmploymentStatusID(user.UserID);
                if (employmentStatusID == 4)
                {
                    result.ErrorType = ErrorType.UserIsNotYetEmployeeForLogin;
                    return result;
                }
                if (employmentStatusID != 3)
                {
                    result.ErrorType = ErrorType.UserNotEmployee;
                    return result;
                }
                var token = new byte[32];
                TokenSource.GetBytes(token);
                adapter.UpdateToken(token, now, user.UserID);
                result.Value = Convert.ToBase64String(token) + ";" + user.UserID;
                result.IsSucceeded = true;
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("SingIn " + userIp + " :", ex);
                result.SetResultByException(Entity.User, ex);
            }
            return result;
        }

        /// <summary>
        /// Ends the user's session: their token no longer validates.
        /// </summary>
        public static Result SignOut(int userID)
        {
            var result = new Result();
            try
            {
                result.IsSucceeded = new UserTableAdapter().UpdateToken(null, null, userID) == 1;
                if (!result.IsSucceeded)
                    result.ErrorType = ErrorType.UserNotFound;
            }
            catch (Exception ex)
            {
                result.SetResultByException(Entity.User, ex);
            }
            return result;
        }

        /// <summary>
        /// Keeps the user's session alive.
        /// </summary>
        public static Result CheckLastCheckIn(int userID)
        {
            var result = new Result();
            try
            {
                result.IsSucceeded = new General.GeneralDataSetTableAdapters.UserUtil().UpdateUserLastCheckIn(DateTime.Now, userID) == 1;
                if (!result.IsSucceeded)
                    result.ErrorType = ErrorType.UserNotFound;
            }
            catch (Exception ex)
            {
                result.SetResultByException(Entity.User, ex);
            }
            return result;
        }

        /// <summary>
        /// Who the personnel code (as a terminal sends it, without leading zeros) is; null when
        /// nobody has it or the query fails.
        /// </summary>
        public static UserIdentity GetUserIdentity(string personnelCode)
        {
            try
            {
                var user = new UserTableAdapter().GetUserByPersonelCode(PadPersonelCode(personnelCode), DateTime.Today).FirstOrDefault();
                if (user == null)
                    return null;
                return new UserIdentity
                {
                    UserID = user.UserID,
                    PersonelCode = user.PersonelCode,
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    OfficeID = user.IsOfficeIDNull() ? 0 : user.OfficeID,
                    ZoneID = user.IsZoneIDNull() ? 0 : user.ZoneID,
                    WorkGroupID = user.IsWorkGroupIDNull() ? 0 : user.WorkGroupID,
                    ThumbImage = user.IsThumbImageNull() ? null : user.ThumbImage
                };
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetUserIdentity :", ex);
                return null;
            }
        }

        public static UserSummary GetUserSummary(string personnelCode)
        {
            return GetSummary(adapter => adapter.GetUserByPersonelCode(PadPersonelCode(personnelCode), DateTime.Today));
        }

        public static UserSummary GetUserSummary(int userID)
        {
            return GetSummary(adapter => adapter.GetUserByUserID(userID, DateTime.Today));
        }

        /// <summary>
        /// The people a mode names (UserSummaryMode); a single entry with UserID -1 when there are
        /// none or the query fails.
        /// </summary>
        public static List<UserSummary> GetUserSummaries(byte mode)
        {
            return GetSummaries(adapter => mode == (byte)UserSummaryMode.Process ? adapter.GetEmployedUsers(DateTime.Today) : new UserDataSet.UserDataTable());
        }

        /// <summary>
        /// The organization's people, optionally of one office and one work group today; a single
        /// entry with UserID -1 when there are none or the query fails.
        /// </summary>
        public static List<UserSummary> GetUserSummaries(byte organizationID, int? officeID, int? workGroupID)
        {
            return GetSummaries(adapter => adapter.GetUsersByFilter(organizationID, officeID, workGroupID, DateTime.Today));
        }

        /// <summary>
        /// The IDs of the people the attendance process runs for: not deleted and employed today.
        /// </summary>
        public static List<int> GetValidUsers()
        {
            return new UserTableAdapter().GetEmployedUsers(DateTime.Today).Select(n => n.UserID).ToList();
        }

        private static List<UserSummary> GetSummaries(Func<UserTableAdapter, UserDataSet.UserDataTable> query)
        {
            List<UserSummary> users;
            try
            {
                var table = query(new UserTableAdapter());
                users = table.Select(ToSummary).Take(UserUtil.GetUserCount(table.Count)).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetUserSummaries :", ex);
                users = new List<UserSummary>();
            }
            if (users.Count == 0)
                users.Add(new UserSummary { UserID = -1 });
            return users;
        }

        private static UserSummary GetSummary(Func<UserTableAdapter, UserDataSet.UserDataTable> query)
        {
            try
            {
                var user = query(new UserTableAdapter()).FirstOrDefault();
                if (user == null)
                    return new UserSummary { UserID = -1 };
                return ToSummary(user);
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetUserSummary :", ex);
                return new UserSummary { UserID = -1 };
            }
        }

        private static UserSummary ToSummary(UserDataSet.UserRow user)
        {
            return new UserSummary
            {
                UserID = user.UserID,
                PersonelCode = user.PersonelCode,
                FirstName = user.FirstName,
                LastName = user.LastName,
                RoleID = user.RoleID,
                PositionID = user.IsPositionIDNull() ? 0 : user.PositionID,
                OrganizationID = user.IsOrganizationIDNull() ? (byte)0 : user.OrganizationID,
                IsLeaf = user.IsLeaf,
                FromDate = user.IsWorkGroupStartDateNull() ? (DateTime?)null : user.WorkGroupStartDate,
                EmploymentStartDate = user.IsEmploymentStartDateNull() ? DateTime.MinValue : user.EmploymentStartDate,
                EmploymentEndDate = user.IsEmploymentEndDateNull() ? (DateTime?)null : user.EmploymentEndDate
            };
        }

        private static string PadPersonelCode(string personnelCode)
        {
            return long.Parse(personnelCode).ToString("D" + TimeSettings.Instance.MaxPersonelCodeLength);
        }
    }
}
