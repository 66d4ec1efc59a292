using System.Collections.Generic;

namespace Minolin.Time.Device
{
    public enum CardSearchParameter : byte
    {
        ByPersonnelCode = 1,
        ByCardLabel = 2,
        ByCardSerial = 3
    }

    /// <summary>
    /// A device parameter with its definition, as the device screens edit it.
    /// </summary>
    public class DeviceParameter
    {
        public int ParameterID { get; set; }
        public string ParameterName { get; set; }
        public string ParameterValue { get; set; }
        public string Description { get; set; }
    }

    public class DeviceUser
    {
        public int UserID { get; set; }
        public string PersonelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int? WorkGroupID { get; set; }
    }

    /// <summary>
    /// A person as a terminal knows them: UserID is the personnel code as a number.
    /// </summary>
    public class UserClientInformation
    {
        public long UserID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int? OfficeID { get; set; }
        public int? ZoneID { get; set; }
        public byte StatusID { get; set; }
        public byte EmploymentStatusID { get; set; }
        public bool IsDeviceAdmin { get; set; }
        public bool IsActive { get; set; }
    }
}
