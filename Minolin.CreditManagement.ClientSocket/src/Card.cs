using System;
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// کارت
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/creditmanagement/clientsocket/entities")]
    [KnownType(typeof(CardCreditData))]
    [KnownType(typeof(Group))]
    public class Card : Solmevel.DataEntity
    {
        /// <summary>
        /// کلید کارت
        /// </summary>
        [DataMember]
        public int ID
        {
            // Embeds the full Group and CreditData objects. KnownType entries for both let the
            // serializer accept them.
            get { return GetValue<int>(nameof(ID)); }
            set { SetValue(nameof(ID), value); }
        }
        /// <summary>
        /// شماره سریال کارت
        /// </summary>
        [DataMember]
        public string SerialNumber
        {
            get { return GetValue<string>(nameof(SerialNumber)); }
            set { SetValue(nameof(SerialNumber), value); }
        }
        /// <summary>
        /// وضعیت کارت
        /// <para> در صورت دارا بودن یک تراکنش تخریب کارت ) نقدی ، هدیه ای ، انتقالی به ازای همان مبالغ اول و ) ÷ در غیر این صورت فعال است. ٪ true </para>
        /// </summary>
        [DataMember]
        public bool Status
        {
            get { return GetValue<bool>(nameof(Status)); }
            set { SetValue(nameof(Status), value); }
        }
        /// <summary>
        /// گروه کارت
        /// </summary>
        [DataMember]
        public Group Group
        {
            get { return GetValue<Group>(nameof(Group)); }
            set { SetValue(nameof(Group), value); }
        }
        /// <summary>
        /// نام و نام خانوادگی مالک کارت
        /// </summary>
        [DataMember]
        public string CustomerFullName
        {
            get { return GetValue<string>(nameof(CustomerFullName)); }
            set { SetValue(nameof(CustomerFullName), value); }
        }
        /// <summary>
        /// اطلاعات شارژ و انقضا
        /// </summary>
        [DataMember]
        public CardCreditData CreditData
        {
            // To change balances without altering the instance held by this card, work on
            // CreditData.Clone().
            get { return GetValue<CardCreditData>(nameof(CreditData)); }
            set { SetValue(nameof(CreditData), value); }
        }
        /// <summary>
        /// زمان ایجاد تغکیک خدمات
        /// </summary>
        [DataMember]
        public DateTime? EntryDatetime
        {
            // EntryDatetime and ItemID are both nullable and are set independently. Nothing here
            // keeps them paired.
            get { return GetValue<DateTime?>(nameof(EntryDatetime)); }
            set { SetValue(nameof(EntryDatetime), value); }
        }
        /// <summary>
        /// کلید تفکیک خدمات
        /// </summary>
        [DataMember]
        public int? ItemID
        {
            get { return GetValue<int?>(nameof(ItemID)); }
            set { SetValue(nameof(ItemID), value); }
        }
    }
}
