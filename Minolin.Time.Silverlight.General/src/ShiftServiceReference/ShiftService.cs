namespace Minolin.Time.Silverlight.General.ShiftServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="ShiftServiceReference.ShiftService")]
    public interface ShiftService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/GetShiftInfos", ReplyAction="urn:ShiftService/GetShiftInfosResponse")]
        System.IAsyncResult BeginGetShiftInfos(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftInfo> EndGetShiftInfos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/GetOrganizationShiftInfos", ReplyAction="urn:ShiftService/GetOrganizationShiftInfosResponse")]
        System.IAsyncResult BeginGetOrganizationShiftInfos(byte[] token, byte organizationID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftInfo> EndGetOrganizationShiftInfos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/GetShift", ReplyAction="urn:ShiftService/GetShiftResponse")]
        System.IAsyncResult BeginGetShift(byte[] token, int shiftID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Shift EndGetShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/AddShift", ReplyAction="urn:ShiftService/AddShiftResponse")]
        System.IAsyncResult BeginAddShift(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.Shift shift, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndAddShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/EditShift", ReplyAction="urn:ShiftService/EditShiftResponse")]
        System.IAsyncResult BeginEditShift(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.Shift shift, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndEditShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/EditShiftWithoutProcess", ReplyAction="urn:ShiftService/EditShiftWithoutProcessResponse")]
        System.IAsyncResult BeginEditShiftWithoutProcess(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.Shift shift, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndEditShiftWithoutProcess(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/RemoveShift", ReplyAction="urn:ShiftService/RemoveShiftResponse")]
        System.IAsyncResult BeginRemoveShift(byte[] token, int shiftID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndRemoveShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/GetUserShifts", ReplyAction="urn:ShiftService/GetUserShiftsResponse")]
        System.IAsyncResult BeginGetUserShifts(byte[] token, int userID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.UserShift> EndGetUserShifts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/AddUserShift", ReplyAction="urn:ShiftService/AddUserShiftResponse")]
        System.IAsyncResult BeginAddUserShift(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.UserShift userShift, int userID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndAddUserShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/EditUserShift", ReplyAction="urn:ShiftService/EditUserShiftResponse")]
        System.IAsyncResult BeginEditUserShift(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.UserShift userShift, int userID, System.DateTime oldStartDate, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndEditUserShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/RemoveUserShift", ReplyAction="urn:ShiftService/RemoveUserShiftResponse")]
        System.IAsyncResult BeginRemoveUserShift(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.UserShift userShift, int userID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndRemoveUserShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/GetWorkGroupShifts", ReplyAction="urn:ShiftService/GetWorkGroupShiftsResponse")]
        System.IAsyncResult BeginGetWorkGroupShifts(byte[] token, int workGroupID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.WorkGroupShift> EndGetWorkGroupShifts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/AddWorkGroupShift", ReplyAction="urn:ShiftService/AddWorkGroupShiftResponse")]
        System.IAsyncResult BeginAddWorkGroupShift(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.WorkGroupShift workGroupShift, int workGroupID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndAddWorkGroupShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/EditWorkGroupShift", ReplyAction="urn:ShiftService/EditWorkGroupShiftResponse")]
        System.IAsyncResult BeginEditWorkGroupShift(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.WorkGroupShift workGroupShift, int workGroupID, System.DateTime oldStartDate, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndEditWorkGroupShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/RemoveWorkGroupShift", ReplyAction="urn:ShiftService/RemoveWorkGroupShiftResponse")]
        System.IAsyncResult BeginRemoveWorkGroupShift(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.WorkGroupShift workGroupShift, int workGroupID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndRemoveWorkGroupShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/ValidateUserAssignShift", ReplyAction="urn:ShiftService/ValidateUserAssignShiftResponse")]
        System.IAsyncResult BeginValidateUserAssignShift(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.AssignShift assignShift, int length, int userID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<System.DateTime> EndValidateUserAssignShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/ValidateWorkGroupAssignShift", ReplyAction="urn:ShiftService/ValidateWorkGroupAssignShiftResponse")]
        System.IAsyncResult BeginValidateWorkGroupAssignShift(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.AssignShift assignShift, int length, int workGroupID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<System.DateTime> EndValidateWorkGroupAssignShift(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/AddGroupTimeLine", ReplyAction="urn:ShiftService/AddGroupTimeLineResponse")]
        System.IAsyncResult BeginAddGroupTimeLine(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine timeLine, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndAddGroupTimeLine(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/EditGroupTimeLine", ReplyAction="urn:ShiftService/EditGroupTimeLineResponse")]
        System.IAsyncResult BeginEditGroupTimeLine(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine timeLine, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndEditGroupTimeLine(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/GetGroupTimeLine", ReplyAction="urn:ShiftService/GetGroupTimeLineResponse")]
        System.IAsyncResult BeginGetGroupTimeLine(byte[] token, System.Nullable<int> workGroupID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine> EndGetGroupTimeLine(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/AddEmployeeTimeLine", ReplyAction="urn:ShiftService/AddEmployeeTimeLineResponse")]
        System.IAsyncResult BeginAddEmployeeTimeLine(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine timeLine, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndAddEmployeeTimeLine(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/EditEmployeeTimeLine", ReplyAction="urn:ShiftService/EditEmployeeTimeLineResponse")]
        System.IAsyncResult BeginEditEmployeeTimeLine(byte[] token, Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine timeLine, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndEditEmployeeTimeLine(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/GetEmployeeTimeLine", ReplyAction="urn:ShiftService/GetEmployeeTimeLineResponse")]
        System.IAsyncResult BeginGetEmployeeTimeLine(byte[] token, System.Nullable<int> employeeID, System.Nullable<System.DateTime> startDate, System.Nullable<System.DateTime> endDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine> EndGetEmployeeTimeLine(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/GetEmployeeTimeLineByGroupID", ReplyAction="urn:ShiftService/GetEmployeeTimeLineByGroupIDResponse")]
        System.IAsyncResult BeginGetEmployeeTimeLineByGroupID(byte[] token, int groupID, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TimeLine> EndGetEmployeeTimeLineByGroupID(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/InsertIregularEmployees", ReplyAction="urn:ShiftService/InsertIregularEmployeesResponse")]
        System.IAsyncResult BeginInsertIregularEmployees(byte[] token, System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.Irregular> Irregulars, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndInsertIregularEmployees(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/GetIrregularEmployees", ReplyAction="urn:ShiftService/GetIrregularEmployeesResponse")]
        System.IAsyncResult BeginGetIrregularEmployees(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.Irregular> EndGetIrregularEmployees(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/DeleteIrregularEmployees", ReplyAction="urn:ShiftService/DeleteIrregularEmployeesResponse")]
        System.IAsyncResult BeginDeleteIrregularEmployees(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> userIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndDeleteIrregularEmployees(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/InsertIregularGroups", ReplyAction="urn:ShiftService/InsertIregularGroupsResponse")]
        System.IAsyncResult BeginInsertIregularGroups(byte[] token, System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.Irregular> Irregulars, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndInsertIregularGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/GetIrregularGroups", ReplyAction="urn:ShiftService/GetIrregularGroupsResponse")]
        System.IAsyncResult BeginGetIrregularGroups(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> groupIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.Irregular> EndGetIrregularGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/DeleteIrregularGroups", ReplyAction="urn:ShiftService/DeleteIrregularGroupsResponse")]
        System.IAsyncResult BeginDeleteIrregularGroups(byte[] token, System.Collections.ObjectModel.ObservableCollection<int> groupIDs, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndDeleteIrregularGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/UpdateUserTempShiftItems", ReplyAction="urn:ShiftService/UpdateUserTempShiftItemsResponse")]
        System.IAsyncResult BeginUpdateUserTempShiftItems(byte[] token, int userID, System.DateTime startDate, System.DateTime endDate, System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.TempShiftItem> shiftItems, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndUpdateUserTempShiftItems(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ShiftService/DeleteUserTempShiftItems", ReplyAction="urn:ShiftService/DeleteUserTempShiftItemsResponse")]
        System.IAsyncResult BeginDeleteUserTempShiftItems(byte[] token, int userID, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.ShiftServiceReference.Result EndDeleteUserTempShiftItems(System.IAsyncResult result);
    }
}
