/*
 * Carry IDeviceManager's user-record, ID-length and time-gap calls between each operation and its
 * event handlers. Constructor arguments become privately set inputs. Lists and arrays are kept by
 * reference, not copied, so handlers see, and can change, the caller's own objects. Result
 * properties, including the array ReturnValue of the bulk add and delete, stay null, false or
 * Success until a handler sets them.
 */
using Solmevel.ServiceModel;
using System.Collections.Generic;

namespace Minolin.Time.Device.Service
{
    public class OnAddUserInformationsEventArgs : HostOperationEventArgs
    {
        public OnAddUserInformationsEventArgs(int deviceID, List<UserInformation> userInformations, bool overWrite)
        {
            // This class names the property deviceID in lower case, where every other args type
            // uses DeviceID; handlers must read it by that name.
            this.deviceID = deviceID;
            // The list is stored by reference under the singular name UserInformation, so adding
            // or removing items changes the caller's list.
            this.UserInformation = userInformations;
            this.OverWrite = overWrite;
        }

        public int deviceID { get; private set; }

        public List<UserInformation> UserInformation { get; private set; }

        public bool OverWrite { get; private set; }
        /// <summary>
        /// Stays null until a handler sets it; unlike the single add, this result is an array.
        /// </summary>
        public DeviceErrorType[] ReturnValue { get; set; }
    }

    public class OnSetIDLengthEventArgs : HostOperationEventArgs
    {
        public OnSetIDLengthEventArgs(int deviceID, byte length)
        {
            this.DeviceID = deviceID;
            this.Length = length;
        }

        public int DeviceID { get; private set; }
        public byte Length { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnSetTimeGapEventArgs : HostOperationEventArgs
    {
        /// <summary>
        /// GapWidth is kept as given; the byte type is its only bound.
        /// </summary>
        public OnSetTimeGapEventArgs(int deviceID, byte gapWidth)
        {
            this.DeviceID = deviceID;
            this.GapWidth = gapWidth;
        }

        public int DeviceID { get; private set; }
        public byte GapWidth { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnGetUserInformationsEventArgs : HostOperationEventArgs
    {
        public OnGetUserInformationsEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }
        /// <summary>
        /// Stays null until a handler sets it, so an empty list and a null list remain distinct.
        /// </summary>
        public List<UserInformation> UserInformations { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }
    public class OnGetUserInformationEventArgs : HostOperationEventArgs
    {
        public OnGetUserInformationEventArgs(int deviceID, int userID)
        {
            this.DeviceID = deviceID;
            this.UserID = userID;
        }

        public int UserID { get; private set; }
        public int DeviceID { get; private set; }
        public UserInformation UserInformation { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }
    /// <summary>
    /// Same shape as OnGetUserInformationsEventArgs; only the type name tells the two operations
    /// apart.
    /// </summary>
    public class OnGetUserSummaryInformationsEventArgs : HostOperationEventArgs
    {
        public OnGetUserSummaryInformationsEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }
        public List<UserInformation> UserInformations { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnUserExistsEventArgs : HostOperationEventArgs
    {
        public OnUserExistsEventArgs(int deviceID, int userID)
        {
            this.DeviceID = deviceID;
            this.UserID = userID;
        }

        public int UserID { get; private set; }
        public int DeviceID { get; private set; }
        /// <summary>
        /// Starts false, so an unset answer reads as the user being absent with ReturnValue
        /// Success.
        /// </summary>
        public bool UserExists { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnDeleteUserEventArgs : HostOperationEventArgs
    {
        public OnDeleteUserEventArgs(int deviceID, int userID)
        {
            this.DeviceID = deviceID;
            this.UserID = userID;
        }

        public int DeviceID { get; private set; }
        public int UserID { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }
    public class OnDeleteUsersEventArgs : HostOperationEventArgs
    {
        public OnDeleteUsersEventArgs(int deviceID, int[] userIDs)
        {
            this.DeviceID = deviceID;
            // The array is kept by reference and may be null; the constructor does not check it.
            this.UserIDs = userIDs;
        }

        public int DeviceID { get; private set; }
        public int[] UserIDs { get; private set; }
        public DeviceErrorType[] ReturnValue { get; set; }
    }
    /// <summary>
    /// Takes only the device ID; the call carries no user list.
    /// </summary>
    public class OnDeleteAllUsersEventArgs : HostOperationEventArgs
    {
        public OnDeleteAllUsersEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }

        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnAddUserInformationEventArgs : HostOperationEventArgs
    {
        public OnAddUserInformationEventArgs(int deviceID, UserInformation userInformation, bool overwrite)
        {
            this.DeviceID = deviceID;
            this.UserInformation = userInformation;
            // Overwrite is spelled with a lower-case w here but OverWrite in the bulk args; code
            // must use each name as it stands.
            this.Overwrite = overwrite;
        }

        public int DeviceID { get; private set; }

        public UserInformation UserInformation { get; private set; }

        public bool Overwrite { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }
}
