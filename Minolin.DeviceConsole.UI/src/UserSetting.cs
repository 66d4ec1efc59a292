/*
 * Keeps per-user choices: which tabs are open or focused, and a set of on/off flags grouped by
 * name suffix (ForDevice, ForTraffic, ForPersonnel) plus some DisplayColumn flags. Each property
 * reads and writes through the inherited GetValue and SetValue, using its own name as the key.
 * Each also carries a [Default] attribute: Tabs.None for the two tab values and true for every
 * flag. The class attributes name the "UserSettings" file, JSON serialization and App's
 * "UserName". Instance is a static copy created when the type is first used.
 */
using Solmevel;

namespace Minolin.DeviceConsole.UI
{
   [IniFile("UserSettings")]
   [Serialization(SerializationType.Json)]
   [UserDependent(typeof(App), "UserName")]
   public class UserSetting : FileSettings
   {
      /// <summary>
      /// Created once, when the class is first used. It is internal, so only this assembly can
      /// reach it, and nothing here stops further instances from being created.
      /// </summary>
      internal static readonly UserSetting Instance = new UserSetting();

      /// <summary>
      /// OpenTabs and FocusTab are stored separately, so nothing in this class keeps the focused
      /// tab among the open ones.
      /// </summary>
      [Default(Tabs.None)]
      public Tabs OpenTabs
      {
         get { return GetValue<Tabs>(nameof(OpenTabs)); }
         set { SetValue(nameof(OpenTabs), value); }
      }

      [Default(Tabs.None)]
      public Tabs FocusTab
      {
         get { return GetValue<Tabs>(nameof(FocusTab)); }
         set { SetValue(nameof(FocusTab), value); }
      }

      /// <summary>
      /// The flags ending in ForDevice start here. Like every flag in this class, each declares
      /// true as its default.
      /// </summary>
      [Default(true)]
      public bool IsDeviceNameForDevice
      {
         get { return GetValue<bool>(nameof(IsDeviceNameForDevice)); }
         set { SetValue(nameof(IsDeviceNameForDevice), value); }
      }

      /// <summary>
      /// DisplayColumnSerial and DisplayColumnDeviceCustomID sit among the ForDevice flags but use
      /// their own prefix. The two DisplayColumnLastTime flags further down follow the same
      /// pattern.
      /// </summary>
      [Default(true)]
      public bool DisplayColumnSerial
      {
         get { return GetValue<bool>(nameof(DisplayColumnSerial)); }
         set { SetValue(nameof(DisplayColumnSerial), value); }
      }
      [Default(true)]
      public bool DisplayColumnDeviceCustomID
      {
         get { return GetValue<bool>(nameof(DisplayColumnDeviceCustomID)); }
         set { SetValue(nameof(DisplayColumnDeviceCustomID), value); }
      }
      [Default(true)]
      public bool IsDeviceTypeForDevice
      {
         get { return GetValue<bool>(nameof(IsDeviceTypeForDevice)); }
         set { SetValue(nameof(IsDeviceTypeForDevice), value); }
      }

      [Default(true)]
      public bool IsStatusForDevice
      {
         get { return GetValue<bool>(nameof(IsStatusForDevice)); }
         set { SetValue(nameof(IsStatusForDevice), value); }
      }

      [Default(true)]
      public bool IsDeviceGroupForDevice
      {
         get { return GetValue<bool>(nameof(IsDeviceGroupForDevice)); }
         set { SetValue(nameof(IsDeviceGroupForDevice), value); }
      }

      [Default(true)]
      public bool IsIpAddressForDevice
      {
         get { return GetValue<bool>(nameof(IsIpAddressForDevice)); }
         set { SetValue(nameof(IsIpAddressForDevice), value); }
      }

      [Default(true)]
      public bool IsDeviceVersionForDevice
      {
         get { return GetValue<bool>(nameof(IsDeviceVersionForDevice)); }
         set { SetValue(nameof(IsDeviceVersionForDevice), value); }
      }

      [Default(true)]
      public bool IsPersonalCountForDevice
      {
         get { return GetValue<bool>(nameof(IsPersonalCountForDevice)); }
         set { SetValue(nameof(IsPersonalCountForDevice), value); }
      }

      [Default(true)]
      public bool IsTrafficCountForDevice
      {
         get { return GetValue<bool>(nameof(IsTrafficCountForDevice)); }
         set { SetValue(nameof(IsTrafficCountForDevice), value); }
      }

      [Default(true)]
      public bool IsRemainedTrafficForDevice
      {
         get { return GetValue<bool>(nameof(IsRemainedTrafficForDevice)); }
         set { SetValue(nameof(IsRemainedTrafficForDevice), value); }
      }

      [Default(true)]
      public bool IsDescriptionForDevice
      {
         get { return GetValue<bool>(nameof(IsDescriptionForDevice)); }
         set { SetValue(nameof(IsDescriptionForDevice), value); }
      }

      /// <summary>
      /// The flags ending in ForTraffic start here. They are separate keys from similarly named
      /// ForDevice flags: IsDeviceNameForTraffic and IsDeviceNameForDevice change independently.
      /// </summary>
      [Default(true)]
      public bool IsPersonnelCodeForTraffic
      {
         get { return GetValue<bool>(nameof(IsPersonnelCodeForTraffic)); }
         set { SetValue(nameof(IsPersonnelCodeForTraffic), value); }
      }

