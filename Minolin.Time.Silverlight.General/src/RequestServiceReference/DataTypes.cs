// Data types of the Request service, written from the server's classes (their public properties are the
// data contract) and, where the server has none here, from what the client reads and sets.
namespace Minolin.Time.Silverlight.General.RequestServiceReference {

    [System.Runtime.Serialization.DataContractAttribute(Name="InOutControl", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class InOutControl : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// InOutControl holds two counters and a list of InOutUser rows. Every contract property in
        /// these classes uses one pattern: a private backing field, and a setter that stores the
        /// value and calls RaisePropertyChanged only when object.Equals reports a difference. For
        /// an int the comparison boxes both values and compares them. Assigning 5 over 5 raises
        /// nothing, while assigning 5 over 4 stores 5 and raises "InMissionCount". A new instance
        /// starts at 0, so a first assignment of 0 raises nothing.
        /// </summary>
        private int InMissionCountField;

        /// <summary>
        /// DataMemberAttribute is given no Name, so the element on the wire takes the property's
        /// name. Renaming InMissionCount therefore changes the contract. A message that still uses
        /// the old name would leave the value at its default of 0. No Order is set on any member
        /// here, so the serializer writes members in alphabetical order, not in the order they are
        /// declared. Reordering declarations in these classes changes nothing on the wire.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int InMissionCount {
            get { return this.InMissionCountField; }
            // The name passed to RaisePropertyChanged is a string literal and must match the
            // property name exactly. A rename that misses the literal would report changes under
            // the old name, and listeners bound to the new name would not be told.
            set { if (!object.Equals(this.InMissionCountField, value)) { this.InMissionCountField = value; this.RaisePropertyChanged("InMissionCount"); } }
        }

        /// <summary>
        /// ObservableCollection does not override Equals, so for collection properties
        /// object.Equals falls back to reference identity. Assigning a different collection
        /// instance raises "InOutUsers" even if it holds the same items. Adding or removing items
        /// through the instance already stored raises nothing here; only the collection's own
        /// CollectionChanged event reports it. The field stays null until something assigns it, so
        /// readers must allow for null.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<InOutUser> InOutUsersField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<InOutUser> InOutUsers {
            get { return this.InOutUsersField; }
            set { if (!object.Equals(this.InOutUsersField, value)) { this.InOutUsersField = value; this.RaisePropertyChanged("InOutUsers"); } }
        }

