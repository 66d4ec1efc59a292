/*
 * Describes one device model to the plug-in host: which identification modes and credential types
 * it reports, how raw card data is trimmed, and how a host-side IdentificationMode becomes the
 * device's AuthType. The list from GetSupportedIdentificationMode and the switch in
 * ConvertIdentificationMode go together. Every mode the list reports has its own case in the
 * switch, and the switch also accepts further modes that the list does not report. Concrete
 * subclasses add the plug-in identity and, where needed, a template format.
 */
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using System.Collections.Generic;
using System.Linq;
namespace Minolin.DeviceConsole.PlugIn.AC
{
    /// <summary>
    /// Category numbers 0 to 2 pair a display name with the identification types it groups. The
    /// last one covers both Union generations, matching the two Union entries returned by
    /// GetSupportedIdentificationTypes.
    /// </summary>
    [PlugIn("AC7000")]
    [Category(0, "Password", DeviceIdentificationType.Password)]
    [Category(1, "Card", DeviceIdentificationType.Card)]
    [Category(2, "VirdiCompatible", DeviceIdentificationType.Union_Gen3, DeviceIdentificationType.Union_Gen4)]
    public abstract class AC7000 : ACSeries
    {
        /// <summary>
        /// Builds a new list on every call, so callers get their own copy to change. Its 19 entries
        /// come in a fixed order, and the method always returns Result.Ok.
        /// </summary>
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();
            modes.Add(IdentificationMode.Password);
            modes.Add(IdentificationMode.Fingerprint);
            modes.Add(IdentificationMode.Card);
            modes.Add(IdentificationMode.FingerprintOrCard);
            modes.Add(IdentificationMode.Fingerprint1N);
            modes.Add(IdentificationMode.Fingerprint11);
            modes.Add(IdentificationMode.FingerprintAndCard);
            modes.Add(IdentificationMode.Fingerprint11AndCard);
            modes.Add(IdentificationMode.Fingerprint11AndPassword);
            modes.Add(IdentificationMode.Fingerprint11OrCard);
            modes.Add(IdentificationMode.Fingerprint11OrPassword);
            modes.Add(IdentificationMode.Fingerprint1NAndCardAndPassword);
            modes.Add(IdentificationMode.Fingerprint11OrCardAndPassword);
            modes.Add(IdentificationMode.Fingerprint1NAndCard);
            modes.Add(IdentificationMode.Fingerprint1NAndPassword);

            modes.Add(IdentificationMode.Fingerprint1NAnd11);

            modes.Add(IdentificationMode.Fingerprint1NAndPasswordAnd11);
            modes.Add(IdentificationMode.Fingerprint1NOrCard);

