/*
 * Adapts one terminal model to the plug-in host. It reports which identification modes and types
 * the model accepts. It converts between the host's IdentificationMode values and the device's
 * AuthType values in both directions, and it writes an Employee to the terminal. SetEmployee walks
 * the employee's identification entries and builds card, password, fingerprint and walk-through
 * records inside one unmanaged memory scope. It then fills in the name, ID, property flags, access
 * authority and picture, and sends the user through DoWork. GetWalkThroue produces walk-through
 * bytes in the same trailing layout that SetEmployee splits apart, so the two must change
 * together.
 */
using Solmevel;
using Solmevel.PlugInManagement;

using Minolin.DeviceConsole.Service.PlugIn;

using Minolin.Utility.Fingerprint.Union;

using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using System.Drawing;
using System.Text;

namespace Minolin.DeviceConsole.PlugIn.AC
{
    /// <summary>
    /// Each Category pairs an index and label with a DeviceIdentificationType. Index 2, labelled
    /// VirdiCompatible, is bound to FingerPrint. The four types used here are the same four
    /// returned by GetSupportedIdentificationTypes.
    /// </summary>
    [Category(0, "Password", DeviceIdentificationType.Password)]
    [Category(1, "Card", DeviceIdentificationType.Card)]
    [Category(2, "VirdiCompatible", DeviceIdentificationType.FingerPrint)]
    [Category(10, "VirdiWalkThroue", DeviceIdentificationType.VirdiWalkThroue)]
    [PlugIn("BioXPro2")]
    [PluginID("vroiH8/miZsgFBsV6HD3oH/qAmtvYKOVBalG7GVUBhG9fAqrHN7/EgwR0KpZx3c+xru7o7h/WZw8Un7vwx5hHsLcFfnOXO4IV1QJGwJfrmYSUu1Q25iOVVyLqibiW4I2O27OsKrYxd4=")]

    public class BioXPro2 : ACSeries
    {
        /// <summary>
        /// Fills a fixed list of nineteen modes and always returns Success.
        /// ConvertIdentificationMode and ConvertAuthType also handle modes outside this list, such
        /// as WalkThroueOrFP and AllTheTime.
        /// </summary>
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();

            modes.Add(IdentificationMode.FP);
            modes.Add(IdentificationMode.RF);
            modes.Add(IdentificationMode.FpOrRf);
            modes.Add(IdentificationMode.FpOrPw);
            modes.Add(IdentificationMode.FpAndPw);
            modes.Add(IdentificationMode.FpOrRfOrPw);
            modes.Add(IdentificationMode.FpAndRf);
            modes.Add(IdentificationMode.RfAndPw);
            modes.Add(IdentificationMode.FpAndRfOrPw);
            modes.Add(IdentificationMode.FpOrRfAndPw);
            modes.Add(IdentificationMode.FaceOrRF);
            modes.Add(IdentificationMode.Default);
            modes.Add(IdentificationMode.FingerPrintOrFace);
            modes.Add(IdentificationMode.FaceAndPwOrRf);
            modes.Add(IdentificationMode.RfAndPwOrFp);
            modes.Add(IdentificationMode.WalkThroueOrFaceOrPw);
            modes.Add(IdentificationMode.FaceOrWT);
            modes.Add(IdentificationMode.WalkThroue);
            modes.Add(IdentificationMode.RfOrPwOrQRCode);

            return Result.Success;
        }

        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            // These four types are the ones SetEmployee turns into credential data. An entry of
            // type VirdiCompatible is skipped there.
            types = new List<DeviceIdentificationType> { DeviceIdentificationType.Card, DeviceIdentificationType.Password, DeviceIdentificationType.FingerPrint, DeviceIdentificationType.VirdiWalkThroue };

