/*
 * Carry IDeviceManager's volume, reader-state, ID-length and time-gap calls between each operation
 * and its event handlers. Set-style args take the value to apply in the constructor, behind a
 * private setter. Get-style args take only the device ID and expose settable result properties. A
 * get handler that sets nothing leaves 0 or false with ReturnValue Success, which reads the same
 * as a real answer.
 */
using Solmevel.ServiceModel;

namespace Minolin.Time.Device.Service
{
    /// <summary>
    /// The SoundVolume result starts at 0, the same value a device reporting volume 0 would give.
    /// </summary>
    public class OnGetSoundVolumeEventArgs : HostOperationEventArgs
    {
        public OnGetSoundVolumeEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }
        public int SoundVolume { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnSetSoundVolumeEventArgs : HostOperationEventArgs
    {
        /// <summary>
        /// The volume is stored as given; no range check happens here.
        /// </summary>
        public OnSetSoundVolumeEventArgs(int deviceID, int soundVolume)
        {
            this.DeviceID = deviceID;
            this.SoundVolume = soundVolume;
        }

        public int DeviceID { get; private set; }
        /// <summary>
        /// The setter is private here but public in the get args, where the volume is the result.
        /// </summary>
        public int SoundVolume { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnGetFaceDetectorStateEventArgs : HostOperationEventArgs
    {
        public OnGetFaceDetectorStateEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }
        /// <summary>
        /// State starts false until a handler sets it.
        /// </summary>
        public bool State { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    /// <summary>
    /// The requested state is fixed at construction; handlers can read it but not change it.
    /// </summary>
    public class OnSetFaceDetectorStateEventArgs : HostOperationEventArgs
    {
        public OnSetFaceDetectorStateEventArgs(int deviceID, bool state)
        {
            this.DeviceID = deviceID;
            this.State = state;
        }

        public int DeviceID { get; private set; }
        public bool State { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    /// <summary>
    /// Same shape as the face-detector pair above, for the card reader.
    /// </summary>
    public class OnGetCardReaderStateEventArgs : HostOperationEventArgs
    {
        public OnGetCardReaderStateEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }
        public bool State { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnSetCardReaderStateEventArgs : HostOperationEventArgs
    {
        public OnSetCardReaderStateEventArgs(int deviceID, bool state)
        {
            this.DeviceID = deviceID;
            this.State = state;
        }

        public int DeviceID { get; private set; }
        public bool State { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    /// <summary>
    /// Same shape again, for the fingerprint reader.
    /// </summary>
    public class OnGetFingerprintReaderStateEventArgs : HostOperationEventArgs
    {
        public OnGetFingerprintReaderStateEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }
        public bool State { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    public class OnSetFingerprintReaderStateEventArgs : HostOperationEventArgs
    {
        public OnSetFingerprintReaderStateEventArgs(int deviceID, bool state)
        {
            this.DeviceID = deviceID;
            this.State = state;
        }

        public int DeviceID { get; private set; }
        public bool State { get; private set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    /// <summary>
    /// Length is a byte result, 0 to 255; its set counterpart, OnSetIDLengthEventArgs, is in
    /// OnSetDateTimeEventArgs.cs.
    /// </summary>
    public class OnGetIDLengthEventArgs : HostOperationEventArgs
    {
        public OnGetIDLengthEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }
        public byte Length { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }

    /// <summary>
    /// GapWidth is a byte result too; OnSetTimeGapEventArgs sits beside OnSetIDLengthEventArgs.
    /// </summary>
    public class OnGetTimeGapEventArgs : HostOperationEventArgs
    {
        public OnGetTimeGapEventArgs(int deviceID)
        {
            this.DeviceID = deviceID;
        }

        public int DeviceID { get; private set; }
        public byte GapWidth { get; set; }
        public DeviceErrorType ReturnValue { get; set; }
    }
}