        /// <summary>
        /// When the serializer fills an instance from a message, it assigns through these property
        /// setters. Each member whose incoming value differs from the type's default therefore
        /// raises a change notification during deserialization. A member that arrives as 0, or is
        /// absent, raises none.
        /// </summary>
        private int InVacationCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int InVacationCount {
            get { return this.InVacationCountField; }
            set { if (!object.Equals(this.InVacationCountField, value)) { this.InVacationCountField = value; this.RaisePropertyChanged("InVacationCount"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ParentTarget", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class ParentTarget : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// ParentTarget carries a name, a position name and a user id. Strings compare by text
        /// under object.Equals, so assigning a different string instance with the same characters
        /// raises nothing. Null over null also raises nothing. Null over "" raises, and so does ""
        /// over null, because an empty string and null are not equal.
        /// </summary>
        private string FullNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullName {
            get { return this.FullNameField; }
            set { if (!object.Equals(this.FullNameField, value)) { this.FullNameField = value; this.RaisePropertyChanged("FullName"); } }
        }

        private string PositionNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PositionName {
            get { return this.PositionNameField; }
            set { if (!object.Equals(this.PositionNameField, value)) { this.PositionNameField = value; this.RaisePropertyChanged("PositionName"); } }
        }

        /// <summary>
        /// UserID is a non-nullable int, and data members are optional by default. A message that
        /// leaves UserID out gives 0, which cannot be told apart from a message that sends 0
        /// explicitly.
        /// </summary>
        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Request", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class Request : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Request is the contract with the most members in this namespace. Byte arrays compare by
        /// reference under object.Equals. Assigning a newly built array with exactly the same bytes
        /// still raises "Attachment". Changing bytes inside the array already stored raises
        /// nothing, and the setter never copies the array, so the caller and this object share the
        /// same buffer.
        /// </summary>
        private byte[] AttachmentField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Attachment {
            get { return this.AttachmentField; }
            set { if (!object.Equals(this.AttachmentField, value)) { this.AttachmentField = value; this.RaisePropertyChanged("Attachment"); } }
        }

        private string CommentField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment {
            get { return this.CommentField; }
            set { if (!object.Equals(this.CommentField, value)) { this.CommentField = value; this.RaisePropertyChanged("Comment"); } }
        }

        /// <summary>
        /// ConcurrencyData is kept as an opaque byte array and compared by reference, like
        /// Attachment. RequestData, RequestInfo and StatusInfo each declare a member of the same
        /// name. None of these classes copies the value from one to another, so code that passes it
        /// back to the server has to carry it across itself.
        /// </summary>
        private byte[] ConcurrencyDataField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ConcurrencyData {
            get { return this.ConcurrencyDataField; }
            set { if (!object.Equals(this.ConcurrencyDataField, value)) { this.ConcurrencyDataField = value; this.RaisePropertyChanged("ConcurrencyData"); } }
        }

        /// <summary>
        /// Nullable members compare after boxing. An empty int? boxes to null, so
        /// object.Equals(null, null) is true and clearing an already empty Duration raises nothing.
        /// Going from null to 0 does raise, because 0 boxes to a real Int32 that differs from null.
        /// </summary>
        private int? DurationField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? Duration {
            get { return this.DurationField; }
            set { if (!object.Equals(this.DurationField, value)) { this.DurationField = value; this.RaisePropertyChanged("Duration"); } }
        }

        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. Assigning the same instant with
        /// a different Kind, local instead of UTC, counts as no change, so the field keeps the old
        /// value and its old Kind. StartDate and EndDate are nullable here, while RequestDate is
        /// not.
        /// </summary>
        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        /// <summary>
        /// IsGroup is a plain bool and defaults to false. RequestData, RequestInfo and RequestType
        /// also declare a member called IsGroup. Each instance holds its own value, and nothing
        /// links them.
        /// </summary>
        private bool IsGroupField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsGroup {
            get { return this.IsGroupField; }
            set { if (!object.Equals(this.IsGroupField, value)) { this.IsGroupField = value; this.RaisePropertyChanged("IsGroup"); } }
        }

        /// <summary>
        /// Month is byte?, so it holds either null or a value from 0 through 255. The setter does
        /// no range check, so any value the caller assigns is stored and sent as it is.
        /// </summary>
        private byte? MonthField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? Month {
            get { return this.MonthField; }
            set { if (!object.Equals(this.MonthField, value)) { this.MonthField = value; this.RaisePropertyChanged("Month"); } }
        }

        /// <summary>
        /// ObjectID is long? here and on RequestData. Traffic.TrafficID is a non-nullable long, and
        /// these classes make no conversion between the two.
        /// </summary>
        private long? ObjectIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long? ObjectID {
            get { return this.ObjectIDField; }
            set { if (!object.Equals(this.ObjectIDField, value)) { this.ObjectIDField = value; this.RaisePropertyChanged("ObjectID"); } }
        }

        /// <summary>
        /// RequestDate is non-nullable, so a new Request holds DateTime.MinValue until something
        /// assigns it. If the caller never sets it, that is the value that gets serialized.
        /// </summary>
        private System.DateTime RequestDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RequestDate {
            get { return this.RequestDateField; }
            set { if (!object.Equals(this.RequestDateField, value)) { this.RequestDateField = value; this.RaisePropertyChanged("RequestDate"); } }
        }

        /// <summary>
        /// RequestID is a plain int that defaults to 0. A Request built on the client keeps 0 until
        /// a value is assigned.
        /// </summary>
        private int RequestIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestID {
            get { return this.RequestIDField; }
            set { if (!object.Equals(this.RequestIDField, value)) { this.RequestIDField = value; this.RaisePropertyChanged("RequestID"); } }
        }

        /// <summary>
        /// RequestSubTypeID is an int, while RequestTypeID below is a byte. RequestData,
        /// RequestDataInfo and RequestInfo use the same pair of types. RequestType and StatusInfo
        /// declare RequestTypeID as int, so copying one of their values into this member needs an
        /// explicit narrowing cast. In an unchecked context (byte)300 gives 44; in a checked
        /// context it throws.
        /// </summary>
        private int RequestSubTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestSubTypeID {
            get { return this.RequestSubTypeIDField; }
            set { if (!object.Equals(this.RequestSubTypeIDField, value)) { this.RequestSubTypeIDField = value; this.RaisePropertyChanged("RequestSubTypeID"); } }
        }

        /// <summary>
        /// Request carries two target lists. RequestTargetInfos holds RequestTargetInfo items with
        /// names and office ids. RequestTargets holds RequestTarget items with only a user id and a
        /// selection flag. Each list is a separate reference, and nothing here keeps the two in
        /// step when one of them is edited.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<RequestTargetInfo> RequestTargetInfosField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<RequestTargetInfo> RequestTargetInfos {
            get { return this.RequestTargetInfosField; }
            set { if (!object.Equals(this.RequestTargetInfosField, value)) { this.RequestTargetInfosField = value; this.RaisePropertyChanged("RequestTargetInfos"); } }
        }

        private System.Collections.ObjectModel.ObservableCollection<RequestTarget> RequestTargetsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<RequestTarget> RequestTargets {
            get { return this.RequestTargetsField; }
            set { if (!object.Equals(this.RequestTargetsField, value)) { this.RequestTargetsField = value; this.RaisePropertyChanged("RequestTargets"); } }
        }

        /// <summary>
        /// RequestTypeID is a byte, so its range is 0 through 255. A new instance starts at 0.
        /// </summary>
        private byte RequestTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte RequestTypeID {
            get { return this.RequestTypeIDField; }
            set { if (!object.Equals(this.RequestTypeIDField, value)) { this.RequestTypeIDField = value; this.RaisePropertyChanged("RequestTypeID"); } }
        }

        /// <summary>
        /// Unlike TargetID and VerifierID below, RequesterID is non-nullable, so its empty state is
        /// 0 rather than null.
        /// </summary>
        private int RequesterIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequesterID {
            get { return this.RequesterIDField; }
            set { if (!object.Equals(this.RequesterIDField, value)) { this.RequesterIDField = value; this.RaisePropertyChanged("RequesterID"); } }
        }

        private System.DateTime? StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        /// <summary>
        /// For TargetID the empty state is null, not 0. Setting 0 over null raises "TargetID", and
        /// setting null over null raises nothing.
        /// </summary>
        private int? TargetIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? TargetID {
            get { return this.TargetIDField; }
            set { if (!object.Equals(this.TargetIDField, value)) { this.TargetIDField = value; this.RaisePropertyChanged("TargetID"); } }
        }

        /// <summary>
        /// VerifierID and VerifyDate are both nullable and set independently. The setters do not
        /// check that one has a value when the other does.
        /// </summary>
        private int? VerifierIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? VerifierID {
            get { return this.VerifierIDField; }
            set { if (!object.Equals(this.VerifierIDField, value)) { this.VerifierIDField = value; this.RaisePropertyChanged("VerifierID"); } }
        }

        private System.DateTime? VerifyDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? VerifyDate {
            get { return this.VerifyDateField; }
            set { if (!object.Equals(this.VerifyDateField, value)) { this.VerifyDateField = value; this.RaisePropertyChanged("VerifyDate"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RequestCategory", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class RequestCategory : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// RequestCategory pairs a byte id with a count of requests. Both are value types and
        /// compare by value, so only a real change in either raises a notification.
        /// </summary>
        private byte RequestCategoryIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte RequestCategoryID {
            get { return this.RequestCategoryIDField; }
            set { if (!object.Equals(this.RequestCategoryIDField, value)) { this.RequestCategoryIDField = value; this.RaisePropertyChanged("RequestCategoryID"); } }
        }

        /// <summary>
        /// RequestCount defaults to 0. The class does not compute it; it holds whatever the message
        /// or a caller supplies.
        /// </summary>
        private int RequestCountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestCount {
            get { return this.RequestCountField; }
            set { if (!object.Equals(this.RequestCountField, value)) { this.RequestCountField = value; this.RaisePropertyChanged("RequestCount"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RequestData", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class RequestData : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// RequestData is a read-side row for one request. It repeats the ids, dates and flags of
        /// Request and adds display strings such as FullName, Office, RequesterFullName,
        /// VerifierFullName and RequestSubTypeText. CanRevoke is a plain bool that the class stores
        /// as given; no member here derives it from the others.
        /// </summary>
        private bool CanRevokeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CanRevoke {
            get { return this.CanRevokeField; }
            set { if (!object.Equals(this.CanRevokeField, value)) { this.CanRevokeField = value; this.RaisePropertyChanged("CanRevoke"); } }
        }

        private string CommentField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment {
            get { return this.CommentField; }
            set { if (!object.Equals(this.CommentField, value)) { this.CommentField = value; this.RaisePropertyChanged("Comment"); } }
        }

        /// <summary>
        /// As on Request, ConcurrencyData is compared by reference. Receiving a new array with the
        /// same bytes raises "ConcurrencyData" again.
        /// </summary>
        private byte[] ConcurrencyDataField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ConcurrencyData {
            get { return this.ConcurrencyDataField; }
            set { if (!object.Equals(this.ConcurrencyDataField, value)) { this.ConcurrencyDataField = value; this.RaisePropertyChanged("ConcurrencyData"); } }
        }

        private int? DurationField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? Duration {
            get { return this.DurationField; }
            set { if (!object.Equals(this.DurationField, value)) { this.DurationField = value; this.RaisePropertyChanged("Duration"); } }
        }

        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private string FullNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullName {
            get { return this.FullNameField; }
            set { if (!object.Equals(this.FullNameField, value)) { this.FullNameField = value; this.RaisePropertyChanged("FullName"); } }
        }

        /// <summary>
        /// HasAttachment is a bool held on its own. RequestData has no attachment bytes, and this
        /// flag is not derived from any member of the class.
        /// </summary>
        private bool HasAttachmentField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasAttachment {
            get { return this.HasAttachmentField; }
            set { if (!object.Equals(this.HasAttachmentField, value)) { this.HasAttachmentField = value; this.RaisePropertyChanged("HasAttachment"); } }
        }

        /// <summary>
        /// IsGroup here and IsGroup on Request are separate members of separate contracts. Reading
        /// one does not read the other.
        /// </summary>
        private bool IsGroupField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsGroup {
            get { return this.IsGroupField; }
            set { if (!object.Equals(this.IsGroupField, value)) { this.IsGroupField = value; this.RaisePropertyChanged("IsGroup"); } }
        }

        private byte? MonthField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? Month {
            get { return this.MonthField; }
            set { if (!object.Equals(this.MonthField, value)) { this.MonthField = value; this.RaisePropertyChanged("Month"); } }
        }

        private long? ObjectIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long? ObjectID {
            get { return this.ObjectIDField; }
            set { if (!object.Equals(this.ObjectIDField, value)) { this.ObjectIDField = value; this.RaisePropertyChanged("ObjectID"); } }
        }

        private string OfficeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Office {
            get { return this.OfficeField; }
            set { if (!object.Equals(this.OfficeField, value)) { this.OfficeField = value; this.RaisePropertyChanged("Office"); } }
        }

        /// <summary>
        /// PersonelCode is a string, so any text, including null or "", is stored exactly as
        /// assigned.
        /// </summary>
        private string PersonelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get { return this.PersonelCodeField; }
            set { if (!object.Equals(this.PersonelCodeField, value)) { this.PersonelCodeField = value; this.RaisePropertyChanged("PersonelCode"); } }
        }

        /// <summary>
        /// ReferDatas holds ReferData entries, each with a description, a date and a name. The
        /// collection is stored by reference, and until it is assigned it is null.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ReferData> ReferDatasField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<ReferData> ReferDatas {
            get { return this.ReferDatasField; }
            set { if (!object.Equals(this.ReferDatasField, value)) { this.ReferDatasField = value; this.RaisePropertyChanged("ReferDatas"); } }
        }

        /// <summary>
        /// RequestDate is non-nullable, so an instance that was never assigned one holds
        /// DateTime.MinValue.
        /// </summary>
        private System.DateTime RequestDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RequestDate {
            get { return this.RequestDateField; }
            set { if (!object.Equals(this.RequestDateField, value)) { this.RequestDateField = value; this.RaisePropertyChanged("RequestDate"); } }
        }

        private int RequestIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestID {
            get { return this.RequestIDField; }
            set { if (!object.Equals(this.RequestIDField, value)) { this.RequestIDField = value; this.RaisePropertyChanged("RequestID"); } }
        }

        /// <summary>
        /// RequestStatus is bool?, so it has three states: null, true and false. object.Equals
        /// tells all three apart, so a move from null to false raises "RequestStatus" even though
        /// false is the default for a plain bool.
        /// </summary>
        private bool? RequestStatusField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool? RequestStatus {
            get { return this.RequestStatusField; }
            set { if (!object.Equals(this.RequestStatusField, value)) { this.RequestStatusField = value; this.RaisePropertyChanged("RequestStatus"); } }
        }

        private int RequestSubTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestSubTypeID {
            get { return this.RequestSubTypeIDField; }
            set { if (!object.Equals(this.RequestSubTypeIDField, value)) { this.RequestSubTypeIDField = value; this.RaisePropertyChanged("RequestSubTypeID"); } }
        }

        private string RequestSubTypeTextField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RequestSubTypeText {
            get { return this.RequestSubTypeTextField; }
            set { if (!object.Equals(this.RequestSubTypeTextField, value)) { this.RequestSubTypeTextField = value; this.RaisePropertyChanged("RequestSubTypeText"); } }
        }

        /// <summary>
        /// Here RequestTargets is a collection of RequestTargetData. On Request the member of the
        /// same name holds RequestTarget. The element types are different classes, so a collection
        /// from one of these properties cannot be assigned to the other.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<RequestTargetData> RequestTargetsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<RequestTargetData> RequestTargets {
            get { return this.RequestTargetsField; }
            set { if (!object.Equals(this.RequestTargetsField, value)) { this.RequestTargetsField = value; this.RaisePropertyChanged("RequestTargets"); } }
        }

        /// <summary>
        /// RequestTypeID is a byte here, as on Request, and defaults to 0 on a new instance.
        /// </summary>
        private byte RequestTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte RequestTypeID {
            get { return this.RequestTypeIDField; }
            set { if (!object.Equals(this.RequestTypeIDField, value)) { this.RequestTypeIDField = value; this.RaisePropertyChanged("RequestTypeID"); } }
        }

        private string RequesterFullNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RequesterFullName {
            get { return this.RequesterFullNameField; }
            set { if (!object.Equals(this.RequesterFullNameField, value)) { this.RequesterFullNameField = value; this.RaisePropertyChanged("RequesterFullName"); } }
        }

        private System.DateTime? StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        /// <summary>
        /// TrafficDate and TrafficTypeID below are both nullable. Either can be null while
        /// TrafficShiftItems is filled, and the setters do not check that they agree.
        /// </summary>
        private System.DateTime? TrafficDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? TrafficDate {
            get { return this.TrafficDateField; }
            set { if (!object.Equals(this.TrafficDateField, value)) { this.TrafficDateField = value; this.RaisePropertyChanged("TrafficDate"); } }
        }

        /// <summary>
        /// TrafficShiftItem is declared under the Traffic contract namespace. The TrafficShiftItems
        /// element itself is written in the Request namespace of its parent. The members inside
        /// each item are written in the Traffic namespace, so one RequestData message mixes both
        /// namespaces.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TrafficShiftItem> TrafficShiftItemsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<TrafficShiftItem> TrafficShiftItems {
            get { return this.TrafficShiftItemsField; }
            set { if (!object.Equals(this.TrafficShiftItemsField, value)) { this.TrafficShiftItemsField = value; this.RaisePropertyChanged("TrafficShiftItems"); } }
        }

        /// <summary>
        /// TrafficTypeID is byte?, so it holds null or a value from 0 through 255.
        /// </summary>
        private byte? TrafficTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? TrafficTypeID {
            get { return this.TrafficTypeIDField; }
            set { if (!object.Equals(this.TrafficTypeIDField, value)) { this.TrafficTypeIDField = value; this.RaisePropertyChanged("TrafficTypeID"); } }
        }

        /// <summary>
        /// TransportService is a string stored as it is given. An equal string assigned again
        /// raises no notification.
        /// </summary>
        private string TransportServiceField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransportService {
            get { return this.TransportServiceField; }
            set { if (!object.Equals(this.TransportServiceField, value)) { this.TransportServiceField = value; this.RaisePropertyChanged("TransportService"); } }
        }

        /// <summary>
        /// VerifierFullName, like RequesterFullName, is only text. No id on RequestData links it to
        /// a user record.
        /// </summary>
        private string VerifierFullNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VerifierFullName {
            get { return this.VerifierFullNameField; }
            set { if (!object.Equals(this.VerifierFullNameField, value)) { this.VerifierFullNameField = value; this.RaisePropertyChanged("VerifierFullName"); } }
        }

        /// <summary>
        /// VerifyDate is nullable. DateTime comparison ignores Kind here too, so reassigning the
        /// same instant as UTC counts as no change.
        /// </summary>
        private System.DateTime? VerifyDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? VerifyDate {
            get { return this.VerifyDateField; }
            set { if (!object.Equals(this.VerifyDateField, value)) { this.VerifyDateField = value; this.RaisePropertyChanged("VerifyDate"); } }
        }

        /// <summary>
        /// VerifyDescription is a separate string from Comment. The two are stored and sent
        /// independently.
        /// </summary>
        private string VerifyDescriptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VerifyDescription {
            get { return this.VerifyDescriptionField; }
            set { if (!object.Equals(this.VerifyDescriptionField, value)) { this.VerifyDescriptionField = value; this.RaisePropertyChanged("VerifyDescription"); } }
        }

        /// <summary>
        /// WorkGroup is text here, while RequestTargetInfo carries a WorkGroupID number instead.
        /// </summary>
        private string WorkGroupField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkGroup {
            get { return this.WorkGroupField; }
            set { if (!object.Equals(this.WorkGroupField, value)) { this.WorkGroupField = value; this.RaisePropertyChanged("WorkGroup"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RequestDataInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class RequestDataInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// RequestDataInfo is a lighter row with ids, dates and name parts. FirstName, LastName and
        /// FullName are three independent strings. None is computed from the others, so a message
        /// can supply a FullName that does not match the two parts.
        /// </summary>
        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private string FirstNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get { return this.FirstNameField; }
            set { if (!object.Equals(this.FirstNameField, value)) { this.FirstNameField = value; this.RaisePropertyChanged("FirstName"); } }
        }

        private string FullNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullName {
            get { return this.FullNameField; }
            set { if (!object.Equals(this.FullNameField, value)) { this.FullNameField = value; this.RaisePropertyChanged("FullName"); } }
        }

        private string LastNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get { return this.LastNameField; }
            set { if (!object.Equals(this.LastNameField, value)) { this.LastNameField = value; this.RaisePropertyChanged("LastName"); } }
        }

        private string PersonelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get { return this.PersonelCodeField; }
            set { if (!object.Equals(this.PersonelCodeField, value)) { this.PersonelCodeField = value; this.RaisePropertyChanged("PersonelCode"); } }
        }

        /// <summary>
        /// RequestDate is non-nullable and defaults to DateTime.MinValue until set.
        /// </summary>
        private System.DateTime RequestDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RequestDate {
            get { return this.RequestDateField; }
            set { if (!object.Equals(this.RequestDateField, value)) { this.RequestDateField = value; this.RaisePropertyChanged("RequestDate"); } }
        }

        private int RequestIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestID {
            get { return this.RequestIDField; }
            set { if (!object.Equals(this.RequestIDField, value)) { this.RequestIDField = value; this.RaisePropertyChanged("RequestID"); } }
        }

        private int RequestSubTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestSubTypeID {
            get { return this.RequestSubTypeIDField; }
            set { if (!object.Equals(this.RequestSubTypeIDField, value)) { this.RequestSubTypeIDField = value; this.RaisePropertyChanged("RequestSubTypeID"); } }
        }

        /// <summary>
        /// RequestTypeID is a byte here as well. A new instance starts at 0.
        /// </summary>
        private byte RequestTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte RequestTypeID {
            get { return this.RequestTypeIDField; }
            set { if (!object.Equals(this.RequestTypeIDField, value)) { this.RequestTypeIDField = value; this.RaisePropertyChanged("RequestTypeID"); } }
        }

        private System.DateTime? StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RequestInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class RequestInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// RequestInfo is another list-row shape. Requester and TargetPersonel are strings, held
        /// alongside the numeric RequesterID. ConcurrencyData is compared by reference, as on the
        /// other contracts that carry it.
        /// </summary>
        private byte[] ConcurrencyDataField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ConcurrencyData {
            get { return this.ConcurrencyDataField; }
            set { if (!object.Equals(this.ConcurrencyDataField, value)) { this.ConcurrencyDataField = value; this.RaisePropertyChanged("ConcurrencyData"); } }
        }

        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        /// <summary>
        /// InCartable is declared as a string, not a bool. Any text, null or "" is stored as sent.
        /// </summary>
        private string InCartableField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InCartable {
            get { return this.InCartableField; }
            set { if (!object.Equals(this.InCartableField, value)) { this.InCartableField = value; this.RaisePropertyChanged("InCartable"); } }
        }

        /// <summary>
        /// IsGroup defaults to false and is unrelated to the member of the same name on other
        /// contracts.
        /// </summary>
        private bool IsGroupField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsGroup {
            get { return this.IsGroupField; }
            set { if (!object.Equals(this.IsGroupField, value)) { this.IsGroupField = value; this.RaisePropertyChanged("IsGroup"); } }
        }

        private System.DateTime RequestDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RequestDate {
            get { return this.RequestDateField; }
            set { if (!object.Equals(this.RequestDateField, value)) { this.RequestDateField = value; this.RaisePropertyChanged("RequestDate"); } }
        }

        private int RequestIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestID {
            get { return this.RequestIDField; }
            set { if (!object.Equals(this.RequestIDField, value)) { this.RequestIDField = value; this.RaisePropertyChanged("RequestID"); } }
        }

        private int RequestSubTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestSubTypeID {
            get { return this.RequestSubTypeIDField; }
            set { if (!object.Equals(this.RequestSubTypeIDField, value)) { this.RequestSubTypeIDField = value; this.RaisePropertyChanged("RequestSubTypeID"); } }
        }

        private byte RequestTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte RequestTypeID {
            get { return this.RequestTypeIDField; }
            set { if (!object.Equals(this.RequestTypeIDField, value)) { this.RequestTypeIDField = value; this.RaisePropertyChanged("RequestTypeID"); } }
        }

        private string RequesterField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Requester {
            get { return this.RequesterField; }
            set { if (!object.Equals(this.RequesterField, value)) { this.RequesterField = value; this.RaisePropertyChanged("Requester"); } }
        }

        /// <summary>
        /// RequesterID is non-nullable, so a message without it gives 0. Requester above is the
        /// separate string shown beside it.
        /// </summary>
        private int RequesterIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequesterID {
            get { return this.RequesterIDField; }
            set { if (!object.Equals(this.RequesterIDField, value)) { this.RequesterIDField = value; this.RaisePropertyChanged("RequesterID"); } }
        }

        private System.DateTime? StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        /// <summary>
        /// Status is bool? with three states. It plays a role of the same shape as RequestStatus on
        /// RequestData but has a different name, so no value passes between the two contracts on
        /// its own.
        /// </summary>
        private bool? StatusField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool? Status {
            get { return this.StatusField; }
            set { if (!object.Equals(this.StatusField, value)) { this.StatusField = value; this.RaisePropertyChanged("Status"); } }
        }

        /// <summary>
        /// TargetPersonel is a single string, not a collection. A Request sends its targets as
        /// lists instead.
        /// </summary>
        private string TargetPersonelField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TargetPersonel {
            get { return this.TargetPersonelField; }
            set { if (!object.Equals(this.TargetPersonelField, value)) { this.TargetPersonelField = value; this.RaisePropertyChanged("TargetPersonel"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RequestTargetInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class RequestTargetInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// RequestTargetInfo describes one target person. Selected, further down, is a data member,
        /// so a selection made on the client is serialized and sent back with the item. That
        /// differs from RequestData.Select, which never leaves the client.
        /// </summary>
        private string FirstNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get { return this.FirstNameField; }
            set { if (!object.Equals(this.FirstNameField, value)) { this.FirstNameField = value; this.RaisePropertyChanged("FirstName"); } }
        }

        /// <summary>
        /// IsFloated is a plain bool, false on a new instance, and is not derived from any other
        /// member.
        /// </summary>
        private bool IsFloatedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsFloated {
            get { return this.IsFloatedField; }
            set { if (!object.Equals(this.IsFloatedField, value)) { this.IsFloatedField = value; this.RaisePropertyChanged("IsFloated"); } }
        }

        private string LastNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get { return this.LastNameField; }
            set { if (!object.Equals(this.LastNameField, value)) { this.LastNameField = value; this.RaisePropertyChanged("LastName"); } }
        }

        /// <summary>
        /// OfficeID and WorkGroupID are ints here. RequestTargetData carries Office and WorkGroup
        /// as strings instead.
        /// </summary>
        private int OfficeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeID {
            get { return this.OfficeIDField; }
            set { if (!object.Equals(this.OfficeIDField, value)) { this.OfficeIDField = value; this.RaisePropertyChanged("OfficeID"); } }
        }

        private string PersonelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get { return this.PersonelCodeField; }
            set { if (!object.Equals(this.PersonelCodeField, value)) { this.PersonelCodeField = value; this.RaisePropertyChanged("PersonelCode"); } }
        }

        /// <summary>
        /// Selected is a bool compared by value. Each true/false toggle raises "Selected", and
        /// reassigning the current value raises nothing.
        /// </summary>
        private bool SelectedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Selected {
            get { return this.SelectedField; }
            set { if (!object.Equals(this.SelectedField, value)) { this.SelectedField = value; this.RaisePropertyChanged("Selected"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }

        private int WorkGroupIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WorkGroupID {
            get { return this.WorkGroupIDField; }
            set { if (!object.Equals(this.WorkGroupIDField, value)) { this.WorkGroupIDField = value; this.RaisePropertyChanged("WorkGroupID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RequestTrackingInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class RequestTrackingInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// RequestTrackingInfo holds a count, a user id, a position id and the name parts. Its
        /// FullName is added in the separate partial declaration further down. Count defaults to 0
        /// and is stored as received.
        /// </summary>
        private int CountField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Count {
            get { return this.CountField; }
            set { if (!object.Equals(this.CountField, value)) { this.CountField = value; this.RaisePropertyChanged("Count"); } }
        }

        private string FirstNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get { return this.FirstNameField; }
            set { if (!object.Equals(this.FirstNameField, value)) { this.FirstNameField = value; this.RaisePropertyChanged("FirstName"); } }
        }

        private string LastNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get { return this.LastNameField; }
            set { if (!object.Equals(this.LastNameField, value)) { this.LastNameField = value; this.RaisePropertyChanged("LastName"); } }
        }

        /// <summary>
        /// PositionID is a plain int, and 0 is its unset value.
        /// </summary>
        private int PositionIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PositionID {
            get { return this.PositionIDField; }
            set { if (!object.Equals(this.PositionIDField, value)) { this.PositionIDField = value; this.RaisePropertyChanged("PositionID"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RequestType", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class RequestType : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Most RequestType members are declared bool even where the name sounds like data:
        /// Description, FromDate, FromTime, ToDate, ToTime, MonthList, TrafficList, TrafficType and
        /// Value. Each can therefore only be true or false.
        /// </summary>
        private bool DescriptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Description {
            get { return this.DescriptionField; }
            set { if (!object.Equals(this.DescriptionField, value)) { this.DescriptionField = value; this.RaisePropertyChanged("Description"); } }
        }

        private bool EditableForTargetField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EditableForTarget {
            get { return this.EditableForTargetField; }
            set { if (!object.Equals(this.EditableForTargetField, value)) { this.EditableForTargetField = value; this.RaisePropertyChanged("EditableForTarget"); } }
        }

        private bool FromDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FromDate {
            get { return this.FromDateField; }
            set { if (!object.Equals(this.FromDateField, value)) { this.FromDateField = value; this.RaisePropertyChanged("FromDate"); } }
        }

        private bool FromTimeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FromTime {
            get { return this.FromTimeField; }
            set { if (!object.Equals(this.FromTimeField, value)) { this.FromTimeField = value; this.RaisePropertyChanged("FromTime"); } }
        }

        private bool IsGroupField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsGroup {
            get { return this.IsGroupField; }
            set { if (!object.Equals(this.IsGroupField, value)) { this.IsGroupField = value; this.RaisePropertyChanged("IsGroup"); } }
        }

        private bool MonthListField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MonthList {
            get { return this.MonthListField; }
            set { if (!object.Equals(this.MonthListField, value)) { this.MonthListField = value; this.RaisePropertyChanged("MonthList"); } }
        }

        /// <summary>
        /// ParentID is int?, and null is its empty state. Nothing in this class checks that
        /// ParentID matches an existing RequestTypeID or differs from this instance's own
        /// RequestTypeID.
        /// </summary>
        private int? ParentIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ParentID {
            get { return this.ParentIDField; }
            set { if (!object.Equals(this.ParentIDField, value)) { this.ParentIDField = value; this.RaisePropertyChanged("ParentID"); } }
        }

        /// <summary>
        /// RequestTypeID is an int here, while Request, RequestData, RequestDataInfo and
        /// RequestInfo hold it as a byte.
        /// </summary>
        private int RequestTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestTypeID {
            get { return this.RequestTypeIDField; }
            set { if (!object.Equals(this.RequestTypeIDField, value)) { this.RequestTypeIDField = value; this.RaisePropertyChanged("RequestTypeID"); } }
        }

        /// <summary>
        /// RequestTypeName is the one text member of RequestType. The class uses it for nothing
        /// else.
        /// </summary>
        private string RequestTypeNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RequestTypeName {
            get { return this.RequestTypeNameField; }
            set { if (!object.Equals(this.RequestTypeNameField, value)) { this.RequestTypeNameField = value; this.RaisePropertyChanged("RequestTypeName"); } }
        }

        private bool ToDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ToDate {
            get { return this.ToDateField; }
            set { if (!object.Equals(this.ToDateField, value)) { this.ToDateField = value; this.RaisePropertyChanged("ToDate"); } }
        }

        /// <summary>
        /// ToDateEnability and ToDate are separate bools set independently. Neither setter changes
        /// the other.
        /// </summary>
        private bool ToDateEnabilityField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ToDateEnability {
            get { return this.ToDateEnabilityField; }
            set { if (!object.Equals(this.ToDateEnabilityField, value)) { this.ToDateEnabilityField = value; this.RaisePropertyChanged("ToDateEnability"); } }
        }

        private bool ToTimeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ToTime {
            get { return this.ToTimeField; }
            set { if (!object.Equals(this.ToTimeField, value)) { this.ToTimeField = value; this.RaisePropertyChanged("ToTime"); } }
        }

        private bool TrafficListField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool TrafficList {
            get { return this.TrafficListField; }
            set { if (!object.Equals(this.TrafficListField, value)) { this.TrafficListField = value; this.RaisePropertyChanged("TrafficList"); } }
        }

        private bool TrafficTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool TrafficType {
            get { return this.TrafficTypeField; }
            set { if (!object.Equals(this.TrafficTypeField, value)) { this.TrafficTypeField = value; this.RaisePropertyChanged("TrafficType"); } }
        }

        private bool ValueField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Value {
            get { return this.ValueField; }
            set { if (!object.Equals(this.ValueField, value)) { this.ValueField = value; this.RaisePropertyChanged("Value"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="StatusInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class StatusInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// StatusInfo groups ids, a message, an optional ReferTo and a list of targets.
        /// ConcurrencyData is held by reference, like on the other contracts.
        /// </summary>
        private byte[] ConcurrencyDataField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ConcurrencyData {
            get { return this.ConcurrencyDataField; }
            set { if (!object.Equals(this.ConcurrencyDataField, value)) { this.ConcurrencyDataField = value; this.RaisePropertyChanged("ConcurrencyData"); } }
        }

        private string MessageField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get { return this.MessageField; }
            set { if (!object.Equals(this.MessageField, value)) { this.MessageField = value; this.RaisePropertyChanged("Message"); } }
        }

        /// <summary>
        /// ReferTo is int?, so null, not 0, is its empty state. Moving from null to 0 raises
        /// "ReferTo".
        /// </summary>
        private int? ReferToField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ReferTo {
            get { return this.ReferToField; }
            set { if (!object.Equals(this.ReferToField, value)) { this.ReferToField = value; this.RaisePropertyChanged("ReferTo"); } }
        }

        private int RequestIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestID {
            get { return this.RequestIDField; }
            set { if (!object.Equals(this.RequestIDField, value)) { this.RequestIDField = value; this.RaisePropertyChanged("RequestID"); } }
        }

        private int RequestSubTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestSubTypeID {
            get { return this.RequestSubTypeIDField; }
            set { if (!object.Equals(this.RequestSubTypeIDField, value)) { this.RequestSubTypeIDField = value; this.RaisePropertyChanged("RequestSubTypeID"); } }
        }

        /// <summary>
        /// RequestTypeID is an int here. Copying it into a Request, where it is a byte, needs a
        /// narrowing cast.
        /// </summary>
        private int RequestTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestTypeID {
            get { return this.RequestTypeIDField; }
            set { if (!object.Equals(this.RequestTypeIDField, value)) { this.RequestTypeIDField = value; this.RaisePropertyChanged("RequestTypeID"); } }
        }

        /// <summary>
        /// Targets uses the same RequestTarget type as Request.RequestTargets. Only the reference
        /// is stored, so if one collection instance were assigned to both, an item added through
        /// one would show up in the other.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<RequestTarget> TargetsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<RequestTarget> Targets {
            get { return this.TargetsField; }
            set { if (!object.Equals(this.TargetsField, value)) { this.TargetsField = value; this.RaisePropertyChanged("Targets"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="Traffic", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class Traffic : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// Traffic is declared in the Request namespace even though TrafficInfo, TrafficShiftItem
        /// and TrafficWorkItem use the Traffic namespace. Date is non-nullable and defaults to
        /// DateTime.MinValue.
        /// </summary>
        private System.DateTime DateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Date {
            get { return this.DateField; }
            set { if (!object.Equals(this.DateField, value)) { this.DateField = value; this.RaisePropertyChanged("Date"); } }
        }

        /// <summary>
        /// TrafficID is a non-nullable long, so 0 is its unset value.
        /// </summary>
        private long TrafficIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TrafficID {
            get { return this.TrafficIDField; }
            set { if (!object.Equals(this.TrafficIDField, value)) { this.TrafficIDField = value; this.RaisePropertyChanged("TrafficID"); } }
        }

        private byte TrafficTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte TrafficTypeID {
            get { return this.TrafficTypeIDField; }
            set { if (!object.Equals(this.TrafficTypeIDField, value)) { this.TrafficTypeIDField = value; this.RaisePropertyChanged("TrafficTypeID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TrafficInfo", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public partial class TrafficInfo : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// TrafficInfo is declared under the Traffic contract namespace. If that Namespace string
        /// changed, the serializer would no longer match the elements the server sends. EndDate and
        /// EndTypeID are nullable, while StartDate and StartTypeID are not, so only the end pair
        /// can be absent.
        /// </summary>
        private System.DateTime? EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private byte? EndTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte? EndTypeID {
            get { return this.EndTypeIDField; }
            set { if (!object.Equals(this.EndTypeIDField, value)) { this.EndTypeIDField = value; this.RaisePropertyChanged("EndTypeID"); } }
        }

        /// <summary>
        /// IsValidTraffic is stored as received. The class does not compute it from the dates or
        /// type ids.
        /// </summary>
        private bool IsValidTrafficField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsValidTraffic {
            get { return this.IsValidTrafficField; }
            set { if (!object.Equals(this.IsValidTrafficField, value)) { this.IsValidTrafficField = value; this.RaisePropertyChanged("IsValidTraffic"); } }
        }

        /// <summary>
        /// StartDate is non-nullable. An instance not filled from a message holds
        /// DateTime.MinValue.
        /// </summary>
        private System.DateTime StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        private byte StartTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte StartTypeID {
            get { return this.StartTypeIDField; }
            set { if (!object.Equals(this.StartTypeIDField, value)) { this.StartTypeIDField = value; this.RaisePropertyChanged("StartTypeID"); } }
        }

        private byte TrafficTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte TrafficTypeID {
            get { return this.TrafficTypeIDField; }
            set { if (!object.Equals(this.TrafficTypeIDField, value)) { this.TrafficTypeIDField = value; this.RaisePropertyChanged("TrafficTypeID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="InOutUser", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class InOutUser : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// InOutUser is the item type of InOutControl.InOutUsers. Its StartDate and EndDate are
        /// non-nullable, unlike on Request, so each defaults to DateTime.MinValue when not sent.
        /// </summary>
        private System.DateTime EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private string FirstNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get { return this.FirstNameField; }
            set { if (!object.Equals(this.FirstNameField, value)) { this.FirstNameField = value; this.RaisePropertyChanged("FirstName"); } }
        }

        /// <summary>
        /// Image is a byte array compared by reference. Assigning a new array with the same content
        /// raises "Image", and the stored array is the caller's own instance.
        /// </summary>
        private byte[] ImageField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Image {
            get { return this.ImageField; }
            set { if (!object.Equals(this.ImageField, value)) { this.ImageField = value; this.RaisePropertyChanged("Image"); } }
        }

        private string LastNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get { return this.LastNameField; }
            set { if (!object.Equals(this.LastNameField, value)) { this.LastNameField = value; this.RaisePropertyChanged("LastName"); } }
        }

        /// <summary>
        /// OfficeID is an int id, and 0 is its unset value.
        /// </summary>
        private int OfficeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OfficeID {
            get { return this.OfficeIDField; }
            set { if (!object.Equals(this.OfficeIDField, value)) { this.OfficeIDField = value; this.RaisePropertyChanged("OfficeID"); } }
        }

        /// <summary>
        /// RequestSubTypeID is an int, matching the type used on the request contracts.
        /// </summary>
        private int RequestSubTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestSubTypeID {
            get { return this.RequestSubTypeIDField; }
            set { if (!object.Equals(this.RequestSubTypeIDField, value)) { this.RequestSubTypeIDField = value; this.RaisePropertyChanged("RequestSubTypeID"); } }
        }

        private System.DateTime StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RequestTarget", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class RequestTarget : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// RequestTarget is the smallest contract: a selection flag and a user id. Both compare by
        /// value, so toggling Selected from true to false raises "Selected".
        /// </summary>
        private bool SelectedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Selected {
            get { return this.SelectedField; }
            set { if (!object.Equals(this.SelectedField, value)) { this.SelectedField = value; this.RaisePropertyChanged("Selected"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="RequestTargetData", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class RequestTargetData : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// RequestTargetData is the display-side form of a target. It holds a name, an office, a
        /// work group, a code and an image as well as the id and selection flag.
        /// </summary>
        private string FullNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullName {
            get { return this.FullNameField; }
            set { if (!object.Equals(this.FullNameField, value)) { this.FullNameField = value; this.RaisePropertyChanged("FullName"); } }
        }

        /// <summary>
        /// Image is compared by reference, so writing an equal but separate array raises "Image".
        /// </summary>
        private byte[] ImageField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Image {
            get { return this.ImageField; }
            set { if (!object.Equals(this.ImageField, value)) { this.ImageField = value; this.RaisePropertyChanged("Image"); } }
        }

        private string OfficeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Office {
            get { return this.OfficeField; }
            set { if (!object.Equals(this.OfficeField, value)) { this.OfficeField = value; this.RaisePropertyChanged("Office"); } }
        }

        private string PersonelCodeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PersonelCode {
            get { return this.PersonelCodeField; }
            set { if (!object.Equals(this.PersonelCodeField, value)) { this.PersonelCodeField = value; this.RaisePropertyChanged("PersonelCode"); } }
        }

        /// <summary>
        /// Selected is a data member here too, so it is serialized with the item.
        /// </summary>
        private bool SelectedField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Selected {
            get { return this.SelectedField; }
            set { if (!object.Equals(this.SelectedField, value)) { this.SelectedField = value; this.RaisePropertyChanged("Selected"); } }
        }

        private int UserIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get { return this.UserIDField; }
            set { if (!object.Equals(this.UserIDField, value)) { this.UserIDField = value; this.RaisePropertyChanged("UserID"); } }
        }

        private string WorkGroupField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WorkGroup {
            get { return this.WorkGroupField; }
            set { if (!object.Equals(this.WorkGroupField, value)) { this.WorkGroupField = value; this.RaisePropertyChanged("WorkGroup"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ReferData", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Request")]
    public partial class ReferData : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// ReferData is a single entry in RequestData.ReferDatas. It holds a description, a date
        /// and a name, with no ids.
        /// </summary>
        private string DescriptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get { return this.DescriptionField; }
            set { if (!object.Equals(this.DescriptionField, value)) { this.DescriptionField = value; this.RaisePropertyChanged("Description"); } }
        }

        /// <summary>
        /// ReferDate is non-nullable and is DateTime.MinValue if the message omits it.
        /// </summary>
        private System.DateTime ReferDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ReferDate {
            get { return this.ReferDateField; }
            set { if (!object.Equals(this.ReferDateField, value)) { this.ReferDateField = value; this.RaisePropertyChanged("ReferDate"); } }
        }

        private string RefereeNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RefereeName {
            get { return this.RefereeNameField; }
            set { if (!object.Equals(this.RefereeNameField, value)) { this.RefereeNameField = value; this.RaisePropertyChanged("RefereeName"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TrafficShiftItem", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public partial class TrafficShiftItem : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// TrafficShiftItem describes one span. It has start and end dates, an optional
        /// IsTemporary, and two nested collections, Traffics and WorkItems. All of them belong to
        /// the Traffic namespace.
        /// </summary>
        private System.DateTime EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        /// <summary>
        /// IsTemporary is bool? with three states. A move from null to false raises "IsTemporary".
        /// </summary>
        private bool? IsTemporaryField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool? IsTemporary {
            get { return this.IsTemporaryField; }
            set { if (!object.Equals(this.IsTemporaryField, value)) { this.IsTemporaryField = value; this.RaisePropertyChanged("IsTemporary"); } }
        }

        private int ShiftItemIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ShiftItemID {
            get { return this.ShiftItemIDField; }
            set { if (!object.Equals(this.ShiftItemIDField, value)) { this.ShiftItemIDField = value; this.RaisePropertyChanged("ShiftItemID"); } }
        }

        private System.DateTime StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        /// <summary>
        /// Traffics holds TrafficInfo items by reference. Changes made inside the collection are
        /// reported only through its CollectionChanged event.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TrafficInfo> TrafficsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<TrafficInfo> Traffics {
            get { return this.TrafficsField; }
            set { if (!object.Equals(this.TrafficsField, value)) { this.TrafficsField = value; this.RaisePropertyChanged("Traffics"); } }
        }

        /// <summary>
        /// WorkItems is a separate collection of TrafficWorkItem. Nothing here keeps it in step
        /// with Traffics.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TrafficWorkItem> WorkItemsField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<TrafficWorkItem> WorkItems {
            get { return this.WorkItemsField; }
            set { if (!object.Equals(this.WorkItemsField, value)) { this.WorkItemsField = value; this.RaisePropertyChanged("WorkItems"); } }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="TrafficWorkItem", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Traffic")]
    public partial class TrafficWorkItem : Solmevel.Silverlight.CommonBase {

        /// <summary>
        /// TrafficWorkItem is one work span, with an ItemID and a byte WorkTypeID. Its StartDate
        /// and EndDate are non-nullable.
        /// </summary>
        private System.DateTime EndDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate {
            get { return this.EndDateField; }
            set { if (!object.Equals(this.EndDateField, value)) { this.EndDateField = value; this.RaisePropertyChanged("EndDate"); } }
        }

        private int ItemIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ItemID {
            get { return this.ItemIDField; }
            set { if (!object.Equals(this.ItemIDField, value)) { this.ItemIDField = value; this.RaisePropertyChanged("ItemID"); } }
        }

        private System.DateTime StartDateField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get { return this.StartDateField; }
            set { if (!object.Equals(this.StartDateField, value)) { this.StartDateField = value; this.RaisePropertyChanged("StartDate"); } }
        }

        /// <summary>
        /// WorkTypeID is a byte, so it holds 0 through 255 with no check in the setter.
        /// </summary>
        private byte WorkTypeIDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte WorkTypeID {
            get { return this.WorkTypeIDField; }
            set { if (!object.Equals(this.WorkTypeIDField, value)) { this.WorkTypeIDField = value; this.RaisePropertyChanged("WorkTypeID"); } }
        }
    }

    public partial class RequestTrackingInfo {

        /// <summary>
        /// FullName is computed on every read by joining FirstName, one space and LastName.
        /// Concatenation treats null as empty: "A" and "B" give "A B", "A" with a null LastName
        /// gives "A ", and two nulls give " ", never null. The property has no setter, no
        /// DataMemberAttribute and no change notification of its own. The type is a data contract,
        /// so the serializer skips FullName.
        /// </summary>
        public string FullName { get { return FirstName + " " + LastName; } }
    }

    // Select is the list's tick box, not part of the contract.
    public partial class RequestData {

        /// <summary>
        /// SelectField backs a property with no DataMemberAttribute. RequestData is a data
        /// contract, so the serializer ignores Select in both directions. A RequestData freshly
        /// filled from a message therefore holds false here.
        /// </summary>
        private bool SelectField;

        /// <summary>
        /// Select notifies through the same RaisePropertyChanged call as the contract members. A
        /// binding on it updates the same way, even though the value never leaves the client.
        /// </summary>
        public bool Select {
            get { return this.SelectField; }
            set { if (!object.Equals(this.SelectField, value)) { this.SelectField = value; this.RaisePropertyChanged("Select"); } }
        }
    }
}
