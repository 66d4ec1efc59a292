/*
 * Adapts the shared AC-series terminal plug-in to a device model that takes passwords, cards and
 * walk-through records. It reports which identification modes and types the device accepts, and
 * translates between the console's IdentificationMode values and the terminal's AuthType codes in
 * both directions. SetEmployee turns an Employee into one UserData record: each identification
 * entry fills part of a single UserAuthData and sets a UserProperty flag, then the name, ID,
 * access authority and an optional, possibly shrunk picture are added before one AddUserToTerminal
 * call. Every unmanaged buffer is handed the same memory scope, so the terminal call has to run
 * before that scope closes. GetWalkThroue writes walk-through data in the same layout (info bytes,
 * then two 4-byte words) that SetEmployee reads back from an identification entry.
 */
using System;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Minolin.Utility.Fingerprint.Union;

namespace Minolin.DeviceConsole.PlugIn.AC
{
    /// <summary>
    /// The plug-in framework attributes register this class under its plug-in name and declare
    /// three identification categories, numbered 0, 1 and 10, each tied to one
    /// DeviceIdentificationType; these match the three types that GetSupportedIdentificationTypes
    /// returns.
    /// </summary>
    [Solmevel.PlugInManagement.PlugIn("UBio_X_Face")]
    [Minolin.DeviceConsole.Service.PlugIn.Category(0, "Password", new[] { Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType.Password })]
    [Minolin.DeviceConsole.Service.PlugIn.Category(1, "Card", new[] { Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType.UserCard })]
    [Minolin.DeviceConsole.Service.PlugIn.Category(10, "VirdiWalkThroue", new[] { Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType.VirdiWalkThrough })]
    [Minolin.DeviceConsole.Service.PlugIn.PluginID("bUnS+zzvGf7TrFz9mH6EmMSe6YLXXbI8K+xE7xahsvdHABZcme6Qh79MDGwmbvzj1ZU6qtvAtsmf2j9As4qdYNuC9qQiyelWmDlgiPjaFm6YkQDxiJ1txGnzI0cLpGMjk1fgeqwdbLQ=")]
    public class UBio_X_Face : ACSeries
    {
        // Reports the seven identification modes this terminal accepts; it never fails and builds
        // a new list on each call. ConvertIdentificationMode handles many more modes than the ones
        // listed here.
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>
            {
                IdentificationMode.PasswordTerminalID,
                IdentificationMode.PasswordInputID,
                IdentificationMode.CardOnly,
                IdentificationMode.CardAndPassword,
                IdentificationMode.FPOrCardOrPassword,
                IdentificationMode.FPAndCard,
                IdentificationMode.FPAndCardAndPassword
            };
            return Result.Succeeded;
        }

