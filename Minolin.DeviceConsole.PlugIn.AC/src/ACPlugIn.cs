/*
 * Declares the AC-series device plug-ins as classes derived from ACSeries, each tagged with
 * PlugIn, Category and sometimes PluginID attributes. Each class reports the identification modes
 * and identification types it supports, and translates an IdentificationMode into an AuthType
 * through a switch that always sets userProperty to UserProperty.Normal. The same mode can map to
 * different AuthType values in different classes: PasswordFP gives UserIDorPasswordandFP in AC1XXX
 * and AC6000 but UserIDandPassword in AC2XXX. AC6000 also trims raw card bytes before they go on,
 * and its three concrete subclasses differ only in attributes and template format.
 */
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.DeviceConsole.PlugIn.AC
{
    /// <summary>
    /// The one concrete, directly registered class in the first group. Its two Category attributes
    /// pair indices 1 and 0 with the Card and Password identification types, matching the two types
    /// that GetSupportedIdentificationTypes returns.
    /// </summary>
    [PlugIn("AC1XXX")]
    [PluginID("awz1EdslTPPlmRz4xcayUZch4YmIrBMPU8QDrSMExwBNMKFYv5/rmsa6ZK7iPnYlrT6hH4i6hrc+" +
        "iS5c4h8aXctFyvxMVes5LEtNS7RuFm1zcqOixSXk7i86UUFQvy5x")]
    [Category(1, "Card", new DeviceIdentificationType[] { DeviceIdentificationType.Card })]
    [Category(0, "Password", new DeviceIdentificationType[] { DeviceIdentificationType.Password })]
    public class AC1XXX : ACSeries
    {
        // Each of the four modes offered here maps to a non-None AuthType in
        // ConvertIdentificationMode below: CardPassword to UserIDandPassword, CardFP to
        // UserIDandFP, PasswordFP to UserIDorPasswordandFP and PasswordPasFP to Card.
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>()
            {
                IdentificationMode.CardPassword,
                IdentificationMode.CardFP,
                IdentificationMode.PasswordFP,
                IdentificationMode.PasswordPasFP
            };
            return Result.Successful;
        }

        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = new List<DeviceIdentificationType>()
            {
                DeviceIdentificationType.Card,
                DeviceIdentificationType.Password
            };
            return Result.Successful;
        }

        // Groups modes into four AuthType buckets. Every mode not named here falls to the default
        // and yields AuthType.None, so adding a mode to the supported list without adding a case
        // here leaves it mapped to None.
        protected override AuthType ConvertIdentificationMode(IdentificationMode typeID, out UserProperty userProperty)
        {
            // Out parameters must be assigned on every path, so the fixed value is set before the
            // switch can return.
            userProperty = UserProperty.Normal;
            switch (typeID)
            {
                case IdentificationMode.CardPassword:
                case IdentificationMode.FPCardPasswordAND:
                case IdentificationMode.PasswordFPCard:
                case IdentificationMode.FPOR:
                case IdentificationMode.FPOREr:
                case IdentificationMode.PasswordFPOROrPasswordPasFPOR:
                case IdentificationMode.CardFPOROrCardPasFPOR:
                case IdentificationMode.NotAssignedOrFPOROrPasCardFPOR:
                case IdentificationMode.FPOROrNotAssignedCardOR:
                    return AuthType.UserIDandPassword;
                case IdentificationMode.CardFP:
                case IdentificationMode.PasCard:
                case IdentificationMode.FPOrCardFPOR:
                case IdentificationMode.PasFP:
                case IdentificationMode.CardPasFPOROrFPCardPasswordOR:
                case IdentificationMode.PasFPCardFPOr:
                case IdentificationMode.PasswordFPORAndPasFPCardOR:
                case IdentificationMode.PasswordPasFPCardOrPasCardPasFPOR:
                case IdentificationMode.PasswordFPOROrNotAssignedPasFPCardOR:
                    return AuthType.UserIDandFP;
                case IdentificationMode.PasswordFP:
                case IdentificationMode.PasswordPasCard:
                case IdentificationMode.PasswordFPCardPassword:
                case IdentificationMode.CardOrNotAssignedCardOR:
                case IdentificationMode.NotAssignedPasFPCardOrFPPasCardFPOR:
                case IdentificationMode.CardOrNotAssignedFPOREr:
                case IdentificationMode.FPCardPasswordOR:
                    return AuthType.UserIDorPasswordandFP;
                case IdentificationMode.PasswordPasFP:
                case IdentificationMode.CardNotAssignedCardAND:
                case IdentificationMode.PasFPOrPasswordPasFPOR:
                case IdentificationMode.CardFPOROrCardNotAssignedCardOR:
                case IdentificationMode.FPCardCardAND:
                case IdentificationMode.CardOrFPCardFPOR:
                case IdentificationMode.PasswordFPOROrPasCardFPOR:
                case IdentificationMode.FPCardFPAND:
                case IdentificationMode.CardFPNotAssignedCardANDEr:
                case IdentificationMode.FPNotAssignedFPAND:
                    return AuthType.Card;
                // Catches IdentificationMode.None and every mode this class does not list.
                default:
                    return AuthType.None;
            }
        }
    }
    /// <summary>
    /// Abstract, so only derived types can be created. Unlike AC1XXX, it declares a single
    /// VirdiCompatible category, and none of its AuthType results overlap with AC1XXX's Card or
    /// UserIDandFP buckets.
    /// </summary>
    [PlugIn("AC2XXX")]
    [Category(2, "VirdiCompatible", new DeviceIdentificationType[] { DeviceIdentificationType.VirdiCompatible })]
    public abstract class AC2XXX : ACSeries
    {
        // Each mode added here maps to a different bucket below: CardPassword to
        // UserIDandPassword, CardPasFP to CardandPassword, FPCardPasswordAND to CardandFP and FPOR
        // to CardWithFPOrPasswordWithFP.
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();
            modes.Add(IdentificationMode.CardPassword);
            modes.Add(IdentificationMode.CardPasFP);
            modes.Add(IdentificationMode.FPCardPasswordAND);
            modes.Add(IdentificationMode.FPOR);

            return Result.Successful;
        }

        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = new List<DeviceIdentificationType>()
            {
                DeviceIdentificationType.Card,
                DeviceIdentificationType.VirdiCompatible
            };
            return Result.Successful;
        }

        // Unlike the other two classes, this switch has no default label. Unmatched modes leave
        // the switch and reach the return after it, which gives the same AuthType.None result.
        protected override AuthType ConvertIdentificationMode(IdentificationMode typeID, out UserProperty userProperty)
        {
            userProperty = UserProperty.Normal;
            switch (typeID)
            {
                case IdentificationMode.CardPassword:
                case IdentificationMode.PasswordFP:
                case IdentificationMode.PasswordFPCard:
                case IdentificationMode.PasswordPasFP:
                case IdentificationMode.FPOREr:
                case IdentificationMode.CardOrNotAssignedCardOR:
                case IdentificationMode.NotAssignedPasFPCardOrFPPasCardFPOR:
                case IdentificationMode.CardFPOROrCardNotAssignedCardOR:
                case IdentificationMode.FPCardCardAND:
                case IdentificationMode.FPCardFPAND:
                    return AuthType.UserIDandPassword;
                case IdentificationMode.CardPasFP:
                case IdentificationMode.PasCard:
                case IdentificationMode.PasFP:
                case IdentificationMode.PasCardFPCardOr:
                case IdentificationMode.FPOrPasFPCardFPOr:
                case IdentificationMode.PasFPCardFPOr:
                case IdentificationMode.PasswordFPORAndPasFPCardOR:
                case IdentificationMode.PasswordPasFPCardOrPasCardPasFPOR:
                case IdentificationMode.PasswordFPOROrNotAssignedPasFPCardOR:
                    return AuthType.CardandPassword;
                case IdentificationMode.FPCardPasswordAND:
                case IdentificationMode.PasswordPasCard:
                case IdentificationMode.CardNotAssignedCardAND:
                case IdentificationMode.PasswordFPOROrPasswordPasFPOR:
                case IdentificationMode.FPOROrNotAssignedCardOR:
                case IdentificationMode.CardOrNotAssignedFPOREr:
                case IdentificationMode.CardFPNotAssignedCardANDEr:
                case IdentificationMode.FPNotAssignedFPAND:
                    return AuthType.CardandFP;

                case IdentificationMode.FPOR:
                case IdentificationMode.PasFPOrPasswordPasFPOR:
                case IdentificationMode.PasswordFPCardPassword:
                case IdentificationMode.CardFPOROrCardPasFPOR:
                case IdentificationMode.NotAssignedOrFPOROrPasCardFPOR:
                case IdentificationMode.CardOrFPCardFPOR:
                case IdentificationMode.FPCardPasswordOR:
                case IdentificationMode.PasswordFPOROrPasCardFPOR:
                    return AuthType.CardWithFPOrPasswordWithFP;
            }
            // Reached for IdentificationMode.None and for every mode without a case above.
            return AuthType.None;
        }

        // The protected constructor keeps construction limited to derived classes, matching the
        // abstract modifier.
        protected AC2XXX()
        {
        }
    }

    /// <summary>
    /// Carries categories but no PlugIn attribute of its own. The concrete subclasses below supply
    /// PlugIn, PluginID and an extra category, and they reuse this class's modes, mapping and card
    /// trimming.
    /// </summary>
    [Category(0, "Password", new DeviceIdentificationType[] { DeviceIdentificationType.Password })]
    [Category(1, "Card", new DeviceIdentificationType[] { DeviceIdentificationType.Card })]
    public abstract class AC6000 : ACSeries
    {
        // All eleven modes listed map to a non-None AuthType, and together they cover every one of
        // the ten non-None buckets in ConvertIdentificationMode. For example, PasFP gives FP and
        // PasFPOrPasswordPasFPOR gives SiteKey.
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();
            modes.Add(IdentificationMode.CardPassword);
            modes.Add(IdentificationMode.CardFP);
            modes.Add(IdentificationMode.CardPasFP);
            modes.Add(IdentificationMode.PasCard);
            modes.Add(IdentificationMode.PasFP);
            modes.Add(IdentificationMode.FPCardPasswordAND);
            modes.Add(IdentificationMode.FPOR);
            modes.Add(IdentificationMode.PasswordFP);
            modes.Add(IdentificationMode.PasswordPasFP);
            modes.Add(IdentificationMode.PasFPOrPasswordPasFPOR);
            modes.Add(IdentificationMode.PasswordPasCard);

            return Result.Successful;
        }

        // Returns three types, one more than the two Category attributes on this class declare.
        // The extra VirdiCompatible type matches the category each subclass adds.
        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = new List<DeviceIdentificationType>()
            {
                DeviceIdentificationType.Card,
                DeviceIdentificationType.Password,
                DeviceIdentificationType.VirdiCompatible
            };
            return Result.Successful;
        }

        // The widest mapping of the three classes, with ten result buckets.
        // Password-and-fingerprint modes such as PasCard give PasswordandFP, which the other
        // classes never return.
        protected override AuthType ConvertIdentificationMode(IdentificationMode typeID, out UserProperty userProperty)
        {
            userProperty = UserProperty.Normal;

            switch (typeID)
            {
                case IdentificationMode.CardPassword:
                case IdentificationMode.PasswordFPCard:
                case IdentificationMode.FPOREr:
                    return AuthType.UserIDandPassword;

                case IdentificationMode.CardFP:
                case IdentificationMode.FPOrCardFPOR:
                case IdentificationMode.CardPasFPOROrFPCardPasswordOR:
                    return AuthType.UserIDandFP;

                case IdentificationMode.CardPasFP:
                case IdentificationMode.PasCardFPCardOr:
                case IdentificationMode.FPOrPasFPCardFPOr:
                    return AuthType.CardandPassword;

                case IdentificationMode.PasswordFP:
                case IdentificationMode.CardOrNotAssignedCardOR:
                case IdentificationMode.NotAssignedPasFPCardOrFPPasCardFPOR:
                    return AuthType.UserIDorPasswordandFP;

                case IdentificationMode.FPCardPasswordAND:
                case IdentificationMode.PasswordPasCard:
                case IdentificationMode.CardNotAssignedCardAND:
                case IdentificationMode.PasswordFPOROrPasswordPasFPOR:
                case IdentificationMode.FPOROrNotAssignedCardOR:
                case IdentificationMode.CardOrNotAssignedFPOREr:
                    return AuthType.CardandFP;

                case IdentificationMode.PasswordPasFP:
                case IdentificationMode.CardFPOROrCardNotAssignedCardOR:
                case IdentificationMode.FPCardCardAND:
                case IdentificationMode.FPCardFPAND:
                    return AuthType.Card;

                case IdentificationMode.FPOR:
                case IdentificationMode.PasswordFPCardPassword:
                case IdentificationMode.CardFPOROrCardPasFPOR:
                case IdentificationMode.NotAssignedOrFPOROrPasCardFPOR:
                case IdentificationMode.FPCardPasswordOR:
                case IdentificationMode.PasswordFPOROrPasCardFPOR:
                case IdentificationMode.FPNotAssignedFPAND:
                    return AuthType.CardWithFPOrPasswordWithFP;

                case IdentificationMode.PasCard:
                case IdentificationMode.PasFPCardFPOr:
                case IdentificationMode.PasswordFPORAndPasFPCardOR:
                case IdentificationMode.PasswordPasFPCardOrPasCardPasFPOR:
                case IdentificationMode.PasswordFPOROrNotAssignedPasFPCardOR:
                    return AuthType.PasswordandFP;

                case IdentificationMode.PasFP:
                case IdentificationMode.CardFPNotAssignedCardANDEr:
                    return AuthType.FP;

                case IdentificationMode.PasFPOrPasswordPasFPOR:
                case IdentificationMode.CardOrFPCardFPOR:
                    return AuthType.SiteKey;

                // The explicit None case and the default share the same result.
                case IdentificationMode.None:
                default:
                    return AuthType.None;
            }
        }

        // Keeps the trailing part of the card bytes, at least eight long, where the length kept
        // equals the position of the first byte that is not the ASCII character '0'. A null input
        // is passed unchanged to the base implementation.
        internal override byte[] ProcessCard(byte[] dataCard)
        {
            if (dataCard != null)
            {
                // Starting at the full length means an all-'0' array keeps every byte.
                var nonZeroIndex = dataCard.Length;
                for (int i = 0; i < dataCard.Length; i++)
                {
                    // Compares against the character '0' (byte 0x30), not the zero byte, so this
                    // suits card numbers held as ASCII digits.
                    if (dataCard[i] != '0')
                    {
                        nonZeroIndex = i;
                        break;
                    }
                }

                // Raises the keep count to a floor of eight. For "0000001234", the first non-'0'
                // byte is at index 6, which is raised to 8, so "00001234" is kept.
                if (nonZeroIndex < 8)
                    nonZeroIndex = 8;

                // Reverse, Take and Reverse keep the last nonZeroIndex bytes in their original
                // order. Take returns the whole sequence when the count exceeds its length, so a
                // five-byte input with count 8 comes back whole, and an empty array comes back
                // empty.
                return dataCard.Reverse().Take(nonZeroIndex).Reverse().ToArray();
            }
            // Only reached when dataCard is null.
            return base.ProcessCard(dataCard);
        }
    }

    /// <summary>
    /// Inherits all AC6000 behaviour unchanged, including its TemplateFormat. It adds only its
    /// registration name, a category at index 2 and a PluginID.
    /// </summary>
    [PlugIn("AC6000UNION400")]
    [Category(2, "VirdiCompatible", new DeviceIdentificationType[] { DeviceIdentificationType.VirdiCompatible })]
    [PluginID("p6N9Joq4lM+//wUEUL5V80U4fAo//uKW4dIbw2SV8DpK0C1MDmX/CD2N7qi9lSOgsxnNELbglH5DmB8DTm" +
        "Kx+vEDIROoM3m0PeJ+ye2IdDMoAA/GH87GFRmxUQ+bC5W1QXtM5ny2rJ0=")]
    public class AC6000UNION400 : AC6000
    {
    }

    [PlugIn("AC6000ISO500")]
    [Category(6, "ISO19784-1:2005 500B", new DeviceIdentificationType[] { DeviceIdentificationType.VirdiCompatible })]
    [PluginID("xfl1eO56WEwGwq4To/+39yDK6EdDSEnlVCZMYmBF3V68RXELzbT66m9D3yLvOlDu629m8RTmxOcUHGASxbOjyy" +
        "TWxBTw6/S21ibYi0ZsIEHJ4VJ7yZE76eCtb2TVAcyqa8kYNoanFGM=")]
    public class AC6000ISO500 : AC6000
    {
        // Switches the inherited template format to ISO5. Everything else, including card
        // trimming, comes from AC6000.
        internal override TemplateFormat TemplateFormat => TemplateFormat.ISO5;
    }

    [PlugIn("AC6000ISO600")]
    [Category(7, "ISO19784-1:2005 600B", new DeviceIdentificationType[] { DeviceIdentificationType.VirdiCompatible })]
    [PluginID("xfl1eO56WEwGwq4To/+39yDK6EdDSEnlVCZMYmBF3V4pL+mKQ6TCZG9D3yLvOlDu629m8RTmxOcUHGASxb" +
        "OjyyTWxBTw6/S21ibYi0ZsIEHJ4VJ7yZE76eCtb2TVAcyqa8kYNoanFGM=")]
    public class AC6000ISO600 : AC6000
    {
        // Same as AC6000ISO500 except for the ISO6 format, the category index and the PluginID.
        internal override TemplateFormat TemplateFormat => TemplateFormat.ISO6;
    }
}
