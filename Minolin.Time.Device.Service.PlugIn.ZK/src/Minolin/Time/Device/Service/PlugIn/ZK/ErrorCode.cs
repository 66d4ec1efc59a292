using System;

namespace Minolin.Time.Device.Service.PlugIn.ZK
{
    /// <summary>
    /// Result codes returned by the terminal SDK; negative values are failures, 1 is success and 0
    /// means no data or a repeated record.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// Fails due to incorrect parameter or network fail.
        /// </summary>
        Failed = -100,
        /// <summary>
        /// Incorrect value length.
        /// </summary>
        IncorrectLength = -10,
        /// <summary>
        /// Cannot connect to device.
        /// </summary>
        UnableToConnect = -7,
        /// <summary>
        /// Incorrect password.
        /// </summary>
        IncorrectPassword = -6,
        /// <summary>
        /// Already exists.
        /// </summary>
        AlreadyExists = -5,
        /// <summary>
        /// Not enough space.
        /// </summary>
        NotEnoughSpace = -4,
        /// <summary>
        /// Size error reported by the SDK; kept distinct from IncorrectLength (-10) and
        /// NotEnoughSpace (-4).
        /// </summary>
        SizeError = -3,
        /// <summary>
        /// Error reading file.
        /// </summary>
        FileError = -2,
        /// <summary>
        /// SDK error.
        /// </summary>
        SdkError = -1,
        /// <summary>
        /// No data or repeated.
        /// </summary>
        NoDataAvailable = 0,
        /// <summary>
        /// Success.
        /// </summary>
        Sucesss = 1,
        /// <summary>
        /// Incorrect parameter.
        /// </summary>
        IncorrectParameter = 4,
        /// <summary>
        /// Buffer error.
        /// </summary>
        BufferError = 101
    }


    /// <summary>
    /// Verification modes in SDK order; members have no explicit values, so each one's number is
    /// its position, and reordering or inserting changes the meaning of every later member.
    /// </summary>
    public enum VerifyMode
    {
        /// <summary>
        /// Fingeprint or Password or Card.
        /// </summary>
        FingerprintOrPasswordOrCard,
        /// <summary>
        /// Fingeprint.
        /// </summary>
        Fingerprint,
        /// <summary>
        /// Pin.
        /// </summary>
        Pin,
        /// <summary>
        /// Password.
        /// </summary>
        Password,
        /// <summary>
        /// Card.
        /// </summary>
        Card,
        /// <summary>
        /// From here on each member combines the basic methods above; names ending in a single
        /// method joined by "And" require all parts to pass.
        /// </summary>
        FingerprintAndCard,
        FingerprintOrPassword,
        FingerprintOrCard,
        PasswordOrCard,
        PinAndFingerprint,
        FingerprintAndPassword,
        PasswordAndCard,
        FingerprintAndPasswordAndCard,
        PinAndFingerprintAndPassword,
        FingerprintAndCardOrPin,
        Face,
        FaceAndFingerprint,
        FaceAndPassword,
        FaceAndCard,
        FaceAndFingerprintAndCard,
        FaceAndFingerprintAndPassword
    }
}
