/*
 * Registers a device plug-in that translates between the console's identification modes and the
 * terminal's AuthType values, and pushes employee records to the terminal.
 * ConvertIdentificationMode turns an IdentificationMode into an AuthType plus UserProperty flags.
 * ConvertAuthType maps back, choosing an iris variant only when the caller reports iris data.
 * SetEmployee collects every credential of an employee into unmanaged structures tied to one
 * memory scope. It then fills name, ID, properties, access data and picture, and hands the record
 * to UCSAPI.AddUserToTerminal through DoWork.
 */
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace Minolin.DeviceConsole.PlugIn.AC
{
    /// <summary>
    /// The Category attributes declare four identification categories (password, card, fingerprint,
    /// iris), which match the four types reported by GetSupportedIdentificationTypes.
    /// </summary>
    [Solmevel.PlugInManagement.PlugIn("UBioXIris")]
    [Category(0, "Password", DeviceIdentificationType.NormalPassword)]
    [Category(1, "Card", DeviceIdentificationType.Card)]
    [Category(2, "VirdiCompatible", DeviceIdentificationType.Fingerprint)]
    [Category(11, "IrisVirdiCompatible", DeviceIdentificationType.Iris)]
    [PluginID("I6QDB0QQVGbiBXPHrgk6Ii/1WMqxTeWvEkmZWpqAO2w01zsoLgEJJywqz28XV3CuRk3c+P4p+kF8lNFlHRYLb8tGy2ZS6AKDUyv5w8MW9FZ+jaXrWr7rNUBSEcSBLUal1112cegpztc=")]
    public class UBio_XIris : ACSeries
    {
        /// <summary>
        /// Builds the list of modes offered for this terminal by plain appends, in a fixed order,
        /// and always succeeds. Card appears twice in the list.
        /// </summary>
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();

            modes.Add(IdentificationMode.Card);
            modes.Add(IdentificationMode.Password);
            modes.Add(IdentificationMode.Fingerprint);
            modes.Add(IdentificationMode.Card);
            modes.Add(IdentificationMode.PasswordThenFingerprint);
            modes.Add(IdentificationMode.PasswordOrFingerprint);

            modes.Add(IdentificationMode.CardThenFingerprint);
            modes.Add(IdentificationMode.CardOrFingerprint);
            modes.Add(IdentificationMode.CardThenPassword);
            modes.Add(IdentificationMode.CardOrPassword);

            modes.Add(IdentificationMode.FingerprintThenCard);
            modes.Add(IdentificationMode.CardOrFingerprintOrPassword);

            // Iris modes are offered only in combination with other factors; plain Iris and the
            // single-factor iris modes are not added here.
            modes.Add(IdentificationMode.IrisThenCardOrPassword);
            modes.Add(IdentificationMode.IrisOrCardOrPassword);
            modes.Add(IdentificationMode.IrisThenFingerprintOrCard);
            modes.Add(IdentificationMode.IrisOrFingerprintOrCard);
            modes.Add(IdentificationMode.IrisThenFingerprintOrPassword);
            modes.Add(IdentificationMode.IrisOrFingerprintOrPassword);
            modes.Add(IdentificationMode.IrisOrFingerprintOrCardOrPassword);

            return Result.Success;
        }
        /// <summary>
        /// Always succeeds, returning card, password, fingerprint and iris, the same four
        /// categories declared on the class.
        /// </summary>
        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = new List<DeviceIdentificationType>()
            {
                DeviceIdentificationType.Card,
                DeviceIdentificationType.NormalPassword,
                DeviceIdentificationType.Fingerprint,
                DeviceIdentificationType.Iris
            };

            return Result.Success;
        }

        /// <summary>
        /// Every branch starts from AccessGroup and ORs in one flag per factor the mode uses. Modes
        /// joined by "Or" also add IrisOnly, while "Then" modes do not. Face variants collapse onto
        /// the mode without face. All iris modes return IDOnly and carry their other factors only
        /// in the property flags. Example: IrisOrFingerprintOrCard gives IDOnly with
        /// AccessGroup|Fingerprint|Card|IrisOnly.
        /// </summary>
        protected override AuthType ConvertIdentificationMode(IdentificationMode typeID, out UserProperty property)
        {
            // Starting from AccessGroup means even an unmatched mode yields a nonzero property.
            property = UserProperty.AccessGroup;
            switch (typeID)
            {
                case IdentificationMode.Card:
                case IdentificationMode.CardThenFace:
                case IdentificationMode.CardOrFace:
                    property |= UserProperty.Card;
                    return AuthType.Card;

                case IdentificationMode.Password:
                case IdentificationMode.PasswordThenFace:
                case IdentificationMode.PasswordOrFace:
                    property |= UserProperty.Password;
                    return AuthType.Password;

                case IdentificationMode.Fingerprint:
                case IdentificationMode.FingerprintThenFace:
                case IdentificationMode.FingerprintOrFace:
                    property |= UserProperty.Fingerprint;
                    return AuthType.Fingerprint;

                case IdentificationMode.CardThenPassword:
                case IdentificationMode.PasswordThenCard:
                case IdentificationMode.CardThenPasswordOrFace:
                    property |= (UserProperty.Card | UserProperty.Password);
                    return AuthType.CardThenPassword;

                // CardThenFingerprint and FingerprintThenCard both end up as
                // AuthType.FingerprintThenCard with Card|Fingerprint, so the order of the two
                // factors is not kept.
                case IdentificationMode.CardThenFingerprint:
                case IdentificationMode.FingerprintThenCardOrFace:
                case IdentificationMode.FaceThenCardThenFingerprint:
                case IdentificationMode.FingerprintThenCardThenFace:
                    property |= (UserProperty.Card | UserProperty.Fingerprint);
                    return AuthType.FingerprintThenCard;

                // IrisOnly on these non-iris combinations lets ConvertAuthType later pick the
                // "Iris Or ..." mode when the user also has iris data.
                case IdentificationMode.CardOrPassword:
                case IdentificationMode.PasswordOrCard:
                case IdentificationMode.CardOrPasswordOrFace:
                case IdentificationMode.FaceOrCardOrPassword:
                    property |= (UserProperty.Card | UserProperty.Password | UserProperty.IrisOnly);
                    return AuthType.CardOrPassword;

                case IdentificationMode.CardOrFingerprint:
                case IdentificationMode.FingerprintOrCard:
                case IdentificationMode.CardOrFingerprintOrFace:
                case IdentificationMode.FingerprintOrCardOrFace:
                case IdentificationMode.FaceOrCardOrFingerprint:
                    property |= (UserProperty.Card | UserProperty.Fingerprint | UserProperty.IrisOnly);
                    return AuthType.FingerprintOrCard;

                case IdentificationMode.PasswordThenFingerprint:
                case IdentificationMode.FingerprintThenPassword:
                case IdentificationMode.PasswordThenFingerprintOrFace:
                    property |= UserProperty.Password | UserProperty.Fingerprint;
                    return AuthType.FingerprintThenPassword;

                case IdentificationMode.PasswordOrFingerprint:
                case IdentificationMode.FingerprintOrPassword:
                case IdentificationMode.FingerprintOrPasswordOrFace:
                case IdentificationMode.PasswordOrFingerprintOrFace:
                case IdentificationMode.FaceOrFingerprintOrPassword:
                    property |= (UserProperty.Password | UserProperty.Fingerprint | UserProperty.IrisOnly);
                    return AuthType.FingerprintOrPassword;

                case IdentificationMode.FingerprintThenCard:
                case IdentificationMode.CardThenFingerprintOrFace:
                case IdentificationMode.CardThenFingerprintThenFace:
                    property |= (UserProperty.Card | UserProperty.Fingerprint);
                    return AuthType.FingerprintThenCard;

                case IdentificationMode.CardOrFingerprintOrPassword:
                case IdentificationMode.CardOrFingerprintOrPasswordOrFace:
                    property |= (UserProperty.Card | UserProperty.Fingerprint | UserProperty.Password | UserProperty.IrisOnly);
                    return AuthType.FingerprintOrCardOrPassword;

                // Plain Iris leaves property as AccessGroup only, which is what the fall-through
                // at the end also returns.
                case IdentificationMode.Iris:
                    return AuthType.IDOnly;

                case IdentificationMode.IrisOrPassword:
                    property |= (UserProperty.Password | UserProperty.IrisOnly);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisOrCard:
                    property |= (UserProperty.Card | UserProperty.IrisOnly);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisOrFingerprint:
                    property |= (UserProperty.Fingerprint | UserProperty.IrisOnly);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisOrFingerprintOrPassword:
                    property |= (UserProperty.Fingerprint | UserProperty.Password | UserProperty.IrisOnly);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisOrFingerprintOrCard:
                    property |= (UserProperty.Fingerprint | UserProperty.Card | UserProperty.IrisOnly);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisOrCardOrPassword:
                    property |= (UserProperty.Password | UserProperty.Card | UserProperty.IrisOnly);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisOrFingerprintOrCardOrPassword:
                    property |= (UserProperty.Fingerprint | UserProperty.Card | UserProperty.Password | UserProperty.IrisOnly);
                    return AuthType.IDOnly;

                // Iris-then modes omit IrisOnly; ConvertAuthType reads that absence as "Then"
                // rather than "Or".
                case IdentificationMode.IrisThenPassword:
                    property |= (UserProperty.Password);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisThenCard:
                    property |= (UserProperty.Card);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisThenFingerprint:
                    property |= (UserProperty.Fingerprint);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisThenFingerprintOrPassword:
                    property |= (UserProperty.Fingerprint | UserProperty.Password);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisThenFingerprintOrCard:
                    property |= (UserProperty.Fingerprint | UserProperty.Card);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisThenCardOrPassword:
                    property |= (UserProperty.Password | UserProperty.Card);
                    return AuthType.IDOnly;

                case IdentificationMode.IrisThenCardOrFingerprintOrPassword:
                    property |= (UserProperty.Fingerprint | UserProperty.Card | UserProperty.Password);
                    return AuthType.IDOnly;
            }

            // Reached by any mode not listed above, for example IdentificationModeNone, giving
            // IDOnly with AccessGroup only.
            return AuthType.IDOnly;
        }

        /// <summary>
        /// Reverse mapping. An iris variant is chosen only when property is supplied and exist has
        /// the Iris flag. For most combinations, IrisOnly in property then picks the "Or" form over
        /// the "Then" form. IDOnly becomes IdentificationModeNone, and any AuthType not listed
        /// falls through to Iris.
        /// </summary>
        protected override IdentificationMode ConvertAuthType(AuthType typeID, UserProperty? property = null, bool haveID = false, IdentificationExist exist = IdentificationExist.None)
        {
            switch (typeID)
            {
                case AuthType.Card:
                    // Example: AuthType.Card with property Card|IrisOnly and an Iris flag gives
                    // IrisOrCard. Without IrisOnly it gives IrisThenCard, and with no iris data it
                    // gives plain Card.
                    if (property != null && exist.HasFlag(IdentificationExist.Iris))
                    {
                        if (property.Value.HasFlag(UserProperty.IrisOnly))
                            return IdentificationMode.IrisOrCard;
                        else
                            return IdentificationMode.IrisThenCard;
                    }
                    else
                        return IdentificationMode.Card;

                // Only the IrisOnly case gets an iris mode here; iris data without IrisOnly falls
                // back to CardOrFingerprint.
                case AuthType.FingerprintOrCard:
                case AuthType.CardOrFingerprint:
                    if (property != null && exist.HasFlag(IdentificationExist.Iris))
                    {
                        if (property.Value.HasFlag(UserProperty.IrisOnly))
                            return IdentificationMode.IrisOrFingerprintOrCard;
                    }
                    
                    return IdentificationMode.CardOrFingerprint;

                case AuthType.CardOrPassword:
                case AuthType.PasswordOrCard:
                    if (property != null && exist.HasFlag(IdentificationExist.Iris))
                    {
                        if (property.Value.HasFlag(UserProperty.IrisOnly))
                            return IdentificationMode.IrisOrCardOrPassword;
                    }
                    return IdentificationMode.CardOrPassword;

                // With iris data, the result is driven by property rather than by the AuthType
                // itself.
                case AuthType.FingerprintOrCardOrPassword:
                    if (property != null)
                    {
                        if (exist.HasFlag(IdentificationExist.Iris))
                        {
                            // The first flag found among Fingerprint, Card and Password, tested in
                            // that order, decides the mode. For example,
                            // Fingerprint|Card|Password|IrisOnly yields IrisOrFingerprint, and
                            // IrisOnly with none of the three yields Iris.
                            if (property.Value.HasFlag(UserProperty.IrisOnly))
                            {
                                if (property.Value.HasFlag(UserProperty.Fingerprint))
                                {
                                    return IdentificationMode.IrisOrFingerprint;
                                }
                                else if (property.Value.HasFlag(UserProperty.Card))
                                {
                                    return IdentificationMode.IrisOrCard;
                                }
                                else if (property.Value.HasFlag(UserProperty.Password))
                                {
                                    return IdentificationMode.IrisOrPassword;
                                }
                                else
                                {
                                    return IdentificationMode.Iris;
                                }
                            }
                            else
                            {
                                return IdentificationMode.Iris;
                            }
                        }
                    }
                    return IdentificationMode.CardOrFingerprintOrPassword;

                // Any iris data turns this into IrisThenFingerprintOrCard; IrisOnly is not
                // consulted.
                case AuthType.FingerprintThenCard:
                    if (property != null)
                    {
                        if (exist.HasFlag(IdentificationExist.Iris))
                        {
                            return IdentificationMode.IrisThenFingerprintOrCard;
                        }
                    }
                    
                    return IdentificationMode.CardThenFingerprint;

                // CardThenPassword and FingerprintThenPassword map directly and ignore iris data
                // and property.
                case AuthType.CardThenPassword:
                    return IdentificationMode.CardThenPassword;

                case AuthType.Fingerprint:
                    if (property != null && exist.HasFlag(IdentificationExist.Iris))
                        return IdentificationMode.IrisThenFingerprint;
                    else
                        return IdentificationMode.Fingerprint;

                case AuthType.FingerprintOrPassword:
                    if (property != null && exist.HasFlag(IdentificationExist.Iris))
                        return IdentificationMode.IrisOrFingerprintOrPassword;
                    else
                        return IdentificationMode.PasswordOrFingerprint;

                case AuthType.FingerprintThenPassword:
                    return IdentificationMode.PasswordThenFingerprint;

                // IDOnly carries no factor information by itself, so it maps to no identification
                // mode.
                case AuthType.IDOnly:
                    return IdentificationMode.IdentificationModeNone;

                case AuthType.Password:
                    if (property != null && exist.HasFlag(IdentificationExist.Iris))
                        return IdentificationMode.IrisThenPassword;
                    else
                        return IdentificationMode.Password;
            }

            // Reached for AuthType values with no case above.
            return IdentificationMode.Iris;
        }

        /// <summary>
        /// Each null-conditional step returns null as soon as auth data, its iris data or the iris
        /// info is missing.
        /// </summary>
        protected override byte[] GetIris(UserAuthData? authData) => authData?.GetIris()?.GetIris()?.GetBytes();

        /// <summary>
        /// Returns early with ConnectionFailed when not connected, or with InvalidData for a
        /// password over 8 bytes; in both cases nothing is sent. Otherwise the result of DoWork
        /// around AddUserToTerminal is returned.
        /// </summary>
        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            if (ConnectionState != Solmevel.PlugInManagement.ConnectionState.Connected)
                return Result.ConnectionFailed;
            // property collects flags from the credentials actually present; propertyEx becomes
            // IrisOnly only when iris data is enrolled.
            UserData data = new UserData();
            UserAuthData authData = new UserAuthData();
            UserProperty property = 0;
            UserPropertyEx propertyEx = UserPropertyEx.None;

            // Every unmanaged buffer below is created in this scope, and AddUserToTerminal runs
            // inside it. Returning early from inside the using block still disposes the scope.
            using (var scope = UnmanegedMemoryScope.Begin())
            {
                foreach (var info in employee.IdentificationInfos)
                {
                    switch (info.IdentificationType)
                    {
                        case DeviceIdentificationType.NormalPassword:
                            {
                                // Password length is checked in bytes before any allocation. An
                                // 8-byte password is accepted and a 9-byte one is rejected.
                                if (info.IdentificationData.Length > 8)
                                    return Result.InvalidData;
                                UnmanagedData data1 = new UnmanagedData();
                                data1.SetBytes(info.IdentificationData, scope);
                                authData.SetPassword(data1, scope);
                                property |= UserProperty.Password;
                            }
                            break;

                        case DeviceIdentificationType.Card:
                            {
                                // Each decoded card number is left-padded with ASCII '0' bytes to
                                // at least 8 bytes, then passed through ProcessCard. Cards of 8
                                // bytes or more are left unchanged.
                                var temp = info.IdentificationData.ConvertCardsFromBinaryBytes().
                                       Select(n =>
                                       {
                                           var difference = n.Length;
                                           if (difference < 8)
                                           {
                                               Array.Resize(ref n, 8);
                                               var difVal = n.Length - difference;
                                               // Walks from the end so each byte is shifted right
                                               // before it is overwritten. Example: "12345" has
                                               // length 5, so difVal = 3. Indices 7..3 take bytes
                                               // 4..0, and indices 2..0 become '0', giving
                                               // "00012345".
                                               for (int i = n.Length - 1; i >= 0; i--)
                                               {
                                                   if (i < difVal)
                                                       n[i] = (byte)'0';
                                                   else
                                                       n[i] = n[i - difVal];
                                               }
                                           }

                                           UnmanagedData data1 = new UnmanagedData();
                                           data1.SetBytes(ProcessCard(n), scope);

                                           return data1;
                                       }).ToArray();
                                CardData cardData = new CardData();
                                cardData.SetCardIDs(temp, scope);
                                authData.SetCardIDs(cardData, scope);

                                property |= UserProperty.Card;
                            }
                            break;

                        case DeviceIdentificationType.Fingerprint:
                            {
                                FingerData fingerData = new FingerData();
                                // The template is sent with a 10-byte zeroed duress array,
                                // similar-finger checking off and normal security level.
                                fingerData.DuressFinger = new byte[10];
                                fingerData.IsCheckSimilarFinger = false;
                                fingerData.SecurityLevel = SecurityLevel.Normal;
                                fingerData.SetExportData(info.IdentificationData.ConvertToExportData(scope), scope);
                                authData.SetFingerData(fingerData, scope);

                                property |= UserProperty.Fingerprint;
                            }
                            break;

                        case DeviceIdentificationType.Iris:
                            {
                                IrisInfo irisInfo = new IrisInfo();
                                irisInfo.SetBytes(info.IdentificationData, scope);

                                IrisData irisData = new IrisData();
                                irisData.SetIris(irisInfo, scope);

                                authData.SetIris(irisData, scope);

                                // Iris enrolment also sets the access flag and the extended
                                // IrisOnly property; it adds nothing to property.
                                data.UserInfo.AccessFlag = AccessFlag.EnrollIris;

                                propertyEx = UserPropertyEx.IrisOnly;
                            }
                            break;

                        // This type is accepted but contributes no data or flags.
                        case DeviceIdentificationType.IrisVirdiCompatibleCard:
                                break;
                    }
                }

                // AccessGroup is always present in the locally built property, even for an
                // employee with no credentials.
                property |= UserProperty.AccessGroup;

                UnmanagedData structName = new UnmanagedData();

                string tempName = employee.FullName;
                // The name is encoded with code page 1256; a null name becomes an empty byte
                // array.
                Encoding encodeData = Encoding.GetEncoding(1256);
                byte[] nameArry = (tempName != null) ? encodeData.GetBytes(tempName) : new byte[0];
                const int USER_NAME_DATA_LENGTH = 16;

                // The limit is in encoded bytes, not characters. A 20-byte name keeps its first 16
                // bytes, even if that splits a multi-byte character.
                if (nameArry.Length > USER_NAME_DATA_LENGTH)
                {
                    byte[] byteNameArray = new byte[USER_NAME_DATA_LENGTH];
                    Array.Copy(nameArry, byteNameArray, USER_NAME_DATA_LENGTH);
                    structName.SetBytes(byteNameArray, scope);
                }
                else
                    structName.SetBytes(nameArry, scope);

                data.UserInfo.SetUserName(structName, scope);

                // 코드
                data.UserInfo.UserID = (uint)employee.EmployeeCode;

                UserProperty tempProperty = 0;
                // The mode-derived flags take precedence over the flags gathered from enrolled
                // credentials. The gathered flags are used only when the low byte of tempProperty
                // is zero. The admin flag is added to whichever set ends up in use.
                data.UserInfo.AuthType = ConvertIdentificationMode(employee.IdentificationType, out tempProperty);
                if(employee.IsAdmin)
                {
                    property |= UserProperty.Administrator;

                    if ((byte)tempProperty != 0) tempProperty |= UserProperty.Administrator;
                }
                if ((byte)tempProperty != 0) data.UserInfo.Property = tempProperty;
                else data.UserInfo.Property = property;

                data.SetAuthData(authData, scope);
                // Access rights are sent with a default AccessDate and a 4-byte zeroed access
                // group.
                AccessAuthority accessAuthority = new AccessAuthority();
                accessAuthority.SetAccessDate(new AccessDate(), scope);

                UnmanagedData accessGroup = new UnmanagedData();
                accessGroup.SetBytes(new byte[4], scope);
                accessAuthority.SetAccessGroup(accessGroup, scope);

                data.UserInfo.SetAccessAuthority(accessAuthority, scope);

                data.UserInfo.SetUniqueID(new UnmanagedData(), scope);
                // The picture is sent unchanged only if it is at most 320x240 pixels and at most
                // 6500 bytes. Otherwise it is scaled to 160x120, converted to 16-bit RGB555 and
                // re-encoded as JPEG. For example, a 640x480 photo is always scaled.
                if(employee.ImageData != null)
                {
                    PictureData pictureData = new PictureData();

                    var stream = new MemoryStream(employee.ImageData);
                    Image img = Image.FromStream(stream);

                    if(img.Width > 320 || img.Height > 240 || employee.ImageData.Length > 6500)
                    {
                        var tempStream = new MemoryStream();
                        Bitmap bm = new Bitmap(img, new Size(160, 120));
                        bm = bm.Clone(new Rectangle(0, 0, 160, 120), PixelFormat.Format16bppRgb555);
                        bm.Save(tempStream, ImageFormat.Jpeg);
                        pictureData.SetData(tempStream.ToArray(), scope);
                    }
                    else
                    {
                        pictureData.SetData(employee.ImageData, scope);
                    }

                    data.SetPictureData(pictureData, scope);
                }

                // These overrides come after all other property and auth settings, so they win.
                // With no identification mode, only AccessGroup is kept. A non-inclusive employee
                // is always sent as IDOnly, whatever mode was set above.
                if (employee.IdentificationType == IdentificationMode.IdentificationModeNone)
                    data.UserInfo.Property = UserProperty.AccessGroup;

                data.UserInfo.PropertyEx = propertyEx;

                if (!employee.Inclusive)
                    data.UserInfo.AuthType = AuthType.IDOnly;

                // The record is sent with the caller's overwrite flag, and ModifiedUserData is the
                // callback event type passed to DoWork.
                return DoWork(() =>
                {
                    return UCSAPI.AddUserToTerminal(ClientID, TerminalID, overwrite, ref data);
                }, CallbackEventType.ModifiedUserData);
            }
        }
    }
}
