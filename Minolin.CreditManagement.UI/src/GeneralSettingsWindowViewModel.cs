/*
 * Backs a general settings window by keeping each setting as a property in the base class's
 * GetValue/SetValue storage. Several choices are stored as a single enum property and exposed
 * again as a group of boolean properties. Each boolean is true when the enum holds its value, so
 * only one option per group reads true at a time. The constructor sets the default choices,
 * creates the two credit collections and fills the serial port list. Whenever either credit
 * collection property is reported as changed, OnPropertyChanged attaches a handler that renumbers
 * that collection's rows after items are added or removed.
 */
namespace Minolin.CreditManagement.UI
{
    using Solmevel;
    using Solmevel.Presentation;
    using Minolin.CreditManagement.ClientSocket;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.IO.Ports;
    using System.Linq;

    // Each attribute names a derived boolean first and then the stored property that its getter
    // and setter use. There are fourteen attributes, one for each derived boolean in the class;
    // IsBuffetPurchaseOnlyFromMainCredit is a stored flag and has none.
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsWithoutCreditGift), nameof(GeneralSettingsWindowViewModel.GiftCreditSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsGiftCreditTable), nameof(GeneralSettingsWindowViewModel.GiftCreditSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsTimeInterval), nameof(GeneralSettingsWindowViewModel.GiftCreditSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsCreditExpiration), nameof(GeneralSettingsWindowViewModel.GiftCardExpirationSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsGiftSpecificDays), nameof(GeneralSettingsWindowViewModel.GiftCardExpirationSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsWithoutTimeLimitCard), nameof(GeneralSettingsWindowViewModel.GiftCardExpirationSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsCreditAmountTable), nameof(GeneralSettingsWindowViewModel.CreditExpirationSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsSpecificDays), nameof(GeneralSettingsWindowViewModel.CreditExpirationSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsWithoutTimeLimit), nameof(GeneralSettingsWindowViewModel.CreditExpirationSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsOriginExpirationTransfer), nameof(GeneralSettingsWindowViewModel.TransferCreditExpirationSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsSpecificDaysTransfer), nameof(GeneralSettingsWindowViewModel.TransferCreditExpirationSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsDestinationExpiration), nameof(GeneralSettingsWindowViewModel.TransferCreditExpirationSpecificationType))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsCreditExpirationStart), nameof(GeneralSettingsWindowViewModel.CreditExpirationStart))]
    [Dependency(nameof(GeneralSettingsWindowViewModel.IsCreditUsePriority), nameof(GeneralSettingsWindowViewModel.CreditUsePriority))]
    public class GeneralSettingsWindowViewModel : PresentationEntity
    {
        // The credit collections are assigned through their property setters rather than written
        // into storage directly. OnPropertyChanged attaches the renumbering handlers only when one
        // of those two property names is reported.
        public GeneralSettingsWindowViewModel()
        {
            this.CreditOriginals = new ObservableCollection<CreditViewModel>();
            this.CreditGifts = new ObservableCollection<CreditViewModel>();

            // One default value is set for each of the four enum groups, so on a new instance only
            // the matching boolean in each group reads true. For example, IsGiftCreditTable is
            // true while IsWithoutCreditGift and IsTimeInterval are false. CreditExpirationStart
            // and CreditUsePriority are not set here.
            this.GiftCreditSpecificationType = GiftCreditSpecificationType.GiftCreditTable;
            this.GiftCardExpirationSpecificationType = GiftCardExpirationSpecificationType.CreditExpiration;
            this.CreditExpirationSpecificationType = CreditExpirationSpecificationType.CreditAmountTable;
            this.TransferCreditExpirationSpecificationType = TransferCreditExpirationSpecificationType.OriginExpirationTransfer;
            // The port list is a snapshot of the serial ports reported while this object is being
            // built. Ports attached later are not added by this class.
            this.PortNames = new System.Collections.ObjectModel.ObservableCollection<string>();
            var lstPortNames = SerialPort.GetPortNames();
            PortNames.AddRange(lstPortNames);

            // The stored reader port is compared after lowercasing each listed name but not the
            // stored value, so a stored com3 selects COM3. When nothing matches, FirstOrDefault
            // yields null and SelectedPort becomes null. A null or empty setting skips the lookup,
            // and SelectedPort keeps whatever it held before.
            if (!string.IsNullOrEmpty(LocalSetting.Instance.RFReaderPort))
                SelectedPort = PortNames.Where(n => n.ToLower() == LocalSetting.Instance.RFReaderPort).FirstOrDefault();
        }

        // Keeps NumberRow as the 1-based position of each item in CreditOriginals. After an Add or
        // Remove, every item is renumbered in collection order. For example, removing the second
        // of rows 1, 2 and 3 leaves the remaining two numbered 1 and 2. Move, Replace and Reset
        // leave the existing numbers unchanged.
        private void CreditOriginals_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The lambda captures row and increments it once per item, so numbering starts again
            // at 1 on every event.
            var row = 1;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    CreditOriginals.ForEach(n => n.NumberRow = row++);
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Remove:
                    CreditOriginals.ForEach(n => n.NumberRow = row++);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    break;
            }
        }

        // Applies the same renumbering as CreditOriginals_CollectionChanged to CreditGifts. Only
        // Add and Remove renumber the rows.
        private void CreditGifts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var row = 1;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    CreditGifts.ForEach(n => n.NumberRow = row++);
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Remove:
                    CreditGifts.ForEach(n => n.NumberRow = row++);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    break;
            }
        }

        // Attaches the collection handlers whenever CreditOriginals or CreditGifts is reported as
        // changed, so a collection assigned after construction is renumbered as well. A null
        // assignment attaches nothing. The subscriptions are made before the base call, so the
        // rest of the notification runs with the new collection already wired.
        protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == nameof(CreditOriginals))
            {
                if (this.CreditOriginals != null)
                {
                    this.CreditOriginals.CollectionChanged += this.CreditOriginals_CollectionChanged;
                }
            }
            if (arg.PropertyName == nameof(CreditGifts))
            {
                if (this.CreditGifts != null)
                {
                    this.CreditGifts.CollectionChanged += this.CreditGifts_CollectionChanged;
                }
            }
            base.OnPropertyChanged(arg);
        }

        // Derived option in the GiftCreditSpecificationType group. The setter acts only on true.
        // Turning another option on changes the shared enum, which already makes this getter
        // false, so a false assignment is ignored instead of clearing the choice.
        public bool IsWithoutCreditGift
        {
            get
            {
                return this.GiftCreditSpecificationType == GiftCreditSpecificationType.WithoutCreditGift;
            }
            set
            {
                if (value)
                    this.GiftCreditSpecificationType = GiftCreditSpecificationType.WithoutCreditGift;
            }
        }

        // Follows the same pattern as IsWithoutCreditGift for the GiftCreditTable value, which the
        // constructor selects by default.
        public bool IsGiftCreditTable
        {
            get
            {
                return this.GiftCreditSpecificationType == GiftCreditSpecificationType.GiftCreditTable;
            }
            set
            {
                if (value)
                    this.GiftCreditSpecificationType = GiftCreditSpecificationType.GiftCreditTable;
            }
        }

        // Follows the same pattern for the TimeInterval value of GiftCreditSpecificationType.
        public bool IsTimeInterval
        {
            get
            {
                return this.GiftCreditSpecificationType == GiftCreditSpecificationType.TimeInterval;
            }
            set
            {
                if (value)
                    this.GiftCreditSpecificationType = GiftCreditSpecificationType.TimeInterval;
            }
        }

        // The start and end dates are nullable, so an unset date is null rather than a default
        // date.
        public DateTime? GiftCreditStartDate
        {
            get { return this.GetValue<DateTime?>(); }
            set { this.SetValue(value); }
        }

        public DateTime? GiftCreditEndDate
        {
            get { return this.GetValue<DateTime?>(); }
            set { this.SetValue(value); }
        }

        public long GiftCreditAmount
        {
            get { return this.GetValue<long>(); }
            set { this.SetValue(value); }
        }

        // Created in the constructor. Assigning another collection attaches the renumbering
        // handler to the new one through OnPropertyChanged.
        public ObservableCollection<CreditViewModel> CreditGifts
        {
            get
            {
                return this.GetValue<ObservableCollection<CreditViewModel>>();
            }
            set
            {
                this.SetValue(value);
            }
        }

        // Stored choice behind IsWithoutCreditGift, IsGiftCreditTable and IsTimeInterval. It can
        // be set directly or through those booleans.
        public GiftCreditSpecificationType GiftCreditSpecificationType
        {
            get
            {
                return this.GetValue<GiftCreditSpecificationType>();
            }
            set
            {
                this.SetValue(value);
            }
        }

        // First of three options that read GiftCardExpirationSpecificationType. A true assignment
        // selects CreditExpiration, the constructor's default, and a false assignment is ignored.
        public bool IsCreditExpiration
        {
            get
            {
                return this.GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.CreditExpiration;
            }
            set
            {
                if (value)
                    this.GiftCardExpirationSpecificationType = GiftCardExpirationSpecificationType.CreditExpiration;
            }
        }

        // Selects SpecificDays in the gift card group. This is a separate enum from the one
        // IsSpecificDays reads, so the two selections can differ.
        public bool IsGiftSpecificDays
        {
            get
            {
                return this.GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.SpecificDays;
            }
            set
            {
                if (value)
                    this.GiftCardExpirationSpecificationType = GiftCardExpirationSpecificationType.SpecificDays;
            }
        }

        // Selects WithoutTimeLimit in the gift card group; IsWithoutTimeLimit is its counterpart
        // for CreditExpirationSpecificationType.
        public bool IsWithoutTimeLimitCard
        {
            get
            {
                return this.GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.WithoutTimeLimit;
            }
            set
            {
                if (value)
                    this.GiftCardExpirationSpecificationType = GiftCardExpirationSpecificationType.WithoutTimeLimit;
            }
        }

        // Kept regardless of which gift card option is selected. Nothing in this class clears or
        // checks it when a different option is chosen.
        public int GiftCardExpirationDays
        {
            get { return this.GetValue<int>(); }
            set { this.SetValue(value); }
        }

        // Stored choice behind the three gift card booleans above.
        public GiftCardExpirationSpecificationType GiftCardExpirationSpecificationType
        {
            get
            {
                return this.GetValue<GiftCardExpirationSpecificationType>();
            }
            set
            {
                this.SetValue(value);
            }
        }

        // The options that read CreditExpirationSpecificationType start here; CreditAmountTable is
        // the constructor default. As in the other groups, only true assignments change the
        // selection.
        public bool IsCreditAmountTable
        {
            get
            {
                return this.CreditExpirationSpecificationType == CreditExpirationSpecificationType.CreditAmountTable;
            }
            set
            {
                if (value)
                    this.CreditExpirationSpecificationType = CreditExpirationSpecificationType.CreditAmountTable;
            }
        }

        public bool IsSpecificDays
        {
            get
            {
                return this.CreditExpirationSpecificationType == CreditExpirationSpecificationType.SpecificDays;
            }
            set
            {
                if (value)
                    this.CreditExpirationSpecificationType = CreditExpirationSpecificationType.SpecificDays;
            }
        }

        public bool IsWithoutTimeLimit
        {
            get
            {
                return this.CreditExpirationSpecificationType == CreditExpirationSpecificationType.WithoutTimeLimit;
            }
            set
            {
                if (value)
                    this.CreditExpirationSpecificationType = CreditExpirationSpecificationType.WithoutTimeLimit;
            }
        }

        // Like GiftCardExpirationDays, this value is kept independently of which expiration option
        // is active.
        public int CreditExpirationDays
        {
            get { return this.GetValue<int>(); }
            set { this.SetValue(value); }
        }

        // Paired with CreditGifts: created in the constructor, and renumbered through
        // CreditOriginals_CollectionChanged once OnPropertyChanged has attached the handler.
        public ObservableCollection<CreditViewModel> CreditOriginals
        {
            get
            {
                return this.GetValue<ObservableCollection<CreditViewModel>>();
            }
            set
            {
                this.SetValue(value);
            }
        }

        // Stored choice behind IsCreditAmountTable, IsSpecificDays and IsWithoutTimeLimit.
        public CreditExpirationSpecificationType CreditExpirationSpecificationType
        {
            get
            {
                return this.GetValue<CreditExpirationSpecificationType>();
            }
            set
            {
                this.SetValue(value);
            }
        }

        // The options that read TransferCreditExpirationSpecificationType start here;
        // OriginExpirationTransfer is the constructor default. A false assignment is ignored here
        // as well.
        public bool IsOriginExpirationTransfer
        {
            get
            {
                return this.TransferCreditExpirationSpecificationType == TransferCreditExpirationSpecificationType.OriginExpirationTransfer;
            }
            set
            {
                if (value)
                    this.TransferCreditExpirationSpecificationType = TransferCreditExpirationSpecificationType.OriginExpirationTransfer;
            }
        }

        public bool IsSpecificDaysTransfer
        {
            get
            {
                return this.TransferCreditExpirationSpecificationType == TransferCreditExpirationSpecificationType.SpecificDays;
            }
            set
            {
                if (value)
                    this.TransferCreditExpirationSpecificationType = TransferCreditExpirationSpecificationType.SpecificDays;
            }
        }

        public bool IsDestinationExpiration
        {
            get
            {
                return this.TransferCreditExpirationSpecificationType == TransferCreditExpirationSpecificationType.DestinationExpiration;
            }
            set
            {
                if (value)
                    this.TransferCreditExpirationSpecificationType = TransferCreditExpirationSpecificationType.DestinationExpiration;
            }
        }

        // Stored separately from the transfer selection; choosing another transfer option does not
        // reset it.
        public int TransferCreditExpirationDays
        {
            get { return this.GetValue<int>(); }
            set { this.SetValue(value); }
        }

        public bool TransferLimitedToUnlimitedAllowed
        {
            get { return this.GetValue<bool>(); }
            set { this.SetValue(value); }
        }

        // Stored choice behind IsOriginExpirationTransfer, IsSpecificDaysTransfer and
        // IsDestinationExpiration.
        public TransferCreditExpirationSpecificationType TransferCreditExpirationSpecificationType
        {
            get
            {
                return this.GetValue<TransferCreditExpirationSpecificationType>();
            }
            set
            {
                this.SetValue(value);
            }
        }

        // Unlike the credit collections, the reader and printer lists are not created by the
        // constructor, so they hold only what is assigned to them.
        public System.Collections.ObjectModel.ObservableCollection<DeviceViewModel> ReaderDevices
        {
            get
            {
                return this.GetValue<System.Collections.ObjectModel.ObservableCollection<DeviceViewModel>>();
            }
            set
            {
                this.SetValue(value);
            }
        }
        public string CompanyName
        {
            get
            {
                return this.GetValue<string>();
            }
            set
            {
                this.SetValue(value);
            }
        }
        // DefaultReader and DefaultPrinter are independent properties. Nothing in this class ties
        // either one to an item of ReaderDevices or PrinterDevices.
        public DeviceViewModel DefaultReader
        {
            get
            {
                return this.GetValue<DeviceViewModel>();
            }
            set
            {
                this.SetValue(value);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<DeviceViewModel> PrinterDevices
        {
            get
            {
                return this.GetValue<System.Collections.ObjectModel.ObservableCollection<DeviceViewModel>>();
            }
            set
            {
                this.SetValue(value);
            }
        }
        public DeviceViewModel DefaultPrinter
        {
            get
            {
                return this.GetValue<DeviceViewModel>();
            }
            set
            {
                this.SetValue(value);
            }
        }

        // Not set by the constructor, so it reads whatever the storage returns until it is
        // assigned. IsCreditExpirationStart reads and writes this value.
        public CreditExpirationStart CreditExpirationStart
        {
            get
            {
                return this.GetValue<CreditExpirationStart>();
            }
            set
            {
                this.SetValue(value);
            }
        }
        public CreditUsePriority CreditUsePriority
        {
            get
            {
                return this.GetValue<CreditUsePriority>();
            }
            set
            {
                this.SetValue(value);
            }
        }

        // Two-state toggle over CreditExpirationStart. Unlike the option groups above, a false
        // assignment is not ignored: it selects Month. So true means Day, false means Month, and
        // any value other than Day reads as false.
        public bool IsCreditExpirationStart
        {
            get
            {
                return CreditExpirationStart == CreditExpirationStart.Day;
            }
            set
            {
                if (value)
                    CreditExpirationStart = CreditExpirationStart.Day;
                else
                    CreditExpirationStart = CreditExpirationStart.Month;
            }
        }

        // Uses the same toggle shape for CreditUsePriority: true selects Gift, false selects
        // Original, and any value other than Gift reads as false.
        public bool IsCreditUsePriority
        {
            get
            {
                return CreditUsePriority == CreditUsePriority.Gift;
            }
            set
            {
                if (value)
                    CreditUsePriority = CreditUsePriority.Gift;
                else
                    CreditUsePriority = CreditUsePriority.Original;
            }
        }

        // Plain stored flags with no derived booleans or Dependency attributes attached.
        public bool ReturnCardCreditIsAllowed
        {
            get { return this.GetValue<bool>(); }
            set { SetValue(value); }
        }

        public bool ExtensionCreditAfterExpirationIsAllowed
        {
            get { return this.GetValue<bool>(); }
            set { SetValue(value); }
        }

        public bool KeepTemporalCreditAfterCreditExpiration
        {
            get { return this.GetValue<bool>(); }
            set { SetValue(value); }
        }

        // The discount settings are stored as given. This class enforces no ordering between the
        // start and end dates and no range for DiscountPercent.
        public bool DiscountPeriod
        {
            get { return this.GetValue<bool>(); }
            set { SetValue(value); }
        }

        public DateTime? DiscountStartDate
        {
            get { return this.GetValue<DateTime?>(); }
            set { SetValue(value); }
        }

        public DateTime? DiscountEndDate
        {
            get { return this.GetValue<DateTime?>(); }
            set { SetValue(value); }
        }

        public float DiscountPercent
        {
            get { return this.GetValue<float>(); }
            set { SetValue(value); }
        }

        // Stored as a byte, so values run from 0 to 255.
        public byte MaxWrongPasswordCount
        {
            get { return this.GetValue<byte>(); }
            set { SetValue(value); }
        }

        // These durations are nullable, so null stays distinct from TimeSpan.Zero.
        public TimeSpan? ResetFailCountDuration
        {
            get { return this.GetValue<TimeSpan?>(); }
            set { SetValue(value); }
        }

        public TimeSpan? UserLockDuration
        {
            get { return this.GetValue<TimeSpan?>(); }
            set { SetValue(value); }
        }

        // Each period of the day is a nullable From/To pair. The two ends are stored separately
        // and are not compared with each other here.
        public TimeSpan? MorningFrom
        {
            get { return this.GetValue<TimeSpan?>(); }
            set { SetValue(value); }
        }

        public TimeSpan? MorningTo
        {
            get { return this.GetValue<TimeSpan?>(); }
            set { SetValue(value); }
        }

        public TimeSpan? NoonFrom
        {
            get { return this.GetValue<TimeSpan?>(); }
            set { SetValue(value); }
        }

        public TimeSpan? NoonTo
        {
            get { return this.GetValue<TimeSpan?>(); }
            set { SetValue(value); }
        }

        public TimeSpan? EveningFrom
        {
            get { return this.GetValue<TimeSpan?>(); }
            set { SetValue(value); }
        }

        public TimeSpan? EveningTo
        {
            get { return this.GetValue<TimeSpan?>(); }
            set { SetValue(value); }
        }

        // Not nullable, unlike the other dates in this class.
        public DateTime AdvancedSchedulingStartDate
        {
            get { return this.GetValue<DateTime>(); }
            set { SetValue(value); }
        }

        // Filled once by the constructor from SerialPort.GetPortNames. When a stored reader port
        // matches, SelectedPort takes one of these names.
        public System.Collections.ObjectModel.ObservableCollection<string> PortNames
        {
            get { return this.GetValue<System.Collections.ObjectModel.ObservableCollection<string>>(); }
            set { SetValue(value); }
        }
        public string SelectedPort
        {
            get { return this.GetValue<string>(); }
            set { SetValue(value); }
        }

        // Stored as a plain int; this class enforces no unit or range for it.
        public int MinItemTransactionInterval
        {
            get { return this.GetValue<int>(); }
            set { SetValue(value); }
        }
        // A stored flag rather than one derived from an enum like the other Is... properties, so
        // it has no Dependency attribute.
        public bool IsBuffetPurchaseOnlyFromMainCredit
        {
            get { return this.GetValue<bool>(); }
            set { SetValue(value); }
        }
    }
}
