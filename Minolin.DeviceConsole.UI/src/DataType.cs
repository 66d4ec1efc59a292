using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Markup;

namespace Minolin.DeviceConsole.UI
{
    //پرچمهای انتخاب حالت
    [System.Flags]
    internal enum DateFormatState
    {
        /// <summary>
        /// Bits are combined to record which date and time parts a format contains, e.g.
        /// Year|Month|Day = 7.
        /// </summary>
        None = 0,
        Year = 1,
        Month = 2,
        Day = 4,
        Hour = 8,
        Minute = 16,
        Second = 32,
    };

    /// <summary>
    /// No zero member, so a default (unset) value matches none of the named states.
    /// </summary>
    [System.Flags]
    public enum ChangeEmployeeCodeState
    {
        AllTrafficChange = 1,
        AllBeforeDelete = 2,
        DontChangeTraffic = 4
    }

    /// <summary>
    /// پرچم های مخصوص تب ها
    /// </summary>
    [System.Flags]
    public enum Tabs
    {
        /// <summary>
        /// هیچ کدام از تب ها
        /// </summary>
        None = 0,
        /// <summary>
        /// تب مدیریت گروه ها
        /// </summary>
        GroupManagement = 1,
        /// <summary>
        /// تب قالب دسترسی
        /// </summary>
        AccessTemplate = 2,
        /// <summary>
        /// تب مدیریت دستگاه ها
        /// </summary>
        DeviceManagement = 4,
        /// <summary>
        /// تب مدیریت کارکنان
        /// </summary>
        PersonnelManagement = 8,
        /// <summary>
        /// تب مدیریت اپراتور ها
        /// </summary>
        OperatorManagement = 16,
        /// <summary>
        /// تب ارتباطات برنامه
        /// </summary>
        ApplicationConnection = 32,
        /// <summary>
        /// تب مدیریت نسخه الق»بهق«
        /// </summary>
        BackupManagement = 64,
        /// <summary>
        /// نمایش فعالیت های اپراتر
        /// </summary>
        OperatorActivitiesView = 128,
        /// <summary>
        /// تردد ها
        /// </summary>
        TrafficsView = 256,
        /// <summary>
        /// قالب صدور
        /// </summary>
        TemplateManagment = 512
    }

    /// <summary>
    /// Not sits at bit 15, apart from the source bits, so it can be combined or tested without
    /// clashing with them.
    /// </summary>
    [System.Flags]
    public enum InputEECodeState
    {
        OpenExcel = 1,
        OpenText = 2,
        ReadClipbord = 4,
        Not = 32768,
    }

#if DUPLICATE_STATEDEVICE // StateDevice is built from ObjectStateDevice.cs (the 18 members the device list uses).
    public enum StateDevice
    {
        /// <summary>
        /// حالت جستجوی کارکنان
        /// </summary>
        Search = 1,
        /// <summary>
        /// حالت صدور تردد ها
        /// </summary>
        Export = 2,
        /// <summary>
        /// حالت صدور اطلاعات آماری
        /// </summary>
        Informatin = 3

    }
#endif

    public enum StateSE
    {
        /// <summary>
        /// حالت جستجوی کارکنان
        /// </summary>
        Search = 1,
        /// <summary>
        /// حالت صدور تردد ها
        /// </summary>
        Export = 2,
        /// <summary>
        /// ویرایش گروهی کارکنان
        /// </summary>
        Edit = 3,
        /// <summary>
        /// حالت جستجوی کارکنان برای کد به کد
        /// </summary>
        CodeSearch = 4

    }

    /// <summary>
    /// Values are fixed codes rather than bit flags; combined modes are not the OR of their parts,
    /// e.g. CardAndPassword is 9, not 2|3.
    /// </summary>
    public enum IdentificationMode
    {
        Unknown = 1,
        Card = 2,
        Password = 3,
        Fingerprint = 4,
        Face = 5,
        CardAndPassword = 9,
        CardAndFingerprint = 10,
        CardAndFace = 11,
        PasswordAndFingerprint = 14,
        PasswordAndFace = 15,
        CardAndPasswordAndFingerprint = 20,
        PasswordAndFingerprintAndFace = 27,
        CardAndFingerprintAndFace = 32,
        CardAndPasswordAndFingerprintAndFace = 35,
        CardOrPasswordAndFingerprintAndFace = 36,
        CardAndFingerprintOrCardAndPassword = 37,
    }

    [System.Flags]
    public enum Progress
    {
        None = 0,
        IsInProgress = 1,
        IsCancelSupport = 2,
        IsProgressBarShow = 4
    }

    public enum CardReaderType
    {
        Desimal,
        Hexdesimal,
        Hexdesimal6,
        Desimal3_5
    }

    public enum DeviceState
    {
        None,
        IsWait,
        IsProgress,
        TextResult,
        ButtenResult
    }

    public enum DeviceStateInfo
    {
        ReceiveTime = 0,
        ReceiveLanguage = 1,
        ReceiveDate = 2
    }
    /// <summary>
    /// Bit form of the identification parts; And is a separate bit marking that the parts are
    /// combined.
    /// </summary>
    [System.Flags]
    internal enum IdentificationModeFlag
    {
        None = 0,
        Card = 1,
        Password = 2,
        Fingerprint = 4,
        Face = 8,
        Iris = 16,
        And = 32
    }
    /// <summary>
    /// Callback invoked for each item reached while walking a tree, together with a caller-supplied
    /// value.
    /// </summary>
    public delegate void ScanningTreeCall(object objectvalue, ItemTreeEntity itemtree);
}