        // Lists card, password and walk-through as the accepted identification types, matching the
        // category attributes; FaceRecognition is not among them, and SetEmployee adds nothing for
        // entries of that type.
        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = new List<DeviceIdentificationType>()
            {
                DeviceIdentificationType.UserCard,
                DeviceIdentificationType.Password,
                DeviceIdentificationType.VirdiWalkThrough
            };
            return Result.Succeeded;
        }

        // Maps a console identification mode to the terminal's AuthType through a fixed table in
        // which several modes share one AuthType. The out property is always 0, so callers get no
        // extra UserProperty flags from here. A round trip through ConvertAuthType works for some
        // modes: PasswordTerminalID gives Fingerprint, which maps back to PasswordTerminalID when
        // haveID is false.
        protected override AuthType ConvertIdentificationMode(IdentificationMode typeID, out UserProperty property)
        {
            property = 0;
            switch (typeID)
            {
                case IdentificationMode.PasswordTerminalID:
                    {
                        return AuthType.Fingerprint;
                    }
                case IdentificationMode.PasswordInputID:
                    {
                        return AuthType.My_Card;
                    }
                case IdentificationMode.CardOnly:
                    {
                        return AuthType.Fingerprint_Or_Temporary_Password;
                    }
                case IdentificationMode.CardAndPassword:
                    {
                        return AuthType.Insuring_Password;
                    }
                case IdentificationMode.CardOrPassword:
                    {
                        return AuthType.Fingerprint;
                    }
                case IdentificationMode.FPAndCardOrCard:
                    {
                        return AuthType.User_ID_And_Fingerprint_Or_Card;
                    }
                case IdentificationMode.FPOrCardOrPassword:
                    {
                        return AuthType.ID_Or_Password;
                    }
                case IdentificationMode.CardAndPasswordTerminalID:
                    {
                        return AuthType.Fingerprint;
                    }
                case IdentificationMode.FPAndPassword:
                case IdentificationMode.FPAndCardOrPasswordTerminalID:
                    {
                        return AuthType.User_ID_And_Fingerprint_And_Password;
                    }
                case IdentificationMode.FPAndCardOrPasswordInputID:
                case IdentificationMode.FPAndCardAndPasswordTerminalID:
                    {
                        return AuthType.My_Card;
                    }
                case IdentificationMode.PassCheck:
                case IdentificationMode.CardAndPasswordInputID:
                    {
                        return AuthType.Temporary_Password;
                    }
                case IdentificationMode.CardAndPassCheck:
                case IdentificationMode.FPOrCardOrPasswordTerminalIDWithoutPictureData:
                    {
                        return AuthType.My_Card;
                    }
                case IdentificationMode.FPAndCardAndPasswordOrCard:
                    {
                        return AuthType.User_ID_And_Fingerprint_And_Password_Or_Card;
                    }
                case IdentificationMode.FPAndCardAndPasswordInputID:
                case IdentificationMode.FPAndPasswordInputID:
                case IdentificationMode.FPAndPassCheck:
                case IdentificationMode.FPOrCardOrPasswordInputID:
                case IdentificationMode.FacilitiesDisclosure:
                case IdentificationMode.FPAndCardOrPassCheck:
                case IdentificationMode.FPAndPasswordTerminalID:
                    {
                        return AuthType.Fingerprint_Or_Temporary_Password;
                    }
                case IdentificationMode.CardOrPasswordTerminalID:
                    {
                        return AuthType.Fingerprint;
                    }
                case IdentificationMode.CardOrPasswordInputID:
                    {
                        return AuthType.ID_Or_Password;
                    }
                case IdentificationMode.CardOrPassCheck:
                case IdentificationMode.FPOrCardOrPassCheckWithoutPictureData:
                    {
                        return AuthType.Fingerprint;
                    }
                case IdentificationMode.FPOrCardOrPasswordInputIDWithoutPictureData:
                    {
                        return AuthType.Fingerprint;
                    }
                case IdentificationMode.FPAndCard:
                    {
                        return AuthType.User_ID_And_Fingerprint_Or_Card;
                    }
                case IdentificationMode.FPAndCardAndPassCheck:
                    {
                        return AuthType.User_ID_And_Fingerprint_And_Password_Or_Card;
                    }
                case IdentificationMode.FPAndCardAndPassword:
                    {
                        return AuthType.ID_Password_Or_ID_Fingerprint_Or_ID_Card_Or_ID_Password;
                    }
                case IdentificationMode.FPOrCardOrPasswordTerminalID:
                    {
                        return AuthType.User_ID_And_Fingerprint_And_Password_Or_Card;
                    }
                case IdentificationMode.FPOrCardOrPassCheck:
                case IdentificationMode.FPAndCardOrFPAndPassword:
                    {
                        return AuthType.User_ID_And_Fingerprint_Or_Card;
                    }
                case IdentificationMode.FPOnlyWithoutPictureData:
                    {
                        return AuthType.User_ID_And_Fingerprint_And_Password;
                    }
                case IdentificationMode.PassiveID:
                    {
                        return AuthType.ID_Password_Or_ID_Fingerprint_Or_ID_Card_Or_ID_Password;
                    }
                // Any mode without a case falls here, FPOnly included; SetEmployee handles FPOnly
                // separately by rewriting the property flags.
                default:
                    {
                        return AuthType.None;
                    }
            }
        }

        protected override byte[] GetFace(UserAuthData? authData, out uint ID)
        {
            ID = 0;
            return null;
        }

        // Packs a user's walk-through record into bytes: the info bytes, then a 4-byte zero where
        // SetEmployee expects a user ID, then the walk-through type as a 4-byte unsigned value,
        // all in BitConverter's machine byte order. For a 100-byte info block the result is 108
        // bytes, with the zero word at offset 100 and the type at offset 104. ID becomes 1 when
        // data is produced; otherwise it is 0 and null is returned.
        protected override byte[] GetWalkThroue(UserAuthData? authData, out uint ID)
        {
            // authData must hold a value, because reading Value on an empty nullable throws
            // InvalidOperationException. Both pattern matches must succeed, so a missing
            // walk-through object or a missing info object falls to the null branch.
            if (authData.Value.GeWalkThrough() is WalkThroughData walkThrough&&
                walkThrough.GetWalkThroughInfo() is WalkThroughInfo walkThroughInfo)
            {
                var wtBytes = walkThroughInfo.GetBytes();
                // The capacity covers the info bytes plus the two trailing 4-byte words, so the
                // stream does not need to grow.
                using (var stream = new MemoryStream(wtBytes.Length + 8))
                {
                    stream.Write(wtBytes, 0, wtBytes.Length);
                    stream.Write(BitConverter.GetBytes(0), 0, 4);
                    stream.Write(BitConverter.GetBytes((uint)walkThroughInfo.Type), 0, 4);
                    ID = 1;
                    return stream.ToArray();
                }
            }
            else
            {
                ID = 0;
                return null;
            }
        }

        // Builds one UserData from the employee and sends it to the terminal in a single call,
        // returning NoConnection without touching the device unless the plug-in is connected. The
        // flags and auth type assigned early can be overwritten by the later FPOnly and Inclusive
        // checks, so those checks must stay after the property and auth type are assigned.
        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            if (ConnectionState != Solmevel.PlugInManagement.ConnectionState.Connected) return Result.NoConnection;

            UserData userData = new UserData();
            Result result;
            var userAuthData = new UserAuthData();
            UserProperty userProperty = 0;
            // Every unmanaged buffer below is given this scope, and the terminal call at the end
            // runs inside the using block while those buffers are still held by it.
            using (var scope = UnmanegedMemoryScope.Begin())
            {
                // Each entry fills one part of userAuthData and adds its UserProperty flag;
                // FaceRecognition entries, and any type without a case, add nothing.
                foreach (var identification in employee.IdentificationInfos)
                {
                    switch (identification.IdentificationType)
                    {
                        case DeviceIdentificationType.Password:
                            {
                                var pass = new UnmanagedData();
                                pass.SetBytes(identification.IdentificationData,scope);
                                userAuthData.SetPassword(pass, scope);
                                userProperty |= UserProperty.Password;
                                break;
                            }
                        case DeviceIdentificationType.UserCard:
                            {
                                // The binary card blob is split into card values, each passed
                                // through ProcessCard and copied into its own unmanaged buffer;
                                // all cards of the entry go into one CardData.
                                var cards = CommonUtility.ConvertCardsFromBinaryBytes(identification.IdentificationData).Select(n =>
                                {
                                    var cardID = new UnmanagedData();
                                    cardID.SetBytes(ProcessCard(n),scope);
                                    return cardID;
                                }).ToArray();
                                var cardData = new CardData();
                                cardData.SetCardIDs(cards,scope);
                                userAuthData.SetCardIDs(cardData, scope);
                                userProperty |= UserProperty.Card;
                                break;
                            }
                        case DeviceIdentificationType.VirdiWalkThrough:
                            {
                                var walkItem=new WalkThroughInfo();
                                // The entry's data is an info block followed by two 4-byte words,
                                // the same layout GetWalkThroue writes. For 108 bytes, bytes 0–99
                                // are the info, the user ID is read at offset 100 and the type at
                                // offset 104. Data shorter than 8 bytes makes the offset negative,
                                // and BitConverter throws ArgumentOutOfRangeException.
                                walkItem.SetBytes(identification.IdentificationData.Take(identification.IdentificationData.Length - 8).ToArray(),scope);
                                walkItem.UserID = BitConverter.ToUInt32(identification.IdentificationData, identification.IdentificationData.Length - 8);
                                walkItem.Type = (WalkThroughType) BitConverter.ToUInt32(identification.IdentificationData, identification.IdentificationData.Length - 4);
                                var walkThroughData = new WalkThroughData();
                                walkThroughData.SetWalkThroughInfo(walkItem,scope);
                                userAuthData.SetWalkThrough(walkThroughData,scope);
                                userProperty |= UserProperty.WalkThrough;
                                // A walk-through entry also raises the access flag to High and
                                // sets HideName in the user's extended properties.
                                userData.UserInfo.AccessFlag = AccessFlag.High;
                                userData.UserInfo.PropertyEx = UserPropertyEx.HideName;
                                break;
                            }
                        case DeviceIdentificationType.FaceRecognition:
                            {
                                break;
                            }
                    }
                }
                // The WalkThrough flag is set for every employee, whether or not a walk-through
                // entry was present.
                userProperty |= UserProperty.WalkThrough;
                var name=new UnmanagedData();
                string input = employee.FullName;
                // windows-1256 is a single-byte code page, so each character gives one byte; a
                // null name becomes an empty array.
                var encoding = Encoding.GetEncoding("windows-1256");
                var result1 = input != null ? encoding.GetBytes(input) : new byte[0];
                // Names are cut to 16 bytes: a 20-character name keeps only its first 16
                // characters, while a name of 16 or fewer passes through unchanged.
                if (result1.Length > 16)
                {
                    var data = new byte[16];
                    Array.Copy(result1, data, 16);
                    name.SetBytes(data,scope);
                }
                else
                {
                    name.SetBytes(result1,scope);
                }
                userData.UserInfo.SetUserName(name,scope);
                if (employee.IsAdmin)
                {
                    userProperty |= UserProperty.Admin;
                }
                userData.UserInfo.UserID = (uint) employee.EmployeeCode;
                userData.UserInfo.Property = userProperty;
                // The out property from ConvertIdentificationMode is always 0 and goes unused;
                // only the AuthType is kept, and the checks below may replace it.
                userData.UserInfo.AuthType = ConvertIdentificationMode(employee.IdentificationType, out UserProperty property);
                userData.SetAuthData(userAuthData,scope);
                // The access authority gets a default AccessDate and a 4-byte access group buffer
                // of zeros, and the unique ID is set from an empty UnmanagedData.
                var auth = new AccessAuthority();
                auth.SetAccessDate(new AccessDate(), scope);
                var data1 = new UnmanagedData();
                data1.SetBytes(new byte[4],scope);
                auth.SetAccessGroup(data1,scope);
                userData.UserInfo.SetAccessAuthority(auth,scope);
                userData.UserInfo.SetUniqueID(new UnmanagedData(),scope);
                // A picture is sent only when the employee has image data; without it, no
                // PictureData is set on the user.
                if (employee.ImageData != null)
                {
                    var imageData = new PictureData();
                    var stream = new MemoryStream(employee.ImageData);
                    var image = Image.FromStream(stream);
                    // Images wider than 320, taller than 240 or over 6500 bytes are rescaled to
                    // exactly 160×120 regardless of aspect ratio, converted to 16-bit RGB555 and
                    // re-encoded as JPEG. For example, a 640×480 photo becomes 160×120, while a
                    // 300×200 image of 5000 bytes is stored byte for byte as given.
                    if (image.Width > 320 || image.Height > 240 ||
                        employee.ImageData.Length > 6500)
                    {
                        var newStream = new MemoryStream();
                        var newImage = new Bitmap(image, new Size(160, 120));
                        // Cloning the full 160×120 rectangle serves only to change the pixel
                        // format.
                        newImage = newImage.Clone(new Rectangle(0, 0, 160, 120), System.Drawing.Imaging.PixelFormat.Format16bppRgb555);
                        newImage.Save(newStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        imageData.SetData(newStream.ToArray(),scope);
                    }
                    else
                    {
                        imageData.SetData(employee.ImageData,scope);
                    }
                    userData.SetPictureData(imageData,scope);
                }
                // For FPOnly the property is replaced rather than combined, so the Password, Card
                // and Admin flags gathered above are dropped and only WalkThrough remains;
                // ConvertIdentificationMode has already given FPOnly AuthType.None.
                if (employee.IdentificationType == IdentificationMode.FPOnly)
                {
                    userData.UserInfo.Property = UserProperty.WalkThrough;
                }
                // A non-inclusive employee always ends with AuthType.None, overriding the
                // converted value; this check comes last, so nothing resets it.
                if (!employee.Inclusive)
                {    
                    userData.UserInfo.AuthType = AuthType.None;
                }
                // userData is passed by ref to the native call, which DoWork runs with the User
                // callback event type; its Result is returned after the scope closes.
                result = DoWork(() => UCSAPI.AddUserToTerminal(ClientID, TerminalID, overwrite, ref userData),CallbackEventType.User);
            }
            return result;
        }

        // Maps a terminal AuthType back to a console identification mode. For most cases haveID
        // picks between two modes: for example, Fingerprint gives FPAndCardOrCard with an ID and
        // PasswordTerminalID without one. AuthType.None, and any value without a case, ends at
        // FPOnly.
        protected override IdentificationMode ConvertAuthType(AuthType typeID, UserProperty? property = null, bool haveID = false, IdentificationExist exist = IdentificationExist.None)
        {
            switch (typeID)
            { 
                case AuthType.None:
                    {
                        break;
                    }
                case AuthType.My_Card:
                    {
                        if (haveID)
                        {
                            return IdentificationMode.PassCheck;
                        }
                        return IdentificationMode.PasswordInputID;
                    }
                case AuthType.Fingerprint:
                    {
                        if (haveID)
                        {
                            return IdentificationMode.FPAndCardOrCard;
                        }
                        return IdentificationMode.PasswordTerminalID;
                    }
                case AuthType.ID_And_Fingerprint:
                    {
                        if (haveID)
                        {
                            return IdentificationMode.FPAndCardOrCard;
                        }
                        return IdentificationMode.PasswordTerminalID;
                    }
                case AuthType.User_ID_And_Fingerprint:
                    {
                        if (haveID)
                        {
                            return IdentificationMode.FPAndPassword;
                        }
                        return IdentificationMode.PasswordTerminalID;
                    }
                case AuthType.ID_Or_Password:
                    {
                        if (haveID)
                        {
                            return IdentificationMode.FPAndCardAndPassword;
                        }
                        return IdentificationMode.FPOrCardOrPassword;
                    }
                case AuthType.User_ID_And_Password:
                    {
                        if (haveID)
                        {
                            return IdentificationMode.FPAndCardAndPasswordOrCard;
                        }
                        return IdentificationMode.CardAndPassCheck;
                    }
                case AuthType.Card_Or_Fingerprint:
                    {
                        // property must be supplied for this case, because Value on a null
                        // nullable throws InvalidOperationException before the pattern is tested.
                        if (property.Value is UserProperty userProperty)
                        {
                            // With an ID and no DisplayableWithoutID flag, CardOnly wins before
                            // any credential flag is examined.
                            if (haveID &&
                                !(userProperty & UserProperty.DisplayableWithoutID)
                                    .HasFlag(UserProperty.DisplayableWithoutID))
                            {
                                return IdentificationMode.CardOnly;
                            }
                            // The flags are tested in a fixed order (Fingerprint, then Card, then
                            // Password), and the first one set decides. Card|Password with haveID
                            // false gives FPAndPassword, and with none of the three set, FPOnly is
                            // returned.
                            if ((userProperty &
                                 UserProperty.Fingerprint) ==
                                UserProperty.Fingerprint)
                            {
                                return IdentificationMode.FPAndPasswordInputID;
                            }
                            if ((userProperty &
                                 UserProperty.Card) ==
                                UserProperty.Card)
                            {
                                return IdentificationMode.FPAndPassword;
                            }
                            if ((userProperty &
                                 UserProperty.Password) ==
                                UserProperty.Password)
                            {
                                return IdentificationMode.PasswordInputID;
                            }
                        }
                        return IdentificationMode.FPOnly;
                    }
            }
            return IdentificationMode.FPOnly;
        }
    }
}
