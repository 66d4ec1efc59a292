/*
 * Exposes user, access-template, employment, work-group and law-profile operations as a WCF
 * service for a Silverlight client. Every operation except SignIn takes a token and passes three
 * things to GlobalClass.RunWithCheck: a lambda, the token and its own reflection method object.
 * The lambda receives a user ID from RunWithCheck and calls AccessClass, UserClass or UserUtil.
 * Query operations return Item1 of what RunWithCheck yields, while commands return its Result
 * directly. SignIn takes no token: it reads the caller's address, uses either the Windows identity
 * or a captcha check, then registers a successful client with LogInService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Minolin.Time.Framework;
using Minolin.Time.User;
using Minolin.Time.General;
using Minolin.Time.Setting;
using Solmevel.ServiceModel;
using System.ServiceModel.Activation;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>
    /// InstanceContextMode.Single with ConcurrencyMode.Multiple means one UserService object serves
    /// every request, and calls may run on it at the same time. The class declares no fields, so
    /// any field added later would be shared across concurrent callers.
    /// </summary>
    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class UserService
    {
		 /// <summary>
		 /// The lambda parameter is the ID RunWithCheck supplies, and AccessClass receives it to
		 /// build the template list. MethodInfo.GetCurrentMethod is the static inherited from
		 /// MethodBase, so it yields the same object as the MethodBase form used by the other
		 /// operations.
		 /// </summary>
		 [MethodID(187)]
         [OperationContract]
        public List<AccessTemplateInfo> GetAccessTemplateInfos(byte[] token)
        {
            return GlobalClass.RunWithCheck(
                userID => AccessClass.GetAuthorizedAccessTemplate(userID),
                token, System.Reflection.MethodInfo.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(188)]
          [OperationContract]
        public Result RemoveAccessTemplate(byte[] token, int templateID)
        {
            // Commands hand back RunWithCheck's value itself rather than Item1, so the Result
            // built by AccessClass or RunWithCheck reaches the client as is.
            return GlobalClass.RunWithCheck(
                userID => AccessClass.RemoveAccessTemplate(templateID, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(189)]
          [OperationContract]
        public Result AddAccessTemplate(byte[] token, AccessTemplate template)
        {
            // The template object comes straight from the client. The caller's ID is passed
            // separately and is not read from the template.
            return GlobalClass.RunWithCheck(
                userID => AccessClass.AddAccessTemplate(template, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(190)]
          [OperationContract]
        public Result EditAccessTemplate(byte[] token, AccessTemplate template)
        {
            // Same shape as AddAccessTemplate: the edited template plus the RunWithCheck ID,
            // returned as a single Result.
            return GlobalClass.RunWithCheck(
                userID => AccessClass.EditAccessTemplate(template, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(191)]
          [OperationContract]
        public List<UserAccessProfile> GetUserAccessProfile(byte[] token)
        {
            return GlobalClass.RunWithCheck(
                userID => AccessClass.GetUserAccessProfile(userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 /// <summary>
		 /// Makes the same AccessClass call as GetAccessTemplateInfos. The two differ only in the
		 /// method object and the MethodID passed along to RunWithCheck.
		 /// </summary>
		 [MethodID(192)]
          [OperationContract]
        public List<AccessTemplateInfo> GetAuthorizedAccessTemplate(byte[] token)
        {
            return GlobalClass.RunWithCheck(
                userID => AccessClass.GetAuthorizedAccessTemplate(userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(193)]
          [OperationContract]
        public List<AccessTemplateUserCount> GetAccessTemplateUserCounts(byte[] token)
        {
            return GlobalClass.RunWithCheck(
                userID => AccessClass.GetAccessTemplateUserCounts(userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(194)]
          [OperationContract]
        public List<User.Access> GetAccesses(byte[] token)
        {
            // The lambda ignores its ID argument, so from this code the access list does not vary
            // with the caller. The token still goes through RunWithCheck first.
            return GlobalClass.RunWithCheck(
                userID => AccessClass.GetAccesses(),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(195)]
          [OperationContract]
        public AccessTemplate GetAccessTemplate(byte[] token, int accessTemplateID)
        {
            // The template is fetched by accessTemplateID alone; the RunWithCheck ID is not
            // forwarded to AccessClass.
            return GlobalClass.RunWithCheck(
                userID => AccessClass.GetAccessTemplate(accessTemplateID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 /// <summary>
		 /// SignIn runs outside RunWithCheck because the client has no token yet. Its Result is
		 /// returned whether or not sign-in succeeds; only success triggers client registration at
		 /// the end.
		 /// </summary>
		 [MethodID(196)]
          [OperationContract]
        public Result SignIn(string userName, byte[] password, int id, string text)
        {
            // userIp stays null whenever the endpoint lookup below fails.
            string userIp = null;
            // If there is no current OperationContext, the property lookup throws. If the property
            // is missing or not a RemoteEndpointMessageProperty, the as-cast gives null and
            // reading Address throws. The empty catch absorbs either failure, so sign-in continues
            // without an address.
            try
            {
                System.ServiceModel.Channels.RemoteEndpointMessageProperty endpoint =
                    OperationContext.Current.IncomingMessageProperties[System.ServiceModel.Channels.RemoteEndpointMessageProperty.Name]
                    as System.ServiceModel.Channels.RemoteEndpointMessageProperty;
                userIp = endpoint.Address;
            }
            catch
            { }
            // A missing or non-boolean ActiveDirectoryIntegrated setting leaves the flag false,
            // because TryParse returns false and outputs false for null or unparsable text.
            bool activeDirectoryIntegratedAuthenticationIsEnabled = false;
            bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["ActiveDirectoryIntegrated"], out activeDirectoryIntegratedAuthenticationIsEnabled);
            Result signInResult;
            // A null user name switches to Windows sign-in only when the setting is on. Otherwise
            // a null name falls into the captcha path with whatever password bytes were sent.
            if (userName == null && activeDirectoryIntegratedAuthenticationIsEnabled)
            {
                userName = ServiceSecurityContext.Current.WindowsIdentity.Name;
                // Strips a domain prefix at the last backslash. For "CORP\operator1" the index is
                // 4, so Substring(5) gives "operator1". A name without a backslash gives -1 and is
                // kept whole.
                var index = userName.LastIndexOf('\\');
                if (index != -1)
                {
                    userName = userName.Substring(index + 1);
                }
                // The password is null on this path and no captcha is checked. The extra true
                // argument distinguishes this call from the password call below.
                signInResult = UserClass.SingIn(userName, null, userIp, true);
            }
            else
            {
                // The captcha is checked when the global setting is on, or when the client sent a
                // positive id. With the setting off and id 0 there is no check; with the setting
                // off and id 5 the check still applies.
                bool checkCaptcha = TimeSettings.Instance.IsCaptchaEnabled || id > 0;
                // Text is looked up only when checking. A null result from GetText fails the
                // comparison below.
                string input = checkCaptcha ? CaptchaCreator.GetText(id) : null;
                // string == is ordinal and case-sensitive, so an answer "Ab12" does not match
                // stored "ab12". A null text against a non-null input also fails.
                if (!checkCaptcha || (input != null && input == text))
                {
                    if (checkCaptcha)
                    {
                        // The captcha is removed after a correct answer and before UserClass is
                        // called, so it is removed whatever the sign-in outcome.
                        CaptchaCreator.RemoveCaptcha(id);
                    }
                    signInResult = UserClass.SingIn(userName, password, userIp);
                }
                else
                {
                    // A wrong or missing captcha answer returns validationWrong without calling
                    // UserClass, so the password is never checked on this path.
                    signInResult = new Result() { IsSucceeded = false, ErrorType = ErrorType.validationWrong };
                }
            }
            // Client registration needs both success and a known address. When the endpoint lookup
            // failed, sign-in still reports success but AddClient is skipped.
            if (signInResult.IsSucceeded && userIp != null)
            {
                // Value must hold at least two ';'-separated parts, and the second must be an
                // integer. For "x;42", Split gives ["x","42"] and 42 is passed. A single part
                // throws IndexOutOfRangeException, and non-numeric text throws FormatException.
                LogInService.AddClient(int.Parse(signInResult.Value.Split(';')[1]));
            }
            return signInResult;
        }

		 [MethodID(197)]
          [OperationContract]
        public List<UserSummary> GetUserSummaries(byte[] token, byte organizationID, int? officeID, int? workGroupID)
        {
            // The filters are forwarded as given, so a null officeID or workGroupID reaches
            // UserClass as null. The RunWithCheck ID is not passed.
            return GlobalClass.RunWithCheck(
                userID => UserClass.GetUserSummaries(organizationID, officeID, workGroupID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(198)]
          [OperationContract]
        public UserProfile GetUserProfile(byte[] token, int userID)
        {
            // Two IDs are in play here and in later operations. userID is the user the client
            // asked about, and userIDD is the ID supplied by RunWithCheck. Swapping them would act
            // on the wrong account; this call forwards only the requested one.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.GetUserProfile(userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(199)]
          [OperationContract]
        public UserProfile GetUserCardex(byte[] token, string personelCode)
        {
            // Uses the GetUserProfile overload keyed by personnel code, which also receives the
            // RunWithCheck ID. GetUserProfile above passes only a numeric user ID.
            return GlobalClass.RunWithCheck(
                userID => UserClass.GetUserProfile(personelCode, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(200)]
          [OperationContract]
        public UserInfo GetUserInfoByUserID(byte[] token, int userID, bool underControl, bool underPosition, bool justDelegate)
        {
            // Both IDs go to UserClass: the requested userID first and the RunWithCheck ID last.
            // The three flags are passed through unchanged.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.GetUserInfoByUserID(userID, underControl, underPosition, justDelegate, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(201)]
          [OperationContract]
        public UserInfo GetUserInfoByPersonelCode(byte[] token, string personelCode, bool underControl, bool underPosition, bool justDelegate, bool? Deleted)
        {
            // Deleted is nullable and forwarded as is, so a null value leaves any deleted-state
            // handling to UserClass.
            return GlobalClass.RunWithCheck(
                userID => UserClass.GetUserInfoByPersonelCode(personelCode, underControl, underPosition, justDelegate, userID, Deleted),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(202)]
          [OperationContract]
        public Result UpdateStatus(byte[] token, byte statusID, int userID)
        {
            // The argument order is statusID, the target userID, then the RunWithCheck ID.
            return GlobalClass.RunWithCheck(
                userIDD => UserUtil.UpdateUserStatus(statusID, userID, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(203)]
          [OperationContract]
        public Result EditUserDeleted(byte[] token, int userID, bool deleted)
        {
            // Only the target userID and the flag are forwarded; the RunWithCheck ID is not passed
            // to UserClass.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.EditUserDeleted(userID, deleted),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(204)]
          [OperationContract]
        public User.User GetUser(byte[] token, int userID)
        {
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.GetUser(userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(205)]
          [OperationContract]
        public LawProfile GetUserProfileLaw(byte[] token, int userID, int workGroupID)
        {
            // The profile is looked up by the target user and work group only.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.GetUserProfileLaw(userID, workGroupID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(206)]
          [OperationContract]
        public List<Result> AddUser(byte[] token, User.User user)
        {
            // AddUser and EditUser take Item1 as a list of Result rather than a single Result, so
            // one call can report several outcomes to the client.
            return GlobalClass.RunWithCheck(
                userID => UserClass.AddUser(user, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(207)]
          [OperationContract]
        public List<Result> EditUser(byte[] token, User.User user)
        {
            return GlobalClass.RunWithCheck(
                userID => UserClass.EditUser(user, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(208)]
          [OperationContract]
        public Result RemoveUser(byte[] token, int userID)
        {
            // RemoveUser goes through UserUtil.SetUserDelete. RemoveUserFromDB further down calls
            // UserClass.RemoveUserFromDB, so the two are separate paths.
            return GlobalClass.RunWithCheck(
                userIDD => UserUtil.SetUserDelete(userID, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(209)]
          [OperationContract]
        public Result RecoverUser(byte[] token, string personelCode)
        {
            return GlobalClass.RunWithCheck(
                userID =>
                {
                    // Normalises the code to a zero-padded form before the lookup. With
                    // MaxPersonelCodeLength 6, "123" and "000123" both become "000123". Longer
                    // codes are not truncated. Parsing runs only when RunWithCheck invokes the
                    // lambda, so a FormatException or OverflowException from long.Parse is raised
                    // from inside that call.
                    personelCode = long.Parse(personelCode).ToString("D" + TimeSettings.Instance.MaxPersonelCodeLength);
                    return UserUtil.SetUserUndelete(personelCode, userID);
                },
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(210)]
          [OperationContract]
        public List<UserInfo> AdvanceSearchUser(byte[] token, SearchParameter parameter, string keyWord, int? workGroupID, int? officeID, byte? organizationID)
        {
            // Every search argument, including the nullable filters, is forwarded unchanged along
            // with the RunWithCheck ID.
            return GlobalClass.RunWithCheck(
                userID => UserClass.AdvanceSearchUser(parameter, keyWord, workGroupID, officeID, organizationID, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [OperationContract]
         [MethodID(211)]
        public List<UserInfo> GetUsersByWorkGroupID(byte[] token, int workGroupID)
        {
            // A single work group is wrapped in a one-element list so that the same UserClass call
            // as GetUsersByWorkGroupIDs serves both operations.
            return GlobalClass.RunWithCheck(
                userID => UserClass.GetUserInfosByWorkGroupIDs(new int[] { workGroupID }.ToList(), userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(212)]
          [OperationContract]
        public List<OperatorCount> GetOperatorCount(byte[] token)
        {
            return GlobalClass.RunWithCheck(
                userID => UserClass.GetOperatorCount(userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(213)]
          [OperationContract]
        public List<UserInfo> GetOperatorInfosByRoleID(byte[] token, byte roleID)
        {
            // Operators are selected by roleID, with the RunWithCheck ID passed last.
            return GlobalClass.RunWithCheck(
                userID => UserClass.GetOperatorInfosByRoleID(roleID, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(214)]
          [OperationContract]
        public List<UserInfo> GetUsersByWorkGroupIDs(byte[] token, List<int> workGroupIDs)
        {
            // The list is forwarded as sent, so a null or empty list goes to UserClass unchanged.
            return GlobalClass.RunWithCheck(
                userID => UserClass.GetUserInfosByWorkGroupIDs(workGroupIDs, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(215)]
          [OperationContract]
        public Result UpdatePassword(byte[] token, byte[] oldPassword, byte[] newPassword, int userID)
        {
            return GlobalClass.RunWithCheck(
                userIDD => UserUtil.UpdatePassword(oldPassword, newPassword, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(216)]
          [OperationContract]
        public Result ResetPassword(byte[] token, int userID)
        {
            // The target userID and the RunWithCheck ID are both passed; UserUtil receives the
            // account to reset first.
            return GlobalClass.RunWithCheck(
                userIDD => UserUtil.ResetPassword(userID, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(217)]
          [OperationContract]
        public User.User GetUserByPersonelCode(byte[] token, string personelCode)
        {
            // The personnel code is passed as received and is not zero-padded here, unlike in
            // RecoverUser.
            return GlobalClass.RunWithCheck(
                userID => UserClass.GetUser(personelCode, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(218)]
          [OperationContract]
        public List<EmploymentHistory> GetUserEmploymentHistories(byte[] token, int userID)
        {
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.GetUserEmploymentHistories(userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(219)]
          [OperationContract]
        public Result AddEmploymentHistory(byte[] token, EmploymentHistory employment, int userID)
        {
            // Adds one employment record for the target userID, with the RunWithCheck ID last.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.AddEmploymentHistory(employment, userID, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(220)]
          [OperationContract]
        public Result AddEmploymentHistories(byte[] token, EmploymentHistory employment, List<int> userIDs)
        {
            // One employment object is applied to each ID in userIDs, and a single Result comes
            // back for the whole list.
            return GlobalClass.RunWithCheck(
                userID => UserClass.AddEmploymentHistories(employment, userIDs, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(221)]
          [OperationContract]
        public Result EditEmploymentHistory(byte[] token, EmploymentHistory employment, int userID, DateTime oldStartDate)
        {
            // oldStartDate is passed alongside the edited object, so the start date inside
            // employment may differ from the one used to find the record.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.EditEmploymentHistory(employment, userID, oldStartDate, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(222)]
          [OperationContract]
        public Result RemoveEmploymentHistory(byte[] token, DateTime startDate, int userID)
        {
            // The record is addressed by its start date and the user, without an EmploymentHistory
            // object.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.RemoveEmploymentHistory(startDate, userID, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(223)]
          [OperationContract]
        public Result EditEmploymentHistoryExpireDate(byte[] token, int userID, DateTime oldStartDate, DateTime? expireDate)
        {
            // expireDate is nullable and forwarded as is; the record is picked by userID and
            // oldStartDate.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.EditEmploymentHistoryExpireDate(userID, oldStartDate, expireDate, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(224)]
          [OperationContract]
        public List<UserEmployment> GetUserEmployments(byte[] token, int workGroupID)
        {
            return GlobalClass.RunWithCheck(
                userID => UserClass.GetUserEmployments(workGroupID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(225)]
          [OperationContract]
        public List<UserWorkGroup> GetUserWorkGroups(byte[] token, int userID)
        {
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.GetUserWorkGroups(userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(226)]
          [OperationContract]
        public Result AddUserWorkGroup(byte[] token, UserWorkGroup userWorkGroup, int userID, bool isChangeUserShift)
        {
            // isChangeUserShift is passed through to UserClass together with both IDs.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.AddUserWorkGroup(userWorkGroup, userID, isChangeUserShift, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(227)]
          [OperationContract]
        public Result EditUserWorkGroup(byte[] token, UserWorkGroup userWorkGroup, DateTime oldStartDate, int userID, bool isChangeUserShift)
        {
            // As with employment history, oldStartDate travels next to the edited work group so
            // its start date may change.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.EditUserWorkGroup(userWorkGroup, oldStartDate, userID, isChangeUserShift, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(228)]
          [OperationContract]
        public Result RemoveUserWorkGroup(byte[] token, UserWorkGroup userWorkGroup, int userID)
        {
            // The whole UserWorkGroup object is sent, along with the target user and the
            // RunWithCheck ID.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.RemoveUserWorkGroup(userWorkGroup, userID, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(229)]
          [OperationContract]
        public List<UserLawProfile> GetUserLawProfiles(byte[] token, int userID)
        {
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.GetUserLawProfiles(userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(230)]
          [OperationContract]
        public List<LawData> GetUserProfileLawValues(byte[] token, int userID, DateTime startDate, bool isTemporary)
        {
            // startDate and isTemporary select which law values UserClass returns for the target
            // user.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.GetUserProfileLawValues(userID, startDate, isTemporary),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(231)]
          [OperationContract]
        public Result AddUserLawProfile(byte[] token, LawProfile lawProfile, DateTime? expireDate, int userID)
        {
            // A null expireDate is forwarded unchanged. The target user and the RunWithCheck ID
            // follow it.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.AddUserLawProfile(lawProfile, expireDate, userID, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(232)]
          [OperationContract]
        public Result EditUserLawProfile(byte[] token, LawProfile lawProfile, DateTime? expireDate)
        {
            // There is no separate target user ID here, unlike AddUserLawProfile; only the
            // RunWithCheck ID is passed.
            return GlobalClass.RunWithCheck(
                userID => UserClass.EditUserLawProfile(lawProfile, expireDate, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(233)]
          [OperationContract]
        public Result RemoveUserLawProfile(byte[] token, UserLawProfile profile)
        {
            // The profile object alone identifies what to remove, plus the RunWithCheck ID.
            return GlobalClass.RunWithCheck(
                userID => UserClass.RemoveUserLawProfile(profile, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(234)]
          [OperationContract]
        public Result ChangeUserOrganization(byte[] token, int workGroupID, int officeID, int positionID, DateTime expireDate, int userID)
        {
            // expireDate is a non-nullable DateTime here, so the client must always send a value.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.ChangeUserOrganization(workGroupID, officeID, positionID, expireDate, userID, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(235)]
          [OperationContract]
        public List<int> GetOperatorTargets(byte[] token, int userID)
        {
            // Returns the target IDs stored for the given operator; the RunWithCheck ID is not
            // forwarded.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.GetOperatorTargets(userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

		 [MethodID(236)]
          [OperationContract]
        public Result UpdateUserRoleAndAccessTemplate(byte[] token, int userID, byte roleID, int accessTemplateID, List<int> targetIDs)
        {
            // The role, the access template and the list of target IDs are all updated in one
            // UserClass call.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.UpdateUserRoleAndAccessTemplate(userID, roleID, accessTemplateID, targetIDs, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(237)]
          [OperationContract]
        public Result RemoveUserFromDB(byte[] token, int userID)
        {
            // A separate operation from RemoveUser, which goes through UserUtil.SetUserDelete.
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.RemoveUserFromDB(userID, userIDD),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

		 [MethodID(238)]
          [OperationContract]
        public Result ImportUsersBaseInfos(byte[] token, List<UserBaseInfo> infos)
        {
            // The whole list is imported in one call, and a single Result is returned for it.
            return GlobalClass.RunWithCheck(
                userID => UserClass.ImportUsersBaseInfos(infos, userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true);
        }

        /// <summary>
        /// GetUserSummary and GetUserIdentity carry no MethodID attribute, unlike the other
        /// operations. They still pass their method object to RunWithCheck.
        /// </summary>
        [OperationContract]
        public UserSummary GetUserSummary(byte[] token, int userID)
        {
            return GlobalClass.RunWithCheck(
                userIDD => UserClass.GetUserSummary(userID),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }

        [OperationContract]
        public User.UserIdentity GetUserIdentity(byte[] token, string personnelCode)
        {
            // The identity is looked up by personnel code alone; the RunWithCheck ID is not
            // forwarded.
            return GlobalClass.RunWithCheck(
                userID => UserClass.GetUserIdentity(personnelCode),
                token, System.Reflection.MethodBase.GetCurrentMethod(), true).Item1;
        }
    }
}
