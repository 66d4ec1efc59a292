// Stand-in for the enumerations of the maker's Tiara/Titan terminal API (MinolinTiara.Api): the
// values a terminal reports and the setting choices. Numbering is this stand-in's own.
using System;

namespace MinolinTiara.Api.Definition
{
    /// <summary>The readers a record was verified with, as flags.</summary>
    [Flags]
    public enum VerificationDevices
    {
        Unknown = 0,
        IdnentificationDevice = 1,
        Password = 2,
        ProximityCard = 4,
        WiegandCard = 8,
        Finger = 16,
        Face = 32,
        Fingerprint = 64,
        CardWithoutFingerprint = 128,
        Card = 256,
        CardAndFingerprint = 512,
        CardAndPassword = 1024,
    }

    /// <summary>The kind of a traffic record, from 1.</summary>
    public enum TrafficTypes
    {
        EmployeeAccepted = 1,
        EmployeeAcceptedDisregardAlert,
        EmployeeRejectedAccessRestrictions,
        EmployeeRejectedAccessRestrictionsDisregardAlert,
        EmployeeRejectedIdNotFoundOrInvalid,
        EmployeeRejectedIdNotFoundOrInvalidDisregardAlert,
        EmployeeRejectedIncompleteVerification,
        EmployeeRejectedIncompleteVerificationDisregardAlert,
        EmployeeRejectedVerificationFailed,
        EmployeeRejectedVerificationFailedDisregardAlert,
        EmployeeRejectedVerificationTimeout,
        EmployeeRejectedVerificationTimeoutDisregardAlert,
        TerminalFailure,
        TerminalFailureDisregardAlert,
        Intercom,
        IntercomDisregardAlert,
        Button,
        GuestDisplay,
        ProgrammingCardScanned,
        ProximityCardScanned,
        WiegandCardScanned,
        UnknownScanned,
    }

    public enum BackgroundImageTypes { Default, Custom }
    public enum ClockTypes { Analog, Digital }
    public enum CommunicationTypes { Lan, WiFi }
    public enum DateTypes { Gregorian, Shamsi }
    public enum DeviceAuthenticationModes { Identification, Verification }
    public enum ExternalReaderTypes { None, Wiegand, Proximity }
    public enum FingerprintTemplateTypes { Union, Iso500, Iso600 }
    public enum LanSettingTypes { Dhcp, Static }
    public enum Languages { English, Persian }
    public enum Qos { AtMostOnce, AtLeastOnce, ExactlyOnce }
    public enum RS232TrafficLogTypes { None, Send }
    public enum TrafficCameraDisplayTypes { None, Display }
    public enum Voices { Male, Female }
    public enum WifiSettingTypes { Dhcp, Static }
}
