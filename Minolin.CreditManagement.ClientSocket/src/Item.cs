using System;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// سیستم خرید
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(Group))]
    public class Item : Solmevel.DataEntity
    {
        /// <summary>
        /// کلید خرید
        /// </summary>
        [DataMember]
        public int ID
        {
            // Every property reads and writes through the DataEntity value store, keyed by nameof.
            // Renaming a property therefore changes both its store key and its DataMember wire
            // name, so both sides of the contract must be renamed together. The contract namespace
            // must also match on both sides.
            get { return this.GetValue<int>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }
        /// <summary>
        /// نام سیستم
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return this.GetValue<string>(nameof(Name)); }
            set { this.SetValue(nameof(Name), value); }
        }
        /// <summary>
        /// شماره قرائت گر
        /// </summary>
        [DataMember]
        public int ReaderID
        {
            get { return this.GetValue<int>(nameof(ReaderID)); }
            set { this.SetValue(nameof(ReaderID), value); }
        }
        /// <summary>
        /// شماره رله
        /// </summary>
        [DataMember]
        public byte? RelayIndex
        {
            // A byte, so any value is in 0 to 255. It is nullable, so null stays distinct from
            // relay 0.
            get { return this.GetValue<byte?>(nameof(RelayIndex)); }
            set { this.SetValue(nameof(RelayIndex), value); }
        }
        /// <summary>
        /// مبلغ استفاده از سیستم
        /// </summary>
        [DataMember]
        public long Amount
        {
            // Amount is a required long. MinimumCredit is nullable, so an unset minimum is kept
            // apart from a minimum of zero.
            get { return this.GetValue<long>(nameof(Amount)); }
            set { this.SetValue(nameof(Amount), value); }
        }        
        /// <summary>
        /// حداقل اعتبار برای استفاده
        /// </summary>
        [DataMember]
        public long? MinimumCredit
        {
            get { return this.GetValue<long?>(nameof(MinimumCredit)); }
            set { this.SetValue(nameof(MinimumCredit), value); }
        }
        /// <summary>
        /// زمان دوره استفاده
        /// </summary>
        [DataMember]
        public TimeSpan? Duration
        {
            // Duration and StartDelay are nullable TimeSpans, carried by the data contract
            // serializer as xs:duration values.
            get { return this.GetValue<TimeSpan?>(nameof(Duration)); }
            set { this.SetValue(nameof(Duration), value); }
        }
        /// <summary>
        /// کلید پرینتر سیستم
        /// </summary>
        [DataMember]
        public int? PrinterID
        {
            get { return this.GetValue<int?>(nameof(PrinterID)); }
            set { this.SetValue(nameof(PrinterID), value); }
        }
        /// <summary>
        /// نام پرینتر سیستم
        /// </summary>
        [DataMember]
        public string PrinterName
        {
            get { return this.GetValue<string>(nameof(PrinterName)); }
            set { this.SetValue(nameof(PrinterName), value); }
        }
        /// <summary>
        /// نام قرائت گر سیستم
        /// </summary>
        [DataMember]
        public string ReaderName
        {
            get { return this.GetValue<string>(nameof(ReaderName)); }
            set { this.SetValue(nameof(ReaderName), value); }
        }
        /// <summary>
        /// نام رله سیستم
        /// </summary>
        [DataMember]
        public string RelayName
        {
            get { return this.GetValue<string>(nameof(RelayName)); }
            set { this.SetValue(nameof(RelayName), value); }
        }
        /// <summary>
        /// کلید گروه
        /// </summary>
        [DataMember]
        public Group Group
        {
            // This embeds the whole Group, including its Settings, in every Item rather than only
            // a group key. Large lists of items repeat the same group data.
            get { return this.GetValue<Group>(nameof(Group)); }
            set { this.SetValue(nameof(Group), value); }
        }
        /// <summary>
        /// کلید رله
        /// </summary>
        [DataMember]
        public int? RelayID
        {
            get { return this.GetValue<int?>(nameof(RelayID)); }
            set { this.SetValue(nameof(RelayID), value); }
        }
        /// <summary>
        /// کد خروجی صفحه کلید
        /// </summary>
        [DataMember]
        public int ReaderOutputCode
        {
            get { return this.GetValue<int>(nameof(ReaderOutputCode)); }
            set { this.SetValue(nameof(ReaderOutputCode), value); }
        }
        /// <summary>
        /// نام روش تایید هویت
        /// </summary>
        [DataMember]
        public string AuthenticationTypeName
        {
            get { return this.GetValue<string>(nameof(AuthenticationTypeName)); }
            set { this.SetValue(nameof(AuthenticationTypeName), value); }
        }
        /// <summary>
        /// وضعیت فعال / غیر فعال بودن سیستم
        /// </summary>
        [DataMember]
        public bool Status
        {
            get { return this.GetValue<bool>(nameof(Status)); }
            set { this.SetValue(nameof(Status), value); }
        }
        /// <summary>
        /// مدت زمان تاخیر در شروع به کار
        /// </summary>
        [DataMember]
        public TimeSpan? StartDelay
        {
            get { return this.GetValue<TimeSpan?>(nameof(StartDelay)); }
            set { this.SetValue(nameof(StartDelay), value); }
        }
        /// <summary>
        /// نوع سیستم
        /// <para> false : زمانی ، کارت محور </para>
        /// <para> true : خدماات ، تحویل محور </para>
        /// </summary>
        [DataMember]
        public bool ItemType
        {
            // A bool can hold only the two modes listed above. Adding a third mode means changing
            // the type, and that changes the wire contract.
            get { return this.GetValue<bool>(nameof(ItemType)); }
            set { this.SetValue(nameof(ItemType), value); }
        }
        /// <summary>
        /// کلید قرائت گر خروجی
        /// </summary>
        [DataMember]
        public int? ExitReaderID
        {
            get { return this.GetValue<int?>(nameof(ExitReaderID)); }
            set { this.SetValue(nameof(ExitReaderID), value); }
        }
        /// <summary>
        /// وضعیت داشتن جالباسی برای سیستم
        /// </summary>
        [DataMember]
        public bool? ItemHasWardrobe
        {
            // Nullable, so there are three states: null, false and true. Code that reads it must
            // handle null separately from false.
            get { return this.GetValue<bool?>(nameof(ItemHasWardrobe)); }
            set { this.SetValue(nameof(ItemHasWardrobe), value); }
        }
    }
}
