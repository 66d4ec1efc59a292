namespace Minolin.Time.Silverlight.General.OrganizationServiceReference {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="OrganizationServiceReference.OrganizationService")]
    public interface OrganizationService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetOrganizations", ReplyAction="urn:OrganizationService/GetOrganizationsResponse")]
        System.IAsyncResult BeginGetOrganizations(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationInfo> EndGetOrganizations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetAuthorizedOrganizations", ReplyAction="urn:OrganizationService/GetAuthorizedOrganizationsResponse")]
        System.IAsyncResult BeginGetAuthorizedOrganizations(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Organization> EndGetAuthorizedOrganizations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/AddOrganization", ReplyAction="urn:OrganizationService/AddOrganizationResponse")]
        System.IAsyncResult BeginAddOrganization(byte[] token, Organization organization, PositionTreeExtend position, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndAddOrganization(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/EditOrganization", ReplyAction="urn:OrganizationService/EditOrganizationResponse")]
        System.IAsyncResult BeginEditOrganization(byte[] token, Organization organization, PositionTreeExtend position, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Result> EndEditOrganization(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/RemoveOrganization", ReplyAction="urn:OrganizationService/RemoveOrganizationResponse")]
        System.IAsyncResult BeginRemoveOrganization(byte[] token, byte organizationID, int positionID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndRemoveOrganization(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetAuthorizedTitles", ReplyAction="urn:OrganizationService/GetAuthorizedTitlesResponse")]
        System.IAsyncResult BeginGetAuthorizedTitles(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Title> EndGetAuthorizedTitles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetAuthorizedTitleUsedCount", ReplyAction="urn:OrganizationService/GetAuthorizedTitleUsedCountResponse")]
        System.IAsyncResult BeginGetAuthorizedTitleUsedCount(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.TitleUsedCount> EndGetAuthorizedTitleUsedCount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/AddTitle", ReplyAction="urn:OrganizationService/AddTitleResponse")]
        System.IAsyncResult BeginAddTitle(byte[] token, Title title, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndAddTitle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/EditTitle", ReplyAction="urn:OrganizationService/EditTitleResponse")]
        System.IAsyncResult BeginEditTitle(byte[] token, Title title, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndEditTitle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/RemoveTitle", ReplyAction="urn:OrganizationService/RemoveTitleResponse")]
        System.IAsyncResult BeginRemoveTitle(byte[] token, int titleID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndRemoveTitle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetAuthorizedTransportServices", ReplyAction="urn:OrganizationService/GetAuthorizedTransportServicesResponse")]
        System.IAsyncResult BeginGetAuthorizedTransportServices(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<TransportService> EndGetAuthorizedTransportServices(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/AddTransportService", ReplyAction="urn:OrganizationService/AddTransportServiceResponse")]
        System.IAsyncResult BeginAddTransportService(byte[] token, TransportService transportService, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndAddTransportService(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/EditTransportService", ReplyAction="urn:OrganizationService/EditTransportServiceResponse")]
        System.IAsyncResult BeginEditTransportService(byte[] token, TransportService transportService, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndEditTransportService(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/RemoveTransportService", ReplyAction="urn:OrganizationService/RemoveTransportServiceResponse")]
        System.IAsyncResult BeginRemoveTransportService(byte[] token, int transportServiceID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndRemoveTransportService(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetAuthorizedOffices", ReplyAction="urn:OrganizationService/GetAuthorizedOfficesResponse")]
        System.IAsyncResult BeginGetAuthorizedOffices(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Office> EndGetAuthorizedOffices(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetOffices", ReplyAction="urn:OrganizationService/GetOfficesResponse")]
        System.IAsyncResult BeginGetOffices(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Office> EndGetOffices(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetOrganizationOffices", ReplyAction="urn:OrganizationService/GetOrganizationOfficesResponse")]
        System.IAsyncResult BeginGetOrganizationOffices(byte[] token, byte organizatioID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<OfficeInfo> EndGetOrganizationOffices(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetAuthorizedOfficesUsedCount", ReplyAction="urn:OrganizationService/GetAuthorizedOfficesUsedCountResponse")]
        System.IAsyncResult BeginGetAuthorizedOfficesUsedCount(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<OfficeUsedCount> EndGetAuthorizedOfficesUsedCount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/AddOffice", ReplyAction="urn:OrganizationService/AddOfficeResponse")]
        System.IAsyncResult BeginAddOffice(byte[] token, Office office, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndAddOffice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/EditOffice", ReplyAction="urn:OrganizationService/EditOfficeResponse")]
        System.IAsyncResult BeginEditOffice(byte[] token, Office office, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndEditOffice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/RemoveOffice", ReplyAction="urn:OrganizationService/RemoveOfficeResponse")]
        System.IAsyncResult BeginRemoveOffice(byte[] token, int officeID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndRemoveOffice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetZones", ReplyAction="urn:OrganizationService/GetZonesResponse")]
        System.IAsyncResult BeginGetZones(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Zone> EndGetZones(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetAuthorizedZones", ReplyAction="urn:OrganizationService/GetAuthorizedZonesResponse")]
        System.IAsyncResult BeginGetAuthorizedZones(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Zone> EndGetAuthorizedZones(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetAuthorizedZonesUsedCount", ReplyAction="urn:OrganizationService/GetAuthorizedZonesUsedCountResponse")]
        System.IAsyncResult BeginGetAuthorizedZonesUsedCount(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<ZoneUsedCount> EndGetAuthorizedZonesUsedCount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/AddZone", ReplyAction="urn:OrganizationService/AddZoneResponse")]
        System.IAsyncResult BeginAddZone(byte[] token, Zone zone, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndAddZone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/EditZone", ReplyAction="urn:OrganizationService/EditZoneResponse")]
        System.IAsyncResult BeginEditZone(byte[] token, Zone zone, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndEditZone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/RemoveZone", ReplyAction="urn:OrganizationService/RemoveZoneResponse")]
        System.IAsyncResult BeginRemoveZone(byte[] token, int zoneID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndRemoveZone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetAuthorizedPosition", ReplyAction="urn:OrganizationService/GetAuthorizedPositionResponse")]
        System.IAsyncResult BeginGetAuthorizedPosition(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Position> EndGetAuthorizedPosition(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetDelegateOption", ReplyAction="urn:OrganizationService/GetDelegateOptionResponse")]
        System.IAsyncResult BeginGetDelegateOption(byte[] token, System.AsyncCallback callback, object asyncState);
        
        DelegateOption EndGetDelegateOption(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/EditDelegateOption", ReplyAction="urn:OrganizationService/EditDelegateOptionResponse")]
        System.IAsyncResult BeginEditDelegateOption(byte[] token, DelegateOption delegateOption, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndEditDelegateOption(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetPositionUsers", ReplyAction="urn:OrganizationService/GetPositionUsersResponse")]
        System.IAsyncResult BeginGetPositionUsers(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<PositionUsersTree> EndGetPositionUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetCycleUsers", ReplyAction="urn:OrganizationService/GetCycleUsersResponse")]
        System.IAsyncResult BeginGetCycleUsers(byte[] token, int positionID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<CycleUser> EndGetCycleUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetCycleUser", ReplyAction="urn:OrganizationService/GetCycleUserResponse")]
        System.IAsyncResult BeginGetCycleUser(byte[] token, int positionID, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.CycleUser EndGetCycleUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/GetCycles", ReplyAction="urn:OrganizationService/GetCyclesResponse")]
        System.IAsyncResult BeginGetCycles(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Cycle> EndGetCycles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/AddCycle", ReplyAction="urn:OrganizationService/AddCycleResponse")]
        System.IAsyncResult BeginAddCycle(byte[] token, Cycle cycle, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndAddCycle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/EditCycle", ReplyAction="urn:OrganizationService/EditCycleResponse")]
        System.IAsyncResult BeginEditCycle(byte[] token, Cycle cycle, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndEditCycle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:OrganizationService/RemoveCylce", ReplyAction="urn:OrganizationService/RemoveCylceResponse")]
        System.IAsyncResult BeginRemoveCylce(byte[] token, Cycle cycle, System.AsyncCallback callback, object asyncState);
        
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndRemoveCylce(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:OrganizationService/GetCurrentAnnoucementInfoes", ReplyAction = "urn:OrganizationService/GetCurrentAnnoucementInfoesResponse")]
        System.IAsyncResult BeginGetCurrentAnnoucementInfoes(byte[] token, System.AsyncCallback callback, object asyncState);

        System.Collections.ObjectModel.ObservableCollection<CurrentAnnouncement> EndGetCurrentAnnoucementInfoes(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:OrganizationService/GetAnnoucementInfoes", ReplyAction = "urn:OrganizationService/GetAnnoucementInfoesResponse")]
        System.IAsyncResult BeginGetAnnoucementInfoes(byte[] token, byte status, System.AsyncCallback callback, object asyncState);

        System.Collections.ObjectModel.ObservableCollection<AnnouncementInfo> EndGetAnnoucementInfoes(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:OrganizationService/GetAnnouncementStatusCount", ReplyAction = "urn:OrganizationService/GetAnnouncementStatusCountResponse")]
        System.IAsyncResult BeginGetAnnouncementStatusCount(byte[] token, System.AsyncCallback callback, object asyncState);

        System.Collections.ObjectModel.ObservableCollection<AnnouncemtnStatus> EndGetAnnouncementStatusCount(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:OrganizationService/GetAnnoucementOtherInfo", ReplyAction = "urn:OrganizationService/GetAnnoucementOtherInfoResponse")]
        System.IAsyncResult BeginGetAnnoucementOtherInfo(byte[] token, int announcementID, System.AsyncCallback callback, object asyncState);

        Minolin.Time.Silverlight.General.OrganizationServiceReference.AnnouncementOtherInfo EndGetAnnoucementOtherInfo(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:OrganizationService/AddAnnouncement", ReplyAction = "urn:OrganizationService/AddAnnouncementResponse")]
        System.IAsyncResult BeginAddAnnouncement(byte[] token, Announcement announcement, System.AsyncCallback callback, object asyncState);

        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndAddAnnouncement(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:OrganizationService/EditAnnouncement", ReplyAction = "urn:OrganizationService/EditAnnouncementResponse")]
        System.IAsyncResult BeginEditAnnouncement(byte[] token, Announcement announcement, System.AsyncCallback callback, object asyncState);

        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndEditAnnouncement(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:OrganizationService/RemoveAnnouncement", ReplyAction = "urn:OrganizationService/RemoveAnnouncementResponse")]
        System.IAsyncResult BeginRemoveAnnouncement(byte[] token, int announcementID, System.AsyncCallback callback, object asyncState);

        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result EndRemoveAnnouncement(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:OrganizationService/GetCurrentUnreadedAnnouncementCount", ReplyAction = "urn:OrganizationService/GetCurrentUnreadedAnnouncementCountResponse")]
        System.IAsyncResult BeginGetCurrentUnreadedAnnouncementCount(byte[] token, System.AsyncCallback callback, object asyncState);

        int EndGetCurrentUnreadedAnnouncementCount(System.IAsyncResult result);
    }
}
