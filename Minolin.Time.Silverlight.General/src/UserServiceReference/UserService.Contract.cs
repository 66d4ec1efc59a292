using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Minolin.Time.Silverlight.General.UserServiceReference
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "", ConfigurationName = "UserServiceReference.UserService")]
    public interface UserService
    {
        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetAccessTemplateInfos", ReplyAction = "urn:UserService/GetAccessTemplateInfosResponse")]
        IAsyncResult BeginGetAccessTemplateInfos(byte[] token, AsyncCallback callback, object asyncState);

        ObservableCollection<AccessTemplateInfo> EndGetAccessTemplateInfos(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/RemoveAccessTemplate", ReplyAction = "urn:UserService/RemoveAccessTemplateResponse")]
        IAsyncResult BeginRemoveAccessTemplate(byte[] token, int templateID, AsyncCallback callback, object asyncState);

        Result EndRemoveAccessTemplate(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/AddAccessTemplate", ReplyAction = "urn:UserService/AddAccessTemplateResponse")]
        IAsyncResult BeginAddAccessTemplate(byte[] token, AccessTemplate template, AsyncCallback callback, object asyncState);

        Result EndAddAccessTemplate(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/EditAccessTemplate", ReplyAction = "urn:UserService/EditAccessTemplateResponse")]
        IAsyncResult BeginEditAccessTemplate(byte[] token, AccessTemplate template, AsyncCallback callback, object asyncState);

        Result EndEditAccessTemplate(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserAccessProfile", ReplyAction = "urn:UserService/GetUserAccessProfileResponse")]
        IAsyncResult BeginGetUserAccessProfile(byte[] token, AsyncCallback callback, object asyncState);

        ObservableCollection<UserAccessProfile> EndGetUserAccessProfile(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetAuthorizedAccessTemplate", ReplyAction = "urn:UserService/GetAuthorizedAccessTemplateResponse")]
        IAsyncResult BeginGetAuthorizedAccessTemplate(byte[] token, AsyncCallback callback, object asyncState);

        ObservableCollection<AccessTemplateInfo> EndGetAuthorizedAccessTemplate(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetAccessTemplateUserCounts", ReplyAction = "urn:UserService/GetAccessTemplateUserCountsResponse")]
        IAsyncResult BeginGetAccessTemplateUserCounts(byte[] token, AsyncCallback callback, object asyncState);

        ObservableCollection<AccessTemplateUserCount> EndGetAccessTemplateUserCounts(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetAccesses", ReplyAction = "urn:UserService/GetAccessesResponse")]
        IAsyncResult BeginGetAccesses(byte[] token, AsyncCallback callback, object asyncState);

        ObservableCollection<Access> EndGetAccesses(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetAccessTemplate", ReplyAction = "urn:UserService/GetAccessTemplateResponse")]
        IAsyncResult BeginGetAccessTemplate(byte[] token, int accessTemplateID, AsyncCallback callback, object asyncState);

        AccessTemplate EndGetAccessTemplate(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/SignIn", ReplyAction = "urn:UserService/SignInResponse")]
        IAsyncResult BeginSignIn(string userName, byte[] password, int id, string text, AsyncCallback callback, object asyncState);

        Result EndSignIn(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserSummaries", ReplyAction = "urn:UserService/GetUserSummariesResponse")]
        IAsyncResult BeginGetUserSummaries(byte[] token, byte organizationID, int? officeID, int? workGroupID, AsyncCallback callback, object asyncState);

        ObservableCollection<UserSummary> EndGetUserSummaries(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserProfile", ReplyAction = "urn:UserService/GetUserProfileResponse")]
        IAsyncResult BeginGetUserProfile(byte[] token, int userID, AsyncCallback callback, object asyncState);

        UserProfile EndGetUserProfile(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserCardex", ReplyAction = "urn:UserService/GetUserCardexResponse")]
        IAsyncResult BeginGetUserCardex(byte[] token, string personelCode, AsyncCallback callback, object asyncState);

        UserProfile EndGetUserCardex(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserInfoByUserID", ReplyAction = "urn:UserService/GetUserInfoByUserIDResponse")]
        IAsyncResult BeginGetUserInfoByUserID(byte[] token, int userID, bool underControl, bool underPosition, bool justDelegate, AsyncCallback callback, object asyncState);

        UserInfo EndGetUserInfoByUserID(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserInfoByPersonelCode", ReplyAction = "urn:UserService/GetUserInfoByPersonelCodeResponse")]
        IAsyncResult BeginGetUserInfoByPersonelCode(byte[] token, string personelCode, bool underControl, bool underPosition, bool justDelegate, bool? Deleted, AsyncCallback callback, object asyncState);

        UserInfo EndGetUserInfoByPersonelCode(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/UpdateStatus", ReplyAction = "urn:UserService/UpdateStatusResponse")]
        IAsyncResult BeginUpdateStatus(byte[] token, byte statusID, int userID, AsyncCallback callback, object asyncState);

        Result EndUpdateStatus(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/EditUserDeleted", ReplyAction = "urn:UserService/EditUserDeletedResponse")]
        IAsyncResult BeginEditUserDeleted(byte[] token, int userID, bool deleted, AsyncCallback callback, object asyncState);

        Result EndEditUserDeleted(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUser", ReplyAction = "urn:UserService/GetUserResponse")]
        IAsyncResult BeginGetUser(byte[] token, int userID, AsyncCallback callback, object asyncState);

        User EndGetUser(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserProfileLaw", ReplyAction = "urn:UserService/GetUserProfileLawResponse")]
        IAsyncResult BeginGetUserProfileLaw(byte[] token, int userID, int workGroupID, AsyncCallback callback, object asyncState);

        LawProfile EndGetUserProfileLaw(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/AddUser", ReplyAction = "urn:UserService/AddUserResponse")]
        IAsyncResult BeginAddUser(byte[] token, User user, AsyncCallback callback, object asyncState);

        ObservableCollection<Result> EndAddUser(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/EditUser", ReplyAction = "urn:UserService/EditUserResponse")]
        IAsyncResult BeginEditUser(byte[] token, User user, AsyncCallback callback, object asyncState);

        ObservableCollection<Result> EndEditUser(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/RemoveUser", ReplyAction = "urn:UserService/RemoveUserResponse")]
        IAsyncResult BeginRemoveUser(byte[] token, int userID, AsyncCallback callback, object asyncState);

        Result EndRemoveUser(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/RecoverUser", ReplyAction = "urn:UserService/RecoverUserResponse")]
        IAsyncResult BeginRecoverUser(byte[] token, string personelCode, AsyncCallback callback, object asyncState);

        Result EndRecoverUser(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/AdvanceSearchUser", ReplyAction = "urn:UserService/AdvanceSearchUserResponse")]
        IAsyncResult BeginAdvanceSearchUser(byte[] token, SearchParameter parameter, string keyWord, int? workGroupID, int? officeID, byte? organizationID, AsyncCallback callback, object asyncState);

        ObservableCollection<UserInfo> EndAdvanceSearchUser(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUsersByWorkGroupID", ReplyAction = "urn:UserService/GetUsersByWorkGroupIDResponse")]
        IAsyncResult BeginGetUsersByWorkGroupID(byte[] token, int workGroupID, AsyncCallback callback, object asyncState);

        ObservableCollection<UserInfo> EndGetUsersByWorkGroupID(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetOperatorCount", ReplyAction = "urn:UserService/GetOperatorCountResponse")]
        IAsyncResult BeginGetOperatorCount(byte[] token, AsyncCallback callback, object asyncState);

        ObservableCollection<OperatorCount> EndGetOperatorCount(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetOperatorInfosByRoleID", ReplyAction = "urn:UserService/GetOperatorInfosByRoleIDResponse")]
        IAsyncResult BeginGetOperatorInfosByRoleID(byte[] token, byte roleID, AsyncCallback callback, object asyncState);

        ObservableCollection<UserInfo> EndGetOperatorInfosByRoleID(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUsersByWorkGroupIDs", ReplyAction = "urn:UserService/GetUsersByWorkGroupIDsResponse")]
        IAsyncResult BeginGetUsersByWorkGroupIDs(byte[] token, ObservableCollection<int> workGroupIDs, AsyncCallback callback, object asyncState);

        ObservableCollection<UserInfo> EndGetUsersByWorkGroupIDs(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/UpdatePassword", ReplyAction = "urn:UserService/UpdatePasswordResponse")]
        IAsyncResult BeginUpdatePassword(byte[] token, byte[] oldPassword, byte[] newPassword, int userID, AsyncCallback callback, object asyncState);

        Result EndUpdatePassword(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/ResetPassword", ReplyAction = "urn:UserService/ResetPasswordResponse")]
        IAsyncResult BeginResetPassword(byte[] token, int userID, AsyncCallback callback, object asyncState);

        Result EndResetPassword(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserByPersonelCode", ReplyAction = "urn:UserService/GetUserByPersonelCodeResponse")]
        IAsyncResult BeginGetUserByPersonelCode(byte[] token, string personelCode, AsyncCallback callback, object asyncState);

        User EndGetUserByPersonelCode(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserEmploymentHistories", ReplyAction = "urn:UserService/GetUserEmploymentHistoriesResponse")]
        IAsyncResult BeginGetUserEmploymentHistories(byte[] token, int userID, AsyncCallback callback, object asyncState);

        ObservableCollection<EmploymentHistory> EndGetUserEmploymentHistories(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/AddEmploymentHistory", ReplyAction = "urn:UserService/AddEmploymentHistoryResponse")]
        IAsyncResult BeginAddEmploymentHistory(byte[] token, EmploymentHistory employment, int userID, AsyncCallback callback, object asyncState);

        Result EndAddEmploymentHistory(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/AddEmploymentHistories", ReplyAction = "urn:UserService/AddEmploymentHistoriesResponse")]
        IAsyncResult BeginAddEmploymentHistories(byte[] token, EmploymentHistory employment, ObservableCollection<int> userIDs, AsyncCallback callback, object asyncState);

        Result EndAddEmploymentHistories(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/EditEmploymentHistory", ReplyAction = "urn:UserService/EditEmploymentHistoryResponse")]
        IAsyncResult BeginEditEmploymentHistory(byte[] token, EmploymentHistory employment, int userID, DateTime oldStartDate, AsyncCallback callback, object asyncState);

        Result EndEditEmploymentHistory(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/RemoveEmploymentHistory", ReplyAction = "urn:UserService/RemoveEmploymentHistoryResponse")]
        IAsyncResult BeginRemoveEmploymentHistory(byte[] token, DateTime startDate, int userID, AsyncCallback callback, object asyncState);

        Result EndRemoveEmploymentHistory(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/EditEmploymentHistoryExpireDate", ReplyAction = "urn:UserService/EditEmploymentHistoryExpireDateResponse")]
        IAsyncResult BeginEditEmploymentHistoryExpireDate(byte[] token, int userID, DateTime oldStartDate, DateTime? expireDate, AsyncCallback callback, object asyncState);

        Result EndEditEmploymentHistoryExpireDate(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserEmployments", ReplyAction = "urn:UserService/GetUserEmploymentsResponse")]
        IAsyncResult BeginGetUserEmployments(byte[] token, int workGroupID, AsyncCallback callback, object asyncState);

        ObservableCollection<UserEmployment> EndGetUserEmployments(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserWorkGroups", ReplyAction = "urn:UserService/GetUserWorkGroupsResponse")]
        IAsyncResult BeginGetUserWorkGroups(byte[] token, int userID, AsyncCallback callback, object asyncState);

        ObservableCollection<UserWorkGroup> EndGetUserWorkGroups(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/AddUserWorkGroup", ReplyAction = "urn:UserService/AddUserWorkGroupResponse")]
        IAsyncResult BeginAddUserWorkGroup(byte[] token, UserWorkGroup userWorkGroup, int userID, bool isChangeUserShift, AsyncCallback callback, object asyncState);

        Result EndAddUserWorkGroup(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/EditUserWorkGroup", ReplyAction = "urn:UserService/EditUserWorkGroupResponse")]
        IAsyncResult BeginEditUserWorkGroup(byte[] token, UserWorkGroup userWorkGroup, DateTime oldStartDate, int userID, bool isChangeUserShift, AsyncCallback callback, object asyncState);

        Result EndEditUserWorkGroup(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/RemoveUserWorkGroup", ReplyAction = "urn:UserService/RemoveUserWorkGroupResponse")]
        IAsyncResult BeginRemoveUserWorkGroup(byte[] token, UserWorkGroup userWorkGroup, int userID, AsyncCallback callback, object asyncState);

        Result EndRemoveUserWorkGroup(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserLawProfiles", ReplyAction = "urn:UserService/GetUserLawProfilesResponse")]
        IAsyncResult BeginGetUserLawProfiles(byte[] token, int userID, AsyncCallback callback, object asyncState);

        ObservableCollection<UserLawProfile> EndGetUserLawProfiles(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserProfileLawValues", ReplyAction = "urn:UserService/GetUserProfileLawValuesResponse")]
        IAsyncResult BeginGetUserProfileLawValues(byte[] token, int userID, DateTime startDate, bool isTemporary, AsyncCallback callback, object asyncState);

        ObservableCollection<LawData> EndGetUserProfileLawValues(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/AddUserLawProfile", ReplyAction = "urn:UserService/AddUserLawProfileResponse")]
        IAsyncResult BeginAddUserLawProfile(byte[] token, LawProfile lawProfile, DateTime? expireDate, int userID, AsyncCallback callback, object asyncState);

        Result EndAddUserLawProfile(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/EditUserLawProfile", ReplyAction = "urn:UserService/EditUserLawProfileResponse")]
        IAsyncResult BeginEditUserLawProfile(byte[] token, LawProfile lawProfile, DateTime? expireDate, AsyncCallback callback, object asyncState);

        Result EndEditUserLawProfile(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/RemoveUserLawProfile", ReplyAction = "urn:UserService/RemoveUserLawProfileResponse")]
        IAsyncResult BeginRemoveUserLawProfile(byte[] token, UserLawProfile profile, AsyncCallback callback, object asyncState);

        Result EndRemoveUserLawProfile(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/ChangeUserOrganization", ReplyAction = "urn:UserService/ChangeUserOrganizationResponse")]
        IAsyncResult BeginChangeUserOrganization(byte[] token, int workGroupID, int officeID, int positionID, DateTime expireDate, int userID, AsyncCallback callback, object asyncState);

        Result EndChangeUserOrganization(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetOperatorTargets", ReplyAction = "urn:UserService/GetOperatorTargetsResponse")]
        IAsyncResult BeginGetOperatorTargets(byte[] token, int userID, AsyncCallback callback, object asyncState);

        ObservableCollection<int> EndGetOperatorTargets(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/UpdateUserRoleAndAccessTemplate", ReplyAction = "urn:UserService/UpdateUserRoleAndAccessTemplateResponse")]
        IAsyncResult BeginUpdateUserRoleAndAccessTemplate(byte[] token, int userID, byte roleID, int accessTemplateID, ObservableCollection<int> targetIDs, AsyncCallback callback, object asyncState);

        Result EndUpdateUserRoleAndAccessTemplate(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/RemoveUserFromDB", ReplyAction = "urn:UserService/RemoveUserFromDBResponse")]
        IAsyncResult BeginRemoveUserFromDB(byte[] token, int userID, AsyncCallback callback, object asyncState);

        Result EndRemoveUserFromDB(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/ImportUsersBaseInfos", ReplyAction = "urn:UserService/ImportUsersBaseInfosResponse")]
        IAsyncResult BeginImportUsersBaseInfos(byte[] token, ObservableCollection<UserBaseInfo> infos, AsyncCallback callback, object asyncState);

        Result EndImportUsersBaseInfos(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserSummary", ReplyAction = "urn:UserService/GetUserSummaryResponse")]
        IAsyncResult BeginGetUserSummary(byte[] token, int userID, AsyncCallback callback, object asyncState);

        UserSummary EndGetUserSummary(IAsyncResult result);

        [OperationContract(AsyncPattern = true, Action = "urn:UserService/GetUserIdentity", ReplyAction = "urn:UserService/GetUserIdentityResponse")]
        IAsyncResult BeginGetUserIdentity(byte[] token, string personnelCode, AsyncCallback callback, object asyncState);

        UserIdentity EndGetUserIdentity(IAsyncResult result);
    }
}