      [Default(true)]
      public bool IsFullNameForTraffic
      {
         get { return GetValue<bool>(nameof(IsFullNameForTraffic)); }
         set { SetValue(nameof(IsFullNameForTraffic), value); }
      }

      [Default(true)]
      public bool IsDateForTraffic
      {
         get { return GetValue<bool>(nameof(IsDateForTraffic)); }
         set { SetValue(nameof(IsDateForTraffic), value); }
      }

      [Default(true)]
      public bool IsTimeForTraffic
      {
         get { return GetValue<bool>(nameof(IsTimeForTraffic)); }
         set { SetValue(nameof(IsTimeForTraffic), value); }
      }

      [Default(true)]
      public bool IsDeviceNameForTraffic
      {
         get { return GetValue<bool>(nameof(IsDeviceNameForTraffic)); }
         set { SetValue(nameof(IsDeviceNameForTraffic), value); }
      }

      [Default(true)]
      public bool IsDeviceTypeNameForTraffic
      {
         get { return GetValue<bool>(nameof(IsDeviceTypeNameForTraffic)); }
         set { SetValue(nameof(IsDeviceTypeNameForTraffic), value); }
      }

      [Default(true)]
      public bool IsTrafficTypeForTraffic
      {
         get { return GetValue<bool>(nameof(IsTrafficTypeForTraffic)); }
         set { SetValue(nameof(IsTrafficTypeForTraffic), value); }
      }

      [Default(true)]
      public bool IsTrafficCodeForTraffic
      {
         get { return GetValue<bool>(nameof(IsTrafficCodeForTraffic)); }
         set { SetValue(nameof(IsTrafficCodeForTraffic), value); }
      }

      [Default(true)]
      public bool IsIdentificationTypeForTraffic
      {
         get { return GetValue<bool>(nameof(IsIdentificationTypeForTraffic)); }
         set { SetValue(nameof(IsIdentificationTypeForTraffic), value); }
      }

      [Default(true)]
      public bool IsValidityTypeForTraffic
      {
         get { return GetValue<bool>(nameof(IsValidityTypeForTraffic)); }
         set { SetValue(nameof(IsValidityTypeForTraffic), value); }
      }

      [Default(true)]
      public bool IsTransferTrafficForTraffic
      {
         get { return GetValue<bool>(nameof(IsTransferTrafficForTraffic)); }
         set { SetValue(nameof(IsTransferTrafficForTraffic), value); }
      }

      /// <summary>
      /// The ForPersonnel flags begin here. IsFullNameForPersonnel and IsFullNameForTraffic are
      /// likewise separate keys.
      /// </summary>
      [Default(true)]
      public bool IsFullNameForPersonnel
      {
         get { return GetValue<bool>(nameof(IsFullNameForPersonnel)); }
         set { SetValue(nameof(IsFullNameForPersonnel), value); }
      }

      [Default(true)]
      public bool IsPersonnelCodeForPersonnel
      {
         get { return GetValue<bool>(nameof(IsPersonnelCodeForPersonnel)); }
         set { SetValue(nameof(IsPersonnelCodeForPersonnel), value); }
      }

      [Default(true)]
      public bool IsStatusForPersonnel
      {
         get { return GetValue<bool>(nameof(IsStatusForPersonnel)); }
         set { SetValue(nameof(IsStatusForPersonnel), value); }
      }

      [Default(true)]
      public bool IsIdentificationTypeForPersonnel
      {
         get { return GetValue<bool>(nameof(IsIdentificationTypeForPersonnel)); }
         set { SetValue(nameof(IsIdentificationTypeForPersonnel), value); }
      }

      [Default(true)]
      public bool IsGroupForPersonnel
      {
         get { return GetValue<bool>(nameof(IsGroupForPersonnel)); }
         set { SetValue(nameof(IsGroupForPersonnel), value); }
      }

      [Default(true)]
      public bool IsAdminForPersonnel
      {
         get { return GetValue<bool>(nameof(IsAdminForPersonnel)); }
         set { SetValue(nameof(IsAdminForPersonnel), value); }
      }


      /// <summary>
      /// These two flags use the DisplayColumn prefix even though they follow the personnel flags.
      /// </summary>
      [Default(true)]
      public bool DisplayColumnLastTimeConnected
      {
         get { return GetValue<bool>(nameof(DisplayColumnLastTimeConnected)); }
         set { SetValue(nameof(DisplayColumnLastTimeConnected), value); }
      }

      [Default(true)]
      public bool DisplayColumnLastTimeDisconnected
      {
         get { return GetValue<bool>(nameof(DisplayColumnLastTimeDisconnected)); }
         set { SetValue(nameof(DisplayColumnLastTimeDisconnected), value); }
      }

      /// <summary>
      /// The property name, with its lower-case "existing", is used exactly as written as the key.
      /// Correcting its spelling would change the key that is read and written.
      /// </summary>
      [Default(true)]
      public bool IsCurrentlyexistingIdentificationInfoForPersonnel
      {
         get { return GetValue<bool>(nameof(IsCurrentlyexistingIdentificationInfoForPersonnel)); }
         set { SetValue(nameof(IsCurrentlyexistingIdentificationInfoForPersonnel), value); }
      }
   }
}
