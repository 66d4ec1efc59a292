/*
 * Lists the verification methods an attendance record can report, numbered without gaps from 0x00
 * to 0x14. Or in a name joins alternatives and And joins factors that are all required.
 */
using System.Runtime.Serialization;

namespace Minolin.ZK.DeviceManager.Client.Common.Ipc
{
    [DataContract(Namespace = "http://www.devices.example/zk/client/definition")]
    public enum VerifyMode
    {
        /// <summary>
        /// Zero accepts any single one of fingerprint, password or card.
        /// </summary>
        [EnumMember]
        FingerprintOrPasswordOrCard = 0x00,
        [EnumMember]
        Fingerprint = 0x01,
        [EnumMember]
        Pin = 0x02,
        [EnumMember]
        Password = 0x03,
        [EnumMember]
        Card = 0x04,
        [EnumMember]
        FingerprintAndCard = 0x05,
        [EnumMember]
        FingerprintOrPassword = 0x06,
        [EnumMember]
        FingerprintOrCard = 0x07,
        [EnumMember]
        PasswordOrCard = 0x08,
        [EnumMember]
        PinAndFingerprint = 0x09,
        [EnumMember]
        FingerprintAndPassword = 0x0A,
        [EnumMember]
        PasswordAndCard = 0x0B,
        [EnumMember]
        FingerprintAndPasswordAndCard = 0x0C,
        [EnumMember]
        PinAndFingerprintAndPassword = 0x0D,
        /// <summary>
        /// The name does not show how And and Or group here.
        /// </summary>
        [EnumMember]
        FingerprintAndCardOrPin = 0x0E,
        /// <summary>
        /// From 0x0F onward the modes add face, alone or combined with fingerprint, password or
        /// card.
        /// </summary>
        [EnumMember]
        Face = 0x0F,
        [EnumMember]
        FaceAndFingerprint = 0x10,
        [EnumMember]
        FaceAndPassword = 0x11,
        [EnumMember]
        FaceAndCard = 0x12,
        [EnumMember]
        FaceAndFingerprintAndCard = 0x13,
        [EnumMember]
        FaceAndFingerprintAndPassword = 0x14,
    }
}