            modes.Add(IdentificationMode.Fingerprint1NAndCardAnd11);
            return Result.Ok;
        }
        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            // Only these four types are reported, in this order, and the call always returns
            // Result.Ok.
            types = new List<DeviceIdentificationType>() { DeviceIdentificationType.Card, DeviceIdentificationType.Password, DeviceIdentificationType.Union_Gen3, DeviceIdentificationType.Union_Gen4 };
            return Result.Ok;
        }

        /// <summary>
        /// Keeps at most the first 10 bytes of the card data. A 16-byte read yields its first 10
        /// bytes, while an input of 10 bytes or fewer is copied through whole, so shorter data is
        /// never padded.
        /// </summary>
        internal override byte[] ProcessCard(byte[] p)
        {
            return p.Take(10).ToArray();
        }

        /// <summary>
        /// Maps a mode through one flat switch in which several modes share an AuthType. For
        /// example, FingerprintAndCard, Fingerprint11OrPassword, Fingerprint11OrCardOrPassword and
        /// FingerprintOrProximity_FingerprintOrCard all give TYPE_FINGERPRINTANDCARD.
        /// </summary>
        protected override AuthType ConvertIdentificationMode(IdentificationMode typeID, out UserProperty userProperty)
        {
            // Set once before the switch and never changed, so every mode, including unmapped
            // ones, comes back with UserProperty.Normal.
            userProperty = UserProperty.Normal;

            switch (typeID)
            {
                case IdentificationMode.Password:
                    return AuthType.TYPE_PASSWORD;
                case IdentificationMode.Fingerprint:
                    return AuthType.TYPE_FINGERPRINT;
                case IdentificationMode.Card:
                    return AuthType.TYPE_CARD;
                case IdentificationMode.FingerprintOrCard:
                    return AuthType.TYPE_FINGERPRINTORCARD;
                // Fingerprint1NOrPassword is not in the supported list but still maps here, so a
                // caller passing it gets the same AuthType as Fingerprint1N.
                case IdentificationMode.Fingerprint1N:
                case IdentificationMode.Fingerprint1NOrPassword:
                    return AuthType.TYPE_CARD_TO_FINGERPRINTORCARD;
                case IdentificationMode.Fingerprint11:
                case IdentificationMode.Fingerprint11OrFingerprint11:
                    return AuthType.TYPE_DUALCARDAUTHENTICATION;
                case IdentificationMode.Fingerprint11OrPassword:
                    return AuthType.TYPE_FINGERPRINTANDCARD;
                case IdentificationMode.Fingerprint11OrCardOrPassword:
                    return AuthType.TYPE_FINGERPRINTANDCARD;
                case IdentificationMode.FingerprintOrProximity_FingerprintOrCard:
                    return AuthType.TYPE_FINGERPRINTANDCARD;
                case IdentificationMode.FingerprintAndCard:
                    return AuthType.TYPE_FINGERPRINTANDCARD;
                case IdentificationMode.Fingerprint11AndFingerprint11:
                case IdentificationMode.FingerprintAndFingerprint:
                    return AuthType.TYPE_MULTIEVENT;
                case IdentificationMode.Fingerprint11AndCard:
                    return AuthType.TYPE_FP11ANDCARD;
                case IdentificationMode.Fingerprint11AndPassword:
                    return AuthType.TYPE_FP11ANDPASSWORD;
                case IdentificationMode.Fingerprint1NAndPassword:
                case IdentificationMode.FingerprintOrProximity_FingerprintAndFingerprint:
                    return AuthType.TYPE_CARD_TO_PWD;
                case IdentificationMode.Fingerprint1NAndCard:
                    return AuthType.TYPE_FP_CARD_ONE;
                case IdentificationMode.FingerprintOrProximity_FingerprintAndCard:
                case IdentificationMode.Fingerprint11Or1NAndCard:
                    return AuthType.TYPE_MULTICARDAUTHENTICATION;
                case IdentificationMode.FingerprintOrProximity:
                case IdentificationMode.Fingerprint11OrFingerprint11OrCard:
                case IdentificationMode.FingerprintOrProximity_FingerprintAndPassword:
                case IdentificationMode.FingerprintAndFingerprintAndCard:
                case IdentificationMode.Fingerprint1NAndPasswordAnd11:
                    return AuthType.TYPE_FINGERPRINT_PWD_FP;
                case IdentificationMode.Fingerprint11OrFingerprint11Or1N:
                case IdentificationMode.FingerprintAndFingerprintOrProximity:
                    return AuthType.TYPE_FINGERPRINTANDCARD_11;
                case IdentificationMode.Fingerprint1NAnd11:
                    return AuthType.TYPE_1N_AND_11;
                case IdentificationMode.Fingerprint1NOrFingerprint11:
                case IdentificationMode.FingerprintOrProximity_FingerprintAndCardOrPassword:
                    return AuthType.TYPE_FP11ANDCARD;
                case IdentificationMode.Fingerprint1NOrCard:
                    return AuthType.TYPE_TYPE_11_OR_1N_AND_PWD;
                case IdentificationMode.Fingerprint11OrCard:
                    return AuthType.TYPE_FP_CARD;
                case IdentificationMode.Fingerprint11OrCardAndFingerprint11:
                    return AuthType.TYPE_11_OR_CARD_AND_11;
                case IdentificationMode.Fingerprint11OrCardAnd1N:
                    return AuthType.TYPE_11_OR_CARD_AND_11;
                case IdentificationMode.Fingerprint11OrCardAndPassword:
                case IdentificationMode.Fingerprint11OrCardOrFingerprint11AndPassword:
                    return AuthType.TYPE_FP_CARD_N_PWD;
                case IdentificationMode.Fingerprint1NAndCardAnd11:
                    return AuthType.TYPE_FINGERPRINT_CARD_FP;
                case IdentificationMode.Fingerprint1NAndCardAndPassword:
                    return AuthType.TYPE_FINGERPRINT_CARD_PWD;
                // Reached by any mode without a case above, including a value outside the enum.
                // The out parameter is still Normal at this point.
                default:
                    return AuthType.TYPE_NO;
            }
        }
    }
}