            return Result.Success;
        }

        /// <summary>
        /// Maps a host mode to the AuthType stored on the terminal, and the out property is always
        /// 0. Several modes share one AuthType: FpAndRf, FaceOrRF, FaceOrPW and FaceAndPw all give
        /// CardAndFp. For that reason ConvertAuthType cannot recover the original mode from the
        /// result. Any mode not listed falls through to Undefined.
        /// </summary>
        protected override AuthType ConvertIdentificationMode(IdentificationMode typeID, out UserProperty property)
        {
            property = 0;

            switch(typeID)
            {
            case IdentificationMode.FP:
                return AuthType.FingerPrint;

            case IdentificationMode.RF:
                return AuthType.Card;

            case IdentificationMode.FpOrRf:
                return AuthType.FpOrCard;

            case IdentificationMode.FpOrPw:
                return AuthType.PwOrFp;

            case IdentificationMode.FpAndRfOrPw:
                return AuthType.PwOrFaceOrFp;

            case IdentificationMode.FpAndRf:
                return AuthType.CardAndFp;

            case IdentificationMode.WalkThroueOrFP:
                return AuthType.FingerPrintOrFace;

            case IdentificationMode.FpOrRfAndPw:
                return AuthType.CardPwAndFp;

            case IdentificationMode.RfAndPw:
                return AuthType.CardAndPw;

            case IdentificationMode.FaceOrCard:
            case IdentificationMode.Thermograghy:
                return AuthType.FaceAndCard;

            case IdentificationMode.FpAndPw:
            case IdentificationMode.FpAndPwAndRF:
                return AuthType.FpAndPw;

            case IdentificationMode.WalkThroueOrRF:
            case IdentificationMode.FaceOrPwOrRf:
                return AuthType.CardOrFpOrFace;

            case IdentificationMode.FpOrRfOrPw:
            case IdentificationMode.FaceAndPwOrFpOrRf:
                return AuthType.CardOrPwOrFp;

            case IdentificationMode.QRCodeAndPw:
                return AuthType.CardAndFaceOrPw;

            case IdentificationMode.WalkThroueOrPw:
            case IdentificationMode.FaceOrWT:
            case IdentificationMode.FpOrWT:
            case IdentificationMode.SecureModeAuth:
            case IdentificationMode.Hybrid:
                return AuthType.FpOrPwOrCardOrFace;

            case IdentificationMode.FaceOrFP:
            case IdentificationMode.FaceOrFpOrRf:
                return AuthType.CardAndFaceOrFp;

            case IdentificationMode.FaceOrRF:
                return AuthType.CardAndFp;

            case IdentificationMode.FaceOrPW:
                return AuthType.CardAndFp;

            // ConvertAuthType turns UseDeviceSetting back into a mode by inspecting the user's
            // property flags rather than returning Default.
            case IdentificationMode.Default:
                return AuthType.UseDeviceSetting;

            case IdentificationMode.PalmVeinOrRf:
            case IdentificationMode.PalmVeinOrRfOrPw:
                return AuthType.CardAndPw;

            case IdentificationMode.FaceAndPw:
                return AuthType.CardAndFp;

            case IdentificationMode.FingerPrintOrFace:
                return AuthType.FingerPrintOrFace;

            case IdentificationMode.RfOrCardEncrpted:
                return AuthType.CardAndFaceOrPw;

            case IdentificationMode.FaceAndPwOrRf:
                return AuthType.FaceAndFpOrCard;

            case IdentificationMode.WalkThroue:
                return AuthType.FaceOrCardOrPw;

            case IdentificationMode.RfAndPwOrFp:
            case IdentificationMode.Bus:
                return AuthType.PwOrFaceAndFpAndCard;

            case IdentificationMode.WalkThroueOrFaceOrPw:
                return AuthType.FpOrPwIdVisOrCardVis;

            case IdentificationMode.RfOrPwOrQRCode:
                return AuthType.CardOrPwOrQr;
            }
            return AuthType.Undefined;
        }

        /// <summary>
        /// Requires authData to hold a value, since .Value on an empty nullable throws
        /// InvalidOperationException. Returns null with ID 0 when there is no walk-through or no
        /// info; otherwise ID is 1.
        /// </summary>
        protected override byte[] GetWalkThroue(UserAuthData? authData, out uint ID)
        {
            var wt = authData.Value.GeWalkThrough();
            if (wt != null)
            {
                var info = wt.Value.GetWalkThroughInfo();
                if (info != null)
                {
                    var data = info.Value.GetBytes();
                    // The layout is the info bytes, then a 4-byte zero in the user ID slot, then
                    // the 4-byte type, both written by BitConverter in machine byte order. A
                    // 100-byte info gives 108 bytes, with the type at offsets 104 to 107, which
                    // matches the offsets SetEmployee reads from the end.
                    using (var stream = new MemoryStream(data.Length + 4 * 2))
                    {
                        stream.Write(data, 0, data.Length);
                        stream.Write(BitConverter.GetBytes(0), 0, 4);
                        stream.Write(BitConverter.GetBytes((uint)info.Value.Type), 0, 4);

                        ID = 1;
                        return stream.ToArray();
                    }
                }
            }

            ID = 0;
            return null;
        }

        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            // Returns before allocating any unmanaged data when the terminal is not connected.
            if (ConnectionState != Solmevel.PlugInManagement.ConnectionState.Connected)
                return Result.FailureUnReachableDevice;

            var userData = new UserData();
            var userAuthData = new UserAuthData();
            // Collects one flag per kind of credential found, OR-ed together so that several
            // entries combine.
            UserProperty property = 0;
            // Every unmanaged value below is allocated with this scope, and the terminal call runs
            // inside the block, before the scope is disposed.
            using (var scope = UnmanegedMemoryScope.Begin())
            {
                // Each entry is handled by its type. A type with no case here is ignored.
                foreach (var identification in employee.IdentificationInfos)
                {
                    switch (identification.IdentificationType)
                    {
                    case DeviceIdentificationType.Password:
                        {
                            var password = new UnmanagedData();
                            password.SetBytes(identification.IdentificationData, scope);
                            userAuthData.SetPassword(password, scope);
                            property |= UserProperty.HavePW;
                            break;
                        }

                    case DeviceIdentificationType.Card:
                        {
                            // The stored bytes can hold several cards. Each card is passed through
                            // ProcessCard before being wrapped, and all of them go into one
                            // CardData.
                            var cards = identification.IdentificationData.ConvertCardsFromBinaryBytes().Select(n =>
                            {
                                var card = new UnmanagedData();
                                card.SetBytes(ProcessCard(n), scope);
                                return card;
                            }).ToArray();
                            var cardData = new CardData();
                            cardData.SetCardIDs(cards, scope);
                            userAuthData.SetCardIDs(cardData, scope);
                            property |= UserProperty.HaveCard;
                            break;
                        }

                    case DeviceIdentificationType.FingerPrint:
                        {
                            var data = new FingerData();
                            // The fingerprint record uses a zeroed 10-byte duress array, no
                            // similar-finger check and the default security level. UCBioApi
                            // converts the stored template to export format.
                            data.DuressFinger = new byte[10];
                            data.IsCheckSimilarFinger = false;
                            data.SecurityLevel = SecurityLevel.Default;
                            data.SetExportData(UCBioApi.ConvertToExportData(identification.IdentificationData, scope), scope);
                            userAuthData.SetFingerData(data, scope);
                            property |= UserProperty.HaveFP;
                            break;
                        }

                    case DeviceIdentificationType.VirdiWalkThroue:
                        {
                            var info = new WalkThroughInfo();
                            // Splits the stored bytes from the end: all but the last 8 bytes are
                            // the info payload, followed by a 4-byte user ID and a 4-byte type.
                            // For 108 bytes, the payload is bytes 0 to 99, the user ID is bytes
                            // 100 to 103 and the type is bytes 104 to 107. Data shorter than 8
                            // bytes gives a negative offset, and BitConverter throws.
                            info.SetBytes(identification.IdentificationData.Take(identification.IdentificationData.Length - 8).ToArray(), scope);
                            info.UserID = BitConverter.ToUInt32(identification.IdentificationData, identification.IdentificationData.Length - 8);
                            info.Type = (WalkThroughType)BitConverter.ToUInt32(identification.IdentificationData, identification.IdentificationData.Length - 4);
                            var data = new WalkThroughData();
                            data.SetWalkThroughInfo(info, scope);

                            userAuthData.SetWalkThrough(data, scope);
                            // A walk-through entry adds the face flag and also marks the user as a
                            // walk-through user through AccessFlag and PropertyEx.
                            property |= UserProperty.HaveFace;

                            userData.UserInfo.AccessFlag = AccessFlag.WalkThrough;
                            userData.UserInfo.PropertyEx = UserPropertyEx.IsFaceWalkThroueUser;
                            break;
                        }

                    case DeviceIdentificationType.VirdiCompatible:
                        break;
                    }
                }

                // HaveFace is added for every employee, whatever entries were found.
                property |= UserProperty.HaveFace;
                UnmanagedData userName = new UnmanagedData();
                string s = employee.FullName;
                // The name is encoded with code page 1256 and cut to at most 16 bytes, and a null
                // name gives an empty array. For example, a 20-byte encoded name keeps its first
                // 16 bytes.
                Encoding encoding = Encoding.GetEncoding(1256);
                byte[] bf = s != null ? encoding.GetBytes(s) : new byte[] { };
                if (bf.Length > 16)
                {
                    byte[] data = new byte[16];
                    Array.Copy(bf, data, 16);
                    userName.SetBytes(data, scope);
                }
                else
                    userName.SetBytes(bf, scope);
                userData.UserInfo.SetUserName(userName, scope);

                if (employee.IsAdmin)
                    property |= UserProperty.AdminUsr;

                userData.UserInfo.UserID = (uint)employee.EmployeeCode;
                userData.UserInfo.Property = property;
                // The AuthType comes from the employee's mode. The out property is discarded,
                // since ConvertIdentificationMode always sets it to 0.
                userData.UserInfo.AuthType = ConvertIdentificationMode(employee.IdentificationType, out var property1);

                userData.SetAuthData(userAuthData, scope);
                // Access authority gets a default AccessDate and a 4-byte zero access group. The
                // unique ID is set from an empty UnmanagedData.
                var accessAuthority = new AccessAuthority();
                accessAuthority.SetAccessDate(new AccessDate(), scope);
                var unmanagedData = new UnmanagedData();
                unmanagedData.SetBytes(new byte[] { 00, 0, 0, 0 }, scope);
                accessAuthority.SetAccessGroup(unmanagedData, scope);
                userData.UserInfo.SetAccessAuthority(accessAuthority, scope);
                userData.UserInfo.SetUniqueID(new UnmanagedData(), scope);

                if (employee.ImageData != null)
                {
                    PictureData pictureData = new PictureData();
                    MemoryStream stream = new MemoryStream(employee.ImageData);
                    Image img = Image.FromStream(stream);
                    // Pictures wider than 320, taller than 240 or over 6500 bytes are stretched to
                    // 160 by 120, converted to 16-bit RGB555 and saved as JPEG, without keeping
                    // the aspect ratio. Other pictures pass through unchanged. A 640 by 480 photo
                    // becomes 160 by 120, while a 300 by 200 image of 5000 bytes is sent as is.
                    if (img.Width > 320 || img.Height > 240 || employee.ImageData.Length > 6500)
                    {
                        MemoryStream stream1 = new MemoryStream();
                        Bitmap bit = new Bitmap(img, new Size(160, 120));
                        bit = bit.Clone(new Rectangle(0, 0, 160, 120), System.Drawing.Imaging.PixelFormat.Format16bppRgb555);
                        bit.Save(stream1, System.Drawing.Imaging.ImageFormat.Jpeg);
                        pictureData.SetData(stream1.ToArray(), scope);
                    }
                    else
                        pictureData.SetData(employee.ImageData, scope);
                    userData.SetPictureData(pictureData, scope);
                }
                // AllTheTime replaces the whole property set with HaveFace alone, which drops the
                // credential and admin flags set above.
                if (employee.IdentificationType == IdentificationMode.AllTheTime)
                    userData.UserInfo.Property = UserProperty.HaveFace;
                // For a non-inclusive employee, AuthType is set to 0, overriding the converted
                // mode.
                if (!employee.Inclusive)
                {
                    userData.UserInfo.AuthType = 0;
                }
                // userData is passed by ref. The terminal call and its matching callback event
                // type are handed to DoWork, and DoWork's Result is returned.
                var result = DoWork(() => UCSAPI.AddUserToTerminal(ClientID, TerminalID, overwrite, ref userData), CallbackEventType.AddUserToTerminalE);
                return result;
            }
        }

        /// <summary>
        /// Reverses ConvertIdentificationMode for users read from the terminal. haveID picks a
        /// walk-through variant for each AuthType; for example, Card gives WalkThroueOrRF with
        /// haveID and RF without it. AuthTypes not listed give AllTheTime.
        /// </summary>
        protected override IdentificationMode ConvertAuthType(AuthType typeID, UserProperty? property = null, bool haveID = false, IdentificationExist exist = IdentificationExist.None)
        {
            switch (typeID)
            {
            case AuthType.FingerPrint:
                if (haveID)
                    return IdentificationMode.WalkThroueOrFP;
                else
                    return IdentificationMode.FP;

            case AuthType.Card:
                if (haveID)
                    return IdentificationMode.WalkThroueOrRF;
                else
                    return IdentificationMode.RF;

            case AuthType.FpOrCard:
                if (haveID)
                    return IdentificationMode.WalkThroueOrPw;
                else
                    return IdentificationMode.FpOrRf;

            case AuthType.CardAndPw:
                if (haveID)
                    return IdentificationMode.WalkThroueOrFaceOrPw;
                else
                    return IdentificationMode.RfAndPw;

            case AuthType.CardAndFp:
                if (haveID)
                    return IdentificationMode.RfAndPwOrFp;
                else
                    return IdentificationMode.FpAndRf;

            case AuthType.CardPwAndFp:
                if (haveID)
                    return IdentificationMode.FaceAndPwOrRf;
                else
                    return IdentificationMode.FpOrRfAndPw;

            case AuthType.UseDeviceSetting:
                {
                    // UseDeviceSetting requires property to be given, because .Value on null
                    // throws. The checks run in order: haveID without IsFaceWalkThroueUser, then
                    // fingerprint, then card, then password. For example, HaveCard plus HavePW
                    // without haveID gives FaceOrCard, since card is tested before password. No
                    // matching flag gives AllTheTime.
                    UserProperty prop = property.Value;
                    if (haveID && ((prop & UserProperty.IsFaceWalkThroueUser) == 0))
                    {
                        return IdentificationMode.FpOrPw;
                    }
                    else if (((prop & UserProperty.HaveFP) == UserProperty.HaveFP))
                    {
                        return IdentificationMode.FaceOrFP;
                    }
                    else if (((prop & UserProperty.HaveCard) == UserProperty.HaveCard))
                    {
                        return IdentificationMode.FaceOrCard;
                    }
                    else if (((prop & UserProperty.HavePW) == UserProperty.HavePW))
                    {
                        return IdentificationMode.FaceOrPW;
                    }
                    else
                        return IdentificationMode.AllTheTime;
                }

            case AuthType.CardOrPwOrFp:
                if (haveID)
                    return IdentificationMode.WalkThroue;
                else
                    return IdentificationMode.FpOrRfOrPw;
            }

            return IdentificationMode.AllTheTime;
        }

        /// <summary>
        /// This model reports no face data: ID is always 0 and the result is always null.
        /// </summary>
        protected override byte[] GetFace(UserAuthData? authData, out uint ID)
        {
            ID = 0;
            return null;
        }
    }
}
