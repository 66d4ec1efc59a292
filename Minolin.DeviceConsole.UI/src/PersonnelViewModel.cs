/*
 * Holds the state of a paged personnel list: search criteria, the current page of EmployeeDataView
 * rows in SubItems, paging values and per-column visibility flags. Most properties live in the
 * base class's keyed store through GetValue and SetValue, with the property name as the key.
 * Paging is driven from outside by setting IsLastPage, CountOfPage, TotalRecord and Page.
 * StartRecord, EndRecord and the two button flags are computed each time they are read, from those
 * values and SubItems. The seven column flags are copied into UserSetting.Instance in
 * OnPropertyChanged, except while the constructor has notifications switched off.
 */
using Solmevel.Presentation;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Markup;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// These attributes re-raise the paging properties whenever TotalRecord or Page changes, so the
    /// record range and buttons refresh without explicit notifications.
    /// </summary>
    [Dependency(nameof(PersonnelViewModel.EnableBackButton), nameof(PersonnelViewModel.TotalRecord), nameof(PersonnelViewModel.Page))]
    [Dependency(nameof(PersonnelViewModel.EnableNextButton), nameof(PersonnelViewModel.TotalRecord), nameof(PersonnelViewModel.Page))]
    [Dependency(nameof(PersonnelViewModel.StartRecord), nameof(PersonnelViewModel.TotalRecord), nameof(PersonnelViewModel.Page))]
    [Dependency(nameof(PersonnelViewModel.EndRecord), nameof(PersonnelViewModel.TotalRecord), nameof(PersonnelViewModel.Page))]
    public class PersonnelViewModel : SpecialDataEntity<EmployeeDataView>
    {
        /// <summary>
        /// Starts with every personnel column shown.
        /// </summary>
        public PersonnelViewModel() : base()
        {
            // SubItems is created first because StartRecord reads SubItems.Count on the last page
            // and would throw if it were null.
            SubItems = new Solmevel.Presentation.ObservableCollection<EmployeeDataView>();
            // Defaults are set with notifications off, so OnPropertyChanged does not copy them
            // into UserSetting.
            DisablePropertyChanged();
            // All seven column flags start true, so a new list shows every column until the user
            // hides one.
            IsAdminForPersonnel = true;
            IsFullNameForPersonnel = true;
            IsGroupForPersonnel = true;
            IsIdentificationTypeForPersonnel = true;
            IsPersonnelCodeForPersonnel = true;
            IsCurrentlyexistingIdentificationInfoForPersonnel = true;
            IsStatusForPersonnel = true;
            // From here on, each change to a column flag goes through OnPropertyChanged and is
            // stored in UserSetting.Instance.
            EnablePropertyChanged();
        }

        /// <summary>
        /// The name passed to GetValue and SetValue is the store key and the name in the change
        /// notification, so it must match the property name exactly.
        /// </summary>
        public bool IsFullNameEnable
        {
            get { return GetValue<bool>(nameof(IsFullNameEnable)); }
            set { SetValue(nameof(IsFullNameEnable), value); }
        }

        public bool IsPersonnalCodeEnable
        {
            get { return GetValue<bool>(nameof(IsPersonnalCodeEnable)); }
            set { SetValue(nameof(IsPersonnalCodeEnable), value); }
        }

        public bool IsGroupEnable
        {
            get { return GetValue<bool>(nameof(IsGroupEnable)); }
            set { SetValue(nameof(IsGroupEnable), value); }
        }

        public string PhraseFullName
        {
            get { return GetValue<string>(nameof(PhraseFullName)); }
            set { SetValue(nameof(PhraseFullName), value); }
        }

        /// <summary>
        /// Nullable, so the search code can be left without a value, unlike
        /// EmployeeDataView.PerssonelCode, which is a plain long.
        /// </summary>
        public long? PhrasePersonnelCode
        {
            get { return GetValue<long?>(nameof(PhrasePersonnelCode)); }
            set { SetValue(nameof(PhrasePersonnelCode), value); }
        }

        public NameIDPair ConditionFullName
        {
            get { return GetValue<NameIDPair>(nameof(ConditionFullName)); }
            set { SetValue(nameof(ConditionFullName), value); }
        }

        public NameIDPair ConditionPersonnalCode
        {
            get { return GetValue<NameIDPair>(nameof(ConditionPersonnalCode)); }
            set { SetValue(nameof(ConditionPersonnalCode), value); }
        }

        public bool IsIdentificationType
        {
            get { return GetValue<bool>(nameof(IsIdentificationType)); }
            set { SetValue(nameof(IsIdentificationType), value); }
        }

        public NameIDPair SelectedIdentificationType
        {
            get { return GetValue<NameIDPair>(nameof(SelectedIdentificationType)); }
            set { SetValue(nameof(SelectedIdentificationType), value); }
        }
        public bool IsIdentificationInfo
        {
            get { return GetValue<bool>(nameof(IsIdentificationInfo)); }
            set { SetValue(nameof(IsIdentificationInfo), value); }
        }

        public System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity> SupportedIdentifications
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>>(nameof(SupportedIdentifications)); }
            set { SetValue(nameof(SupportedIdentifications), value); }
        }

        public ItemTreeEntity SelectedIdentification
        {
            get { return GetValue<ItemTreeEntity>(nameof(SelectedIdentification)); }
            set { SetValue(nameof(SelectedIdentification), value); }
        }

        public bool IsSearchSubGroups
        {
            get { return GetValue<bool>(nameof(IsSearchSubGroups)); }
            set { SetValue(nameof(IsSearchSubGroups), value); }
        }

        /// <summary>
        /// These group entries are ItemTreeEntity nodes for choosing a search group, not the string
        /// names held in EmployeeDataView.Groups.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity> Groups
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<ItemTreeEntity>>(nameof(Groups)); }
            set { SetValue(nameof(Groups), value); }
        }

        public ItemTreeEntity SelectedGroup
        {
            get { return GetValue<ItemTreeEntity>(nameof(SelectedGroup)); }
            set { SetValue(nameof(SelectedGroup), value); }
        }

        public string Text
        {
            get { return GetValue<string>(nameof(Text)); }
            set { SetValue(nameof(Text), value); }
        }

        public bool OpenPopup
        {
            get { return GetValue<bool>(nameof(OpenPopup)); }
            set { SetValue(nameof(OpenPopup), value); }
        }

        /// <summary>
        /// A plain property with no change notification. The Page setter, StartRecord and
        /// EnableNextButton all read it, so it must be set before Page is changed for the last-page
        /// guard to apply.
        /// </summary>
        public bool IsLastPage { get; set; }

        public int Page
        {
            get
            {
                return GetValue<int>(nameof(Page));
            }
            set
            {
                // On the last page, only a move back to a positive page is accepted; zero,
                // negative, the same or a higher page are ignored. Off the last page, any value is
                // stored.
                if ((value <= 0 || GetValue<int>(nameof(Page)) <= value) && IsLastPage)
                    return;

                // Example: with IsLastPage true and Page 5, setting 4 stores 4, while setting 5, 6
                // or 0 is ignored. With IsLastPage false, setting 6 stores 6.
                SetValue(nameof(Page), value);
            }
        }

        public int TotalRecord
        {
            get { return GetValue<int>(nameof(TotalRecord)); }
            set
            {
                // Only stores the total. Through the class's Dependency attributes, this change
                // also refreshes StartRecord, EndRecord and both button flags.
                SetValue(nameof(TotalRecord), value);
            }
        }


        public int StartRecord
        {
            get
            {
                // Zero-based index of the first record shown on the current page.
                int startRecord = 0;
                // The last page may be short, so the start is counted back from the total. For
                // example, 47 records with 7 rows shown gives 40.
                if (IsLastPage)
                {
                    // SubItems must already hold the rows of the last page when this is read,
                    // because the start is derived from its row count.
                    startRecord = TotalRecord - SubItems.Count;
                }
                else
                {
                    // Pages are 1-based, and a page below 1 is treated as page 1. For example,
                    // page 3 with 20 rows per page gives 40.
                    startRecord = ((Page - 1) >= 0 ? Page - 1 : 0) * CountOfPage;
                }
                return startRecord;
            }
        }


        /// <summary>
        /// Example: a StartRecord of 40 with CountOfPage 20 gives 60, even when the total is 47.
        /// </summary>
        public int EndRecord
        {
            get
            {
                // Always StartRecord plus a full page, whether or not the page is full.
                return StartRecord + CountOfPage;
            }
        }

        /// <summary>
        /// A plain property that is 0 until set. At 0, StartRecord is always 0 off the last page,
        /// and EndRecord equals StartRecord.
        /// </summary>
        public int CountOfPage { get; set; }

        /// <summary>
        /// Depends only on IsLastPage, which raises no notification of its own. The button state is
        /// refreshed only when TotalRecord or Page changes through the Dependency attributes.
        /// </summary>
        public bool EnableNextButton
        {
            get
            {
                // Next stays enabled until the last page is reached.
                return !IsLastPage;
            }
        }

        public bool EnableBackButton
        {
            // Back is enabled only from page 2 onward.
            get { return Page > 1; }
        }


        /// <summary>
        /// This flag and the six below it are the only properties that OnPropertyChanged copies
        /// into UserSetting.Instance. The Is...Enable flags and JustAdmin are not saved there.
        /// </summary>
        public bool IsFullNameForPersonnel
        {
            get { return GetValue<bool>(nameof(IsFullNameForPersonnel)); }
            set { SetValue(nameof(IsFullNameForPersonnel), value); }
        }

        public bool IsPersonnelCodeForPersonnel
        {
            get { return GetValue<bool>(nameof(IsPersonnelCodeForPersonnel)); }
            set { SetValue(nameof(IsPersonnelCodeForPersonnel), value); }
        }

        public bool IsStatusForPersonnel
        {
            get { return GetValue<bool>(nameof(IsStatusForPersonnel)); }
            set { SetValue(nameof(IsStatusForPersonnel), value); }
        }

        public bool IsIdentificationTypeForPersonnel
        {
            get { return GetValue<bool>(nameof(IsIdentificationTypeForPersonnel)); }
            set { SetValue(nameof(IsIdentificationTypeForPersonnel), value); }
        }

        public bool IsGroupForPersonnel
        {
            get { return GetValue<bool>(nameof(IsGroupForPersonnel)); }
            set { SetValue(nameof(IsGroupForPersonnel), value); }
        }

        public bool IsAdminForPersonnel
        {
            get { return GetValue<bool>(nameof(IsAdminForPersonnel)); }
            set { SetValue(nameof(IsAdminForPersonnel), value); }
        }

        public bool IsCurrentlyexistingIdentificationInfoForPersonnel
        {
            get { return GetValue<bool>(nameof(IsCurrentlyexistingIdentificationInfoForPersonnel)); }
            set { SetValue(nameof(IsCurrentlyexistingIdentificationInfoForPersonnel), value); }
        }

        public bool JustAdmin
        {
            get { return GetValue<bool>(nameof(JustAdmin)); }
            set { SetValue(nameof(JustAdmin), value); }
        }

        /// <summary>
        /// Each column-visibility flag is written to UserSetting as soon as it changes, so the
        /// choice persists. The base call runs last, so listeners see the setting already stored.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs arg)
        {
            // Each check compares against one property name, so at most one branch runs. Any other
            // property name skips them all and only reaches the base call.
            if (arg.PropertyName == nameof(IsFullNameForPersonnel))
            {
                UserSetting.Instance.IsFullNameForPersonnel = IsFullNameForPersonnel;
            }
            if (arg.PropertyName == nameof(IsPersonnelCodeForPersonnel))
            {
                UserSetting.Instance.IsPersonnelCodeForPersonnel = IsPersonnelCodeForPersonnel;
            }
            if (arg.PropertyName == nameof(IsStatusForPersonnel))
            {
                UserSetting.Instance.IsStatusForPersonnel = IsStatusForPersonnel;
            }
            if (arg.PropertyName == nameof(IsIdentificationTypeForPersonnel))
            {
                UserSetting.Instance.IsIdentificationTypeForPersonnel = IsIdentificationTypeForPersonnel;
            }
            if (arg.PropertyName == nameof(IsGroupForPersonnel))
            {
                UserSetting.Instance.IsGroupForPersonnel = IsGroupForPersonnel;
            }
            if (arg.PropertyName == nameof(IsAdminForPersonnel))
            {
                UserSetting.Instance.IsAdminForPersonnel = IsAdminForPersonnel;
            }
            if (arg.PropertyName == nameof(IsCurrentlyexistingIdentificationInfoForPersonnel))
            {
                UserSetting.Instance.IsCurrentlyexistingIdentificationInfoForPersonnel = IsCurrentlyexistingIdentificationInfoForPersonnel;
            }
            base.OnPropertyChanged(arg);
        }
    }
}
