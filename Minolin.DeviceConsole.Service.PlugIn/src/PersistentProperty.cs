namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// <para>Describes a setting.</para>
    /// <para>In addition that this is container of setting details can shows a list of available setting for a traffic device.</para>
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// Gets or sets the unique name of setting.
        /// </summary>
        public string Name;

        /// <summary>
        /// Gets or sets the value of setting.
        /// </summary>
        public string Value;
    }

    /// <summary>
    /// Describe converter supported information for result of converting binary file.
    /// </summary>
    public class ConverterSupported
    {
        /// <summary>
        /// Gets or sets identification type.
        /// </summary>
        public DeviceIdentificationType IdentifactionType { get; set; }

        /// <summary>
        /// gets or sets the custom code for 'from' side of convert.
        /// </summary>
        public int From { get; set; }

        /// <summary>
        /// Gets or sets short description for 'from' side.
        /// </summary>
        public string FromDescription { get; set; }

        /// <summary>
        /// gets or sets the custom code for 'to' side of convert.
        /// </summary>
        public int To { get; set; }

        /// <summary>
        /// Gets or sets short description for 'to' side.
        /// </summary>
        public string ToDescription { get; set; }
    }

    /// <summary>
    /// Deescribe the client device information.
    /// </summary>
    public class ClientDeviceInfo
    {
        /// <summary>
        /// The number that identifies the client device, paired with a name for display.
        /// </summary>
        public int DeviceID { get; set; }
        public string DeviceName { get; set; }
    }

    /// <summary>
    /// Describes a finger information.
    /// </summary>
    public class FingerItem
    {
        /// <summary>
        /// Gets or sets the unique index of finger.
        /// </summary>
        public byte FingerIndex { get; set; }
        /// <summary>
        /// Gets or sets the biometric data of finger.
        /// </summary>
        public byte[] FingerData { get; set; }
    }

    /// <summary>
    /// Describes a category device.
    /// </summary>
    public class CategoryDevice
    {
        /// <summary>
        /// Gets or set ID of device.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets description of device.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the identification tpyes that device supports for identification.
        /// </summary>
        public DeviceIdentificationType[] IdentificationTypes { get; set; }

        // The attribute form the service (021) reports supported types from.
        public int Taste { get; set; }
        public int ValueType { get; set; }
    }

    /// <summary>
    /// Represents a smart card key for reading card.
    /// </summary>
    public class SmartCardKey
    {
        /// <summary>
        /// Gets or sets the selected sector for read or writing.
        /// </summary>
        public byte SectorNumber { get; set; }

        /// <summary>
        /// Gets or sets the one of key types.
        /// </summary>
        /// <remarks>
        /// <para> 0 means Key A.</para>
        /// <para> 1 means Key B.</para>
        /// </remarks>
        public byte KeyType { get; set; }

        /// <summary>
        /// Gets or sets the authentication key data.
        /// </summary>
        public byte[] Value { get; set; }
    }
}
