/*
 * Backs a group editing window that holds the group name and type, plus settings for gift credit,
 * gift card expiration and original credit expiration. Each of these settings is chosen through
 * one enum property and a set of boolean flags derived from it. The class attributes pair each
 * derived flag with the property its getter reads. Two collections of CreditViewModel rows,
 * CreditOriginals and CreditGifts, are watched once a change notification for them reaches
 * OnPropertyChanged, and their rows are renumbered from 1 on each add or remove. Setting
 * OriginalGroup turns IsTypeGroupEnable off.
 */
using Solmevel;
using Solmevel.Presentation;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Minolin.CreditManagement.UI
{
    [Dependency(nameof(IsFallowMainSettingsGift), new string[] { nameof(GiftCreditSpecificationType) })]
    [Dependency(nameof(IsGiftCreditTable), new string[] { nameof(GiftCreditSpecificationType) })]
    [Dependency(nameof(IsTimeInterval), new string[] { nameof(GiftCreditSpecificationType) })]
    [Dependency(nameof(IsWithoutGiftCredit), new string[] { nameof(GiftCreditSpecificationType) })]
    [Dependency(nameof(IsCreditExpiration), new string[] { nameof(GiftCardExpirationSpecificationType) })]
    [Dependency(nameof(IsFallowMainSettingsCard), new string[] { nameof(GiftCardExpirationSpecificationType) })]
    [Dependency(nameof(IsSpecificDays), new string[] { nameof(GiftCardExpirationSpecificationType) })]
    [Dependency(nameof(IswithoutTimeLimit), new string[] { nameof(GiftCardExpirationSpecificationType) })]
    [Dependency(nameof(IsFallowMainSettingsExpiration), new string[] { nameof(CreditExpirationSpecificationType) })]
    [Dependency(nameof(IsCreditAmountTable), new string[] { nameof(CreditExpirationSpecificationType) })]
    [Dependency(nameof(IsSpecificDaysExpiration), new string[] { nameof(CreditExpirationSpecificationType) })]
    [Dependency(nameof(IsWithoutTimeLimitExpiration), new string[] { nameof(CreditExpirationSpecificationType) })]
    [Dependency("IsFallowMainSettingsTransfer", new string[] { "TransferCreditExpirationSpecificationType" })]
    [Dependency("IsOriginExpiration", new string[] { "TransferCreditExpirationSpecificationType" })]
    [Dependency("IsSpecificDaysTransfer", new string[] { "TransferCreditExpirationSpecificationType" })]
    [Dependency("IswithoutTimeLimitTransfer", new string[] { "TransferCreditExpirationSpecificationType" })]
    [Dependency(nameof(IsTypeGroupEnable), new string[] { nameof(OriginalGroup) })]
    public class GroupWindowViewModel : PresentationEntity
    {

        // OriginalGroup and NewGroup are plain auto-properties kept outside the GetValue/SetValue
        // store; IsTypeGroupEnable reads OriginalGroup.
        public Group OriginalGroup { get; set; }
        public Group NewGroup { get; set; }
        public GroupWindowViewModel()

        {

            
            // Both row collections start empty and each specification enum starts at
            // FallowMainSettings, so IsFallowMainSettingsGift, IsFallowMainSettingsCard and
            // IsFallowMainSettingsExpiration read true on a new instance.
            CreditOriginals = new ObservableCollection<CreditViewModel>();
            CreditGifts = new Solmevel.Presentation.ObservableCollection<CreditViewModel>();

            GiftCreditSpecificationType = GiftCreditSpecificationType.FallowMainSettings;
            GiftCardExpirationSpecificationType = GiftCardExpirationSpecificationType.FallowMainSettings;
            CreditExpirationSpecificationType = CreditExpirationSpecificationType.FallowMainSettings;


        }
        // Hooks the renumbering handlers when a change for CreditGifts or CreditOriginals passes
        // through here. A null collection is skipped, and every other property name only reaches
        // the base call, which runs after the hooking.
        protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == nameof(CreditGifts))
            {
                if (CreditGifts != null)
                {
                    CreditGifts.CollectionChanged += CreditGifts_CollectionChanged;
                }
            }


            if (arg.PropertyName == nameof(CreditOriginals))
            {
               if (CreditOriginals != null) { CreditOriginals.CollectionChanged += CreditOriginal_CollectionChanged; }

            }


            base.OnPropertyChanged(arg);
        }


      
        // Renumbers CreditOriginals after an Add or Remove, giving the rows NumberRow 1, 2, 3 and
        // so on in the order ForEach visits them. For example, with rows 1, 2, 3, removing row 2
        // leaves the remaining two numbered 1 and 2. Move, Replace and Reset leave the numbers as
        // they were.
        void CreditOriginal_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A fresh counter is made for each event and post-incremented inside the lambda, so
            // numbering restarts at 1 on every call.
            int intRow = 1;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // The whole collection is renumbered, not only the rows from the inserted
                    // index on. Inserting at index 1 into rows 1 and 2 therefore gives 1, 2, 3,
                    // and the row that was 2 becomes 3.
                    CreditOriginals.ForEach(n => n.NumberRow = intRow++);
                    break;
                // Move leaves NumberRow unchanged, so after a move the numbers follow the rows
                // rather than their new positions.
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Remove:

                    CreditOriginals.ForEach(n => n.NumberRow = intRow++);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    break;
            }


        }

        // Applies the same renumbering as CreditOriginal_CollectionChanged to CreditGifts: Add and
        // Remove restart NumberRow at 1 over the whole collection, and the other actions change
        // nothing.
        void CreditGifts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int intRow = 1;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    CreditGifts.ForEach(n => n.NumberRow = intRow++);
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Remove:

                    CreditGifts.ForEach(n => n.NumberRow = intRow++);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    break;
            }


        }
        public string GroupName
        {
            get
            {
                return GetValue<String>();
            }
            set
            {
                SetValue(value);
            }
        }
        // The setter stores the value first and then announces IsEnableOption, which has no stored
        // value of its own and must be read again after the type changes.
        public int SelectedTypeGroup
        {
            get
            {
                return GetValue<Int32>();
            }
            set
            {
                SetValue(value);
                OnNotifyPropertyChanged(nameof(IsEnableOption));
            }
        }

        // True only when SelectedTypeGroup is 1; every other value, including 0, gives false.
        public bool IsEnableOption
        {
            get
            {
                return SelectedTypeGroup == 1 ? true : false;
            }
        }
        #region CreditGift


        // The four gift flags act as a radio group over GiftCreditSpecificationType. Each getter
        // compares the enum with one member, and each setter acts only on true, so setting a flag
        // to false changes nothing. For example, IsTimeInterval = true stores TimeInterval, after
        // which IsFallowMainSettingsGift reads false.
        public bool IsFallowMainSettingsGift
        {
            get
            {
                return GiftCreditSpecificationType == GiftCreditSpecificationType.FallowMainSettings;
            }
            set
            {
                if (value == true)
                {
                    GiftCreditSpecificationType = GiftCreditSpecificationType.FallowMainSettings;
                }
            }
        }


        public bool IsGiftCreditTable
        {
            get
            {
                return GiftCreditSpecificationType == GiftCreditSpecificationType.GiftCreditTable;
            }
            set
            {
                if (value == true)
                {
                    GiftCreditSpecificationType = GiftCreditSpecificationType.GiftCreditTable;
                }
            }
        }

        public bool IsTimeInterval
        {
            get
            {
                return GiftCreditSpecificationType == GiftCreditSpecificationType.TimeInterval;
            }
            set
            {
                if (value == true)
                {
                    GiftCreditSpecificationType = GiftCreditSpecificationType.TimeInterval;
                }
            }
        }

        public bool IsWithoutGiftCredit
        {
            get
            {
                return GiftCreditSpecificationType == GiftCreditSpecificationType.WithoutGiftCredit;
            }
            set
            {
                if (value == true)
                {
                    GiftCreditSpecificationType = GiftCreditSpecificationType.WithoutGiftCredit;
                }
            }
        }

        // The start and end dates are nullable and stored independently, with no ordering check
        // between them here.
        public DateTime? GiftCreditStartDate
        {
            get
            {
                return GetValue<DateTime?>();
            }
            set
            {
                SetValue(value);
            }
        }

        public DateTime? GiftCreditEndDate
        {
            get
            {
                return GetValue<DateTime?>();
            }
            set
            {
                SetValue(value);
            }
        }
       


 
        public long GiftCreditAmount
        {
            get
            {
                return GetValue<long>();
            }
            set
            {
                SetValue(value);
            }
        }

        // A new collection gets the renumbering handler only if its change notification reaches
        // OnPropertyChanged under the name CreditGifts.
        public ObservableCollection<CreditViewModel> CreditGifts
        {
            get
            {
                return GetValue<ObservableCollection<CreditViewModel>>();
            }
            set
            {
                SetValue(value);
            }


        }

        // Single source for the gift credit choice; the four gift flags above are derived from it
        // and never stored.
        public GiftCreditSpecificationType GiftCreditSpecificationType
        {
            get
            {
                return GetValue<GiftCreditSpecificationType>();
            }
            set
            {
                SetValue(value);
            }
        }
        #endregion
        #region CreditGiftCard

        // Follows the same radio-group pattern over GiftCardExpirationSpecificationType: a true
        // assignment stores the matching member, and false is ignored.
        public bool IsFallowMainSettingsCard
        {
            get
            {
                return GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.FallowMainSettings;
            }
            set
            {
                if (value == true)
                {
                    GiftCardExpirationSpecificationType = GiftCardExpirationSpecificationType.FallowMainSettings;
                }
            }
        }


        public bool IsCreditExpiration
        {
            get
            {
                return GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.CreditExpiration;
            }
            set
            {
                if (value == true)
                {
                    GiftCardExpirationSpecificationType = GiftCardExpirationSpecificationType.CreditExpiration;
                }
            }
        }


        public bool IsSpecificDays
        {
            get
            {
                return GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.SpecificDays;
            }
            set
            {
                if (value == true)
                {
                    GiftCardExpirationSpecificationType = GiftCardExpirationSpecificationType.SpecificDays;
                }
            }
        }


        public bool IswithoutTimeLimit
        {
            get
            {
                return GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.withoutTimeLimit;
            }
            set
            {
                if (value == true)
                {
                    GiftCardExpirationSpecificationType = GiftCardExpirationSpecificationType.withoutTimeLimit;
                }
            }
        }

        // Nullable, so an empty day count stays distinct from 0.
        public int? CountDayChargeGift
        {
            get
            {
                return GetValue<int?>();
            }
            set
            {
                SetValue(value);
            }
        }
        // Backing choice for the four gift card flags. Its SpecificDays and withoutTimeLimit
        // members share names with members of CreditExpirationSpecificationType but belong to a
        // separate enum.
        public GiftCardExpirationSpecificationType GiftCardExpirationSpecificationType
        {
            get
            {
                return GetValue<GiftCardExpirationSpecificationType>();
            }
            set
            {
                SetValue(value);
            }
        }
        #endregion
        #region CreditOriginal
        // Follows the same radio-group pattern over CreditExpirationSpecificationType for original
        // credit: setting a flag true stores its member, and false does nothing.
        public bool IsFallowMainSettingsExpiration
        {
            get
            {
                return CreditExpirationSpecificationType == CreditExpirationSpecificationType.FallowMainSettings;
            }
            set
            {
                if (value == true)
                {
                    CreditExpirationSpecificationType = CreditExpirationSpecificationType.FallowMainSettings;
                }
            }
        }

        public bool IsCreditAmountTable
        {
            get
            {
                return CreditExpirationSpecificationType == CreditExpirationSpecificationType.CreditAmountTable;
            }
            set
            {
                if (value == true)
                {
                    CreditExpirationSpecificationType = CreditExpirationSpecificationType.CreditAmountTable;
                }
            }
        }

        public bool IsSpecificDaysExpiration
        {
            get
            {
                return CreditExpirationSpecificationType == CreditExpirationSpecificationType.SpecificDays;
            }
            set
            {
                if (value == true)
                {
                    CreditExpirationSpecificationType = CreditExpirationSpecificationType.SpecificDays;
                }
            }
        }

        public bool IsWithoutTimeLimitExpiration
        {
            get
            {
                return CreditExpirationSpecificationType == CreditExpirationSpecificationType.withoutTimeLimit;
            }
            set
            {
                if (value == true)
                {
                    CreditExpirationSpecificationType = CreditExpirationSpecificationType.withoutTimeLimit;
                }
            }
        }

        // Nullable like CountDayChargeGift, so an empty day count stays distinct from 0.
        public int? CountDayChargeOriginal
        {
            get
            {
                return GetValue<int?>();
            }
            set
            {
                SetValue(value);
            }
        }

        // Renumbering of these rows depends on this collection's change notification reaching
        // OnPropertyChanged under the name CreditOriginals.
        public ObservableCollection<CreditViewModel> CreditOriginals
        {
            get
            {
                return GetValue<ObservableCollection<CreditViewModel>>();
            }
            set
            {
                SetValue(value);
            }


        }

        // Backing choice for the four original-credit flags, which are computed from it on every
        // read.
        public CreditExpirationSpecificationType CreditExpirationSpecificationType
        {
            get
            {
                return GetValue<CreditExpirationSpecificationType>();
            }
            set
            {
                SetValue(value);
            }
        }
        #endregion
        #region  Transfer




        // Enabled only while no OriginalGroup is set; any non-null OriginalGroup gives false.
        public bool IsTypeGroupEnable
        {
            get
            {
                if (OriginalGroup != null) { return false; } else { return true; }


            }
        }
        #endregion

    }
}
