/*
 * Runs an identification dialogue with one terminal, addressed by the IP and port given at
 * construction, using the SDK's sound, prompt and message calls. A card or fingerprint enters
 * through CardOneToN or FingerOneToN, which ask the OneToN handler for a matching employee and
 * store the answer in a shared UserVerification that every later step reads and updates. When more
 * factors are needed, HandleRequest prompts the device for other credentials, and each OneToOne
 * method checks one of them against that employee through the OneToOne handler. These methods call
 * one another recursively until SendIden shows the identified user, or until try-again is shown or
 * the chain gives up.
 */
using Solmevel;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VelteVia;

namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
    public class ServerModeRequest
    {
        /// <summary>
        /// Sound identifiers passed to PlaySound before each prompt and after a try-again message.
        /// </summary>
        private const byte Sound_Card = 11;
        private const byte Sound_Finger = 14;
        private const byte Sound_Password = 12;
        private const byte Sound_TryAgain = 7;

        /// <summary>
        /// Passed as the retry count to every device call except ShowAuthenticationOK, which uses
        /// AuthenticationTryCount, and ServerModeSendResultToDevice, which passes a literal 3.
        /// </summary>
        private const byte tryCount = 0;

        private const int TimeoutSound = 1000;
        private const bool BlockingSound = true;
        private const byte AuthenticationTryCount = 3;

        /// <summary>
        /// Display time argument for the try-again and authentication messages.
        /// </summary>
        private const byte Message_Timeout = 2;

        /// <summary>
        /// prvWait is passed as the wait argument of each blocking input prompt: password, card and
        /// finger.
        /// </summary>
        private CCommands prvSDK;
        private string prvIP;
        private ushort prvPort;
        private int prvWait;
        /// <summary>
        /// Shared state for the user currently being identified; null means no identification is in
        /// progress. SendTryAgain, failed lookups and a non-admin SendIden reset it to null.
        /// </summary>
        private UserVerification prvUserVerification;

        public ServerModeRequest(CCommands sdk, string IP, ushort Port, int waitRequest)
        {
            prvSDK = sdk;
            prvWait = waitRequest;
            prvIP = IP;
            prvPort = Port;
        }

        /// <summary>
        /// Plays the password sound, then blocks on a masked input box; the typed text comes back
        /// through the out parameter.
        /// </summary>
        private string GetPassword()
        {
            prvSDK.PlaySound(Sound_Password, prvIP, prvPort, BlockingSound, TimeoutSound, tryCount);
            prvSDK.ShowInputBox("پسورد خود را وارد کنید", "", '*', 8, prvIP, (int)prvPort, BlockingSound, prvWait, tryCount, out string password);
            return password;
        }

        /// <summary>
        /// Works like GetPassword: the sound plays first, then a blocking read whose out value is
        /// returned unchanged, possibly null or empty, which CardOneToOne treats as a failed
        /// factor.
        /// </summary>
        private string GetCard()
        {
            prvSDK.PlaySound(Sound_Card, prvIP, prvPort, BlockingSound, TimeoutSound, tryCount);
            prvSDK.GetCardID(prvIP, prvPort, BlockingSound, prvWait, tryCount, out string card);
            return card;
        }

        /// <summary>
        /// Returns raw minutiae from the device; FingerOneToOne converts them with ConvertFinger
        /// before matching.
        /// </summary>
        private byte[] GetFinger()
        {
            prvSDK.PlaySound(Sound_Finger, prvIP, prvPort, BlockingSound, TimeoutSound, tryCount);
            prvSDK.GetMinutiae(prvIP, (int)prvPort, BlockingSound, prvWait, tryCount, out byte[] finger);
            return finger;
        }

        /// <summary>
        /// Does nothing when the current verification is marked admin; otherwise it builds the user
        /// record from the employee code and sends it as Unicode with AuthenticationTryCount
        /// retries.
        /// </summary>
        private void SendIden(string name, bool isAdmin)
        {
            if (!prvUserVerification.IsAdmin)
            {
                clsUserInfo user = new clsUserInfo();
                user.PersonnelID = prvUserVerification.EmployeeCode;
                user.Name = name;
                user.IsAdmin = isAdmin;
                // EmployeeCode was read above, before the shared state is cleared here, so these
                // steps must keep this order.
                prvUserVerification = null;
                prvSDK.ShowAuthenticationOK(user, CUDP.EncodingType.Unicode, Message_Timeout, prvIP, prvPort, BlockingSound, TimeoutSound, AuthenticationTryCount);
            }
        }

        /// <summary>
        /// Abandons the current identification and asks the user to retry. The one-to-one methods
        /// return true after calling this, meaning the request was handled.
        /// </summary>
        public void SendTryAgain()
        {
            prvUserVerification = null;
            prvSDK.ShowMessage("لطفا دوباره سعی کنید", Message_Timeout, prvIP, (int)prvPort, BlockingSound, TimeoutSound, tryCount);
            prvSDK.PlaySound(Sound_TryAgain, prvIP, prvPort, BlockingSound, TimeoutSound, tryCount);
        }

        #region Convert

        /// <summary>
        /// Right-aligns the card bytes in an 8-byte buffer and reads them big-endian as a decimal
        /// string. For example, {01,02,03,04} fills buffer[4..7]; reversing gives
        /// {04,03,02,01,00,00,00,00}, and ToInt64 on a little-endian machine returns 16909060. Null
        /// input returns null.
        /// </summary>
        public string ConvertCard(byte[] data)
        {
            if (data != null)
            {
                byte[] buffer = new byte[8];
                if (data.Length < 8)
                    data.CopyTo(buffer, 8 - data.Length >= 0 ? 8 - data.Length : 0);
                else
                {
                    // For 8 or more bytes, a leading zero keeps bytes 1 to 4; otherwise bytes 0 to
                    // 4 are kept. Anything past that is dropped.
                    if (data.First() == 0)
                        Array.Copy(data, 1, buffer, 4, 4);
                    else
                        Array.Copy(data, 0, buffer, 3, 5);

                }
                // Reversing before a little-endian read makes the first buffer byte the most
                // significant.
                return BitConverter.ToInt64(buffer.Reverse().ToArray(), 0).ToString();
            }
            return null;
        }

        /// <summary>
        /// Null input or input under 400 bytes returns null. Longer input is converted through
        /// UCBioApi inside an unmanaged memory scope, and the array is produced with ConvertToArray
        /// before the using block disposes that scope.
        /// </summary>
        public byte[] ConvertFinger(byte[] data)
        {
            if ((data?.Length ?? 0) >= 400)
            {
                using (UnmanegedMemoryScope scope = UnmanegedMemoryScope.Begin())
                {
                    var exportData = UCBioApi.ConvertToExportData(data, TemplateFormat.UNION, FingerID.UNKNAWN, scope);
                    data = UCBioApi.ConvertToArray(exportData);
                }
                
            }
            else
            {
                data = null;
            }
            return data;
        }

        /// <summary>
        /// Drops 0xCF and 0xFF bytes and appends each remaining byte as its decimal number, not as
        /// a character: {3, 4, 0xFF} gives "34" and {0x31} gives "49". Null returns an empty
        /// string.
        /// </summary>
        public string ConvertPassword(byte[] data)
        {
            string password = string.Empty;
            if (data != null)
            {
                data.Where(n => n != 0xcf && n != 0xff).ForEach(n => password += n);
            }
            return password;
        }

        #endregion

        public UserVerification Verification { get => prvUserVerification; set => prvUserVerification = value; }

        /// <summary>
        /// Attach handlers before any identification method runs: each event is invoked without a
        /// null check, so a missing handler throws NullReferenceException. OneToN and User results
        /// are dereferenced directly, while OneToOne results are checked with ?..
        /// </summary>
        public event Func<byte[], DeviceIdentificationType, Result> OneToN;
        public event Func<byte[], DeviceIdentificationType, long, Result> OneToOne;
        public event Func<long, Result> User;

        /// <summary>
        /// A null Code from OneToN means no match; when Code is set, Mode must be set too, because
        /// Mode.Value is read.
        /// </summary>
        public class Result
        {
            public long? Code { get; set; }
            public IdentificationMode? Mode { get; set; }
            public bool IsIdentify { get; set; }
            public string Name { get; set; }
            public bool IsAdmin { get; set; }
        }
        /// <summary>
        /// Names the factor that triggered HandleRequest, so that factor is not prompted again.
        /// </summary>
        public enum HandleType
        {
            None,
            User,
            Password,
            Card,
            Finger,
        }

        #region Send

        /// <summary>
        /// Only the five listed commands are sent; any other command returns without contacting the
        /// device. Each result goes out with an empty clsUserInfo.
        /// </summary>
        public void SendResult(CUDP.ServerModeCommand command)
        {

            switch (command)
            {
                case CUDP.ServerModeCommand.Success:
                case CUDP.ServerModeCommand.Info:
                case CUDP.ServerModeCommand.Denied:
                case CUDP.ServerModeCommand.Error:
                case CUDP.ServerModeCommand.MultiCard:
                    break;
                default:
                    return;
            }
            clsUserInfo user = new clsUserInfo();

            prvSDK.ServerModeSendResultToDevice(prvIP, prvPort, BlockingSound, TimeoutSound, 3, command, true, user, true);

        }
        #endregion

        /// <summary>
        /// Prompts for factors in a fixed order (finger, card, password) and stops at the first
        /// that returns true. A step is skipped if the verification does not require it, and finger
        /// and card are also skipped when they triggered this call. Each prompted one-to-one method
        /// may call HandleRequest again, so the chain recurses. Requires a non-null verification.
        /// </summary>
        public bool HandleRequest(HandleType type)
        {
            bool isSuccess = false;

            if (prvUserVerification.EnrollFinger && type != HandleType.Finger)
                isSuccess = FingerOneToOne(GetFinger());

            if (!isSuccess && prvUserVerification.RegisterCard && type != HandleType.Card)
                isSuccess = CardOneToOne(GetCard());

            if (!isSuccess && prvUserVerification.RegisterPassword)
                isSuccess = PasswordOneToOne(GetPassword());

            return isSuccess;
        }

        /// <summary>
        /// An unexpired verification means a first factor already matched, so the card is checked
        /// against that employee instead of being searched for.
        /// </summary>
        public void CardOneToN(string card)
        {
            if (!string.IsNullOrEmpty(card))
            {

                if (prvUserVerification != null)
                    if (!prvUserVerification.IsExpir)
                    {
                        CardOneToOne(card);
                        return;
                    }

                // The card text is encoded with the system default encoding before the 1:N lookup.
                var oneToN = OneToN.Invoke(Encoding.Default.GetBytes(card), DeviceIdentificationType.Card);
                if (oneToN.Code != null)
                {
                    prvUserVerification = new UserVerification(oneToN.Code.Value, oneToN.Mode.Value);
                    prvUserVerification.Card = true;
                    // If this single factor already satisfies the verification, the user is shown
                    // at once; otherwise HandleRequest asks for the remaining factors.
                    if (prvUserVerification.Identified)
                    {
                        var user = User(prvUserVerification.EmployeeCode);
                        SendIden(user.Name, user.IsAdmin);
                        return;
                    }
                    else if (HandleRequest(HandleType.Card))
                    {
                        return;
                    }
                    else
                    {
                        // Clearing here makes the check below show try-again.
                        prvUserVerification = null;
                    }

                }


            }
            // Empty cards, no match and failed follow-ups reach this point; unless the state holds
            // a card-marked verification, it is reset and try-again is shown.
            if (prvUserVerification?.Card != true)
            {
                prvUserVerification = null;
                SendTryAgain();
            }
        }

        /// <summary>
        /// Mirrors CardOneToN for fingerprints, but the bytes go to OneToN unconverted, while the
        /// one-to-one path converts them first.
        /// </summary>
        public void FingerOneToN(byte[] finger)
        {
            if (finger != null)
            {

                if (prvUserVerification != null)
                    if (!prvUserVerification.IsExpir)
                    {
                        FingerOneToOne(finger);
                        return;
                    }

                var oneToN = OneToN.Invoke(finger, DeviceIdentificationType.Finger);
                if (oneToN.Code != null)
                {
                    prvUserVerification = new UserVerification(oneToN.Code.Value, oneToN.Mode.Value);
                    prvUserVerification.Finger = true;
                    if (prvUserVerification.Identified)
                    {
                        var user = User(prvUserVerification.EmployeeCode);
                        SendIden(user.Name, user.IsAdmin);
                        return;
                    }
                    else if (HandleRequest(HandleType.Finger))
                    {
                        return;
                    }
                    else
                    {
                        prvUserVerification = null;
                    }

                }


            }
            if (prvUserVerification?.Finger != true)
            {
                prvUserVerification = null;
                SendTryAgain();
            }
        }

        /// <summary>
        /// Checks the password against the employee chosen by an earlier 1:N match, so the
        /// verification must not be null. On a match it marks the factor, then either finishes or
        /// asks for further factors.
        /// </summary>
        public bool PasswordOneToOne(string password)
        {
            if (!string.IsNullOrEmpty(password))
            {

                var oneToOne = OneToOne.Invoke(Encoding.Default.GetBytes(password), DeviceIdentificationType.Normal, prvUserVerification.EmployeeCode);
                if (oneToOne?.IsIdentify == true)
                {
                    prvUserVerification.Password = true;
                    if (prvUserVerification.Identified)
                    {
                        var user = User(prvUserVerification.EmployeeCode);
                        SendIden(user.Name, user.IsAdmin);
                        return true;
                    }
                    else
                    {
                        return HandleRequest(HandleType.Password);
                    }
                }


            }
            // On a failed match with OrIdentify set, it returns false so the calling HandleRequest
            // tries the next factor; otherwise it shows try-again and returns true to end the
            // chain.
            if (prvUserVerification.Password != true)
            {
                if (prvUserVerification.OrIdentify)
                {
                    prvUserVerification.Password = false;
                    return false;
                }
                else
                {
                    SendTryAgain(); return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Follows the same result rules as PasswordOneToOne, except that an expired verification
        /// restarts a 1:N search for this card and reports true.
        /// </summary>
        public bool CardOneToOne(string card)
        {
            if (!string.IsNullOrEmpty(card))
            {

                if (prvUserVerification.IsExpir)
                {
                    CardOneToN(card);
                    return true;
                }
                var oneToOne = OneToOne.Invoke(Encoding.Default.GetBytes(card), DeviceIdentificationType.Card, prvUserVerification.EmployeeCode);
                if (oneToOne?.IsIdentify == true)
                {
                    prvUserVerification.Card = true;
                    if (prvUserVerification.Identified)
                    {
                        var user = User(prvUserVerification.EmployeeCode);
                        SendIden(user.Name, user.IsAdmin);
                        return true;
                    }
                    else
                    {
                        return HandleRequest(HandleType.Card);
                    }
                }


            }
            if (prvUserVerification.Card != true)
            {
                if (prvUserVerification.OrIdentify)
                {
                    prvUserVerification.Card = false;
                    return false;
                }
                else
                {
                    SendTryAgain(); return true;
                }

            }
            return false;
        }

        /// <summary>
        /// An expired verification is discarded, and the finger restarts a 1:N search that reports
        /// true. Otherwise the raw minutiae pass through ConvertFinger, so input under 400 bytes
        /// counts as a failed match.
        /// </summary>
        public bool FingerOneToOne(byte[] finger)
        {
            if (prvUserVerification.IsExpir)
            {
                prvUserVerification = null;
                FingerOneToN(finger);
                return true;
            }
            finger = ConvertFinger(finger);
            if (finger != null)
            {

                var oneToOne = OneToOne.Invoke(finger, DeviceIdentificationType.Finger, prvUserVerification.EmployeeCode);

                if (oneToOne?.IsIdentify == true)
                {
                    prvUserVerification.Finger = true;
                    if (prvUserVerification.Identified)
                    {
                        var user = User(prvUserVerification.EmployeeCode);
                        SendIden(user.Name, user.IsAdmin);
                        return true;
                    }
                    else
                    {
                        return HandleRequest(HandleType.Finger);
                    }
                }


            }
            if (prvUserVerification.Finger != true)
            {
                if (prvUserVerification.OrIdentify)
                {
                    prvUserVerification.Finger = false;
                    return false;
                }
                else
                {
                    SendTryAgain();
                    return true;
                }
            }
            return false;
        }

    }
}
