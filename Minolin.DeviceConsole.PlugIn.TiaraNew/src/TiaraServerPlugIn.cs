/*
 * Declares the Tiara plug-in family: an abstract base that registers password and card categories
 * and the DeviceName, Port and Timeout parameters, and four concrete plug-ins that each report a
 * fingerprint template format and size. The base answers custom device commands and custom traffic
 * types with NotSupported. The Titan variant also registers a face category and overrides
 * SetEmployee. That override turns each Employee into a device user model, sends the users to the
 * terminal in batches through DoWork and TiaraServerManagerPrivate, waits Delaytime, then sets one
 * on-screen message per distinct message text. ExpectedResult values tag each DoWork call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Minolin.DeviceConsole.Service.PlugIn;
using Solmevel.PlugInManagement;
using Minolin.Utility.Fingerprint.Union;
using Minolin.DeviceConsole.PlugIn.TiaraNew.Properties;

namespace Minolin.DeviceConsole.PlugIn.TiaraNew
{
    /// <summary>
    /// Only GetTraffics has an explicit value; None is 0 and the rest count up from 1 in order, so
    /// GetGeneralSettings is 19 and inserting a member renumbers every member after it.
    /// </summary>
    public enum ExpectedResult
    {
        None,
        GetTraffics = 1,
        GetNewTraffics,
        GetFailNewTraffics,
        GetFailTraffics,
        GetEmployee,
        GetEmployeeSummaryInformations,
        SetEmployee,
        DeleteEmployee,
        SetGeneralSetting,
        GetIdentificationFormTerminal,
        SetTimeZone,
        UpdateDevice,
        MarkTraffic,
        SetMessage,
        GetSettingTerminal,
        SetSettingTerminal,
        GetSerialNumber,
        GetDeviceInfo,
        GetGeneralSettings
    }

    #region TiaraServer

    [Category((uint)DeviceCategory.PasswordCategory, nameof(Resources.Password), DeviceIdentificationType.Password)]
    [Category((uint)DeviceCategory.CardCategory, nameof(Resources.Card), DeviceIdentificationType.Card)]
    [PlugInParameter("DeviceName", typeof(string))]
    [PlugInParameter("Port", typeof(ushort), DefaultValue = "1883")]
    [PlugInParameter("Timeout", typeof(ushort), DefaultValue = "60")]
    public abstract partial class TiaraServer : DevicePlugIn
    {
        /// <summary>
        /// No device command is handled: the output is null and the result is always NotSupported.
        /// </summary>
        public override Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput)
        {
            commandOutput = null;
            return Result.NotSupported;
        }

        /// <summary>
        /// Returns an empty list rather than null, so a caller that ignores the NotSupported result
        /// can still enumerate it.
        /// </summary>
        public override Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics)
        {
            customTraffics = new List<CustomTrafficType>();
            return Result.NotSupported;
        }
    }

    /// <summary>
    /// The category IDs the console's other plug-ins use for the same identification kinds.
    /// </summary>
    public enum DeviceCategory : uint
    {
        PasswordCategory = 0,
        CardCategory = 1,
        Virdi400TemplateFormatCategory = 2,
        ISO500TemplateFormatCategory = 6,
        ISO600TemplateFormatCategory = 7,
        IdCardCategory = 12,
    }
    #endregion

    #region TiaraServerUinon400
    /// <summary>
    /// Same Union format and 400 size as the Titan plug-in; the registered name, ID and categories
    /// differ, and this class keeps the base SetEmployee.
    /// </summary>
    [Category((uint)DeviceCategory.Virdi400TemplateFormatCategory, nameof(Resources.VirdiCompatible), DeviceIdentificationType.FingerPrint)]
    [PlugIn("TiaraUnion400")]
    [PluginID("+wHxGfDX+I1vyMn7XQIOmsl2OCO0vX2oa/biNpfGQElikUYs7j70kMOXV7NyB43iBxHloAPPOEiAm9/p5CsSCuxLylrttJYL1WAVU9owEsaAC0n/Uq5zmVTDRhuJeccCvp5QvHIQ4xzwHmGF8SsYwo+LuSXnDPmr")]
    public class TiaraServerUinon400 : TiaraServer
    {
        public override TemplateFormat TemplateFormat => TemplateFormat.Union;

        public override TemplateSize TemplateSize => TemplateSize.size400;
    }
    #endregion

    #region TiaraServerISO500
    [Category((uint)DeviceCategory.ISO500TemplateFormatCategory, "ISO19784-1:2005 500B", DeviceIdentificationType.FingerPrint)]
    [PlugIn("TiaraISO500")]
    [PluginID("/9H3UO/XI0DXt0X/6+vbLINbPozgwi2oiagzEAndQDmasEVHDihRErZz/ZrcI2U8tmp8JD86HZkfWxvOfbYY1lpaqdNlqVy5KxR8YB0mtC3XG+PTZi0SA9cNpwOFBmfsuL109Xb7wDOfXVcSwfF6gTV1R4olbcF1")]
    public class TiaraServerISO500 : TiaraServer
    {
        public override TemplateFormat TemplateFormat => TemplateFormat.ISO19784_1_2005;
        public override TemplateSize TemplateSize => TemplateSize.size500;
    }
    #endregion

    #region TiaraServerISO600
    [Category((uint)DeviceCategory.ISO600TemplateFormatCategory, "ISO19784-1:2005 600B", DeviceIdentificationType.FingerPrint)]
    [PlugIn("TiaraISO600")]
    [PluginID("/9H3UO/XI0DXt0X/6+vbLINbPozgwi2oiagzEAndQDmasEVHDihRErZz/ZrcI2U8DSEblFnqSwQfWxvOfbYY1lpaqdNlqVy5KxR8YB0mtC3XG+PTZi0SA9cNpwOFBmfsuL109Xb7wDOfXVcSwfF6gTV1R4olbcF1")]
    public class TiaraServerISO600 : TiaraServer
    {
        public override TemplateFormat TemplateFormat => TemplateFormat.ISO19794_2_2005;
        public override TemplateSize TemplateSize => TemplateSize.size600;
    }
    #endregion

    #region TitanServerUinon400
    /// <summary>
    /// Registers a face category under the IdCardCategory ID alongside the fingerprint one; faces
    /// given to SetEmployee are parsed from the employee's face data below.
    /// </summary>
    [PlugIn("TitanUnion400")]
    [PluginID("xyHTUsaMxOdL7ryxD6crSpV1qIL4skLwajK0EPmGg8yM0HQLVZ2n161E8koZJbO1gne+I64PNLJc41mS4aALzQWlSQy5EC/4kwDKdubHHZ0k3bZc1fkPp0ogWYMycjTeE86sKZKnVY2Cm1C6Jntl5//3GbcDAzjx")]
    [Category((uint)DeviceCategory.Virdi400TemplateFormatCategory, nameof(Resources.VirdiCompatible), DeviceIdentificationType.FingerPrint)]
    [Category((uint)DeviceCategory.IdCardCategory, nameof(Resources.TitanCompatible), DeviceIdentificationType.Face)]
    public class TitanServerUinon400 : TiaraServer
    {
        public override TemplateFormat TemplateFormat => TemplateFormat.Union;
        public override TemplateSize TemplateSize => TemplateSize.size400;


        #region implment overrides...
        /// <summary>
        /// Sends employees in batches of at most fifty, then sets on-screen messages. A failed batch
        /// is returned at once, before any message is sent; message calls do not change the Result.
        /// </summary>
        public override Result SetEmployee(bool overwrite, List<Employee> employees)
        {
            prvIsSetEmployee = true;
            var massUserInfoMode = new MinolinTiara.Api.Models.MassUserInfoModel();
            int counter = 0;
            // The buffer holds at most fifty users; with fewer employees it is sized to fit, so a
            // list of 30 gives a 30-slot batch that is sent after the loop.
            massUserInfoMode.UserInfoModels = new MinolinTiara.Api.Models.UserInfoModel[employees.Count > 50 ? 50 : employees.Count];
            // GroupBy is deferred, so grouping runs at the message loop after the users are sent;
            // keys are trimmed and lowercased, so "Hi " and "hi" share one message, and employees
            // with no message get a null key.
            var grouped = employees.GroupBy(n => n.EmployeeMessage?.Trim().ToLower());
            Result result = Result.Successful;
            // complete marks that a final partial batch must be sent after the loop; it starts
            // true only when the whole list fits in one short batch, including an empty list,
            // which still sends an empty batch.
            var complete = employees.Count < 50;
            MinolinTiara.Api.Models.UserInfoModel user;
            Dictionary<string, object> extraData;
            IdentificationInfo fi, card, password, face;
            int itemsOffset;
            int count;
            MinolinTiara.Api.Models.FaceModel[] faces;
            long[] ids;
            Employee t;
            foreach (var emp in employees)
            {
                user = new MinolinTiara.Api.Models.UserInfoModel();
                user.Id = emp.EmployeeCode;
                user.Name = emp.FullName;
                user.VerificationType = (long)emp.IdentificationType;
                user.VerificationType = ConvertIdentificationType((int)emp.IdentificationType, false);

                // Only extra data for this device's category is kept; ToDictionary throws if two
                // entries share a UniqueName.
                extraData = emp.EmployeeExtraDatas?.Where(n => n.DeviceTypeKey == TiaraEmployeeCategoryName).ToDictionary(n => n.UniqueName, n => n.Value);
                // Both relays open unless extra data says otherwise; the stored values must be
                // boxed bools or the casts throw.
                user.OpenRelay1 = true;
                user.OpenRelay2 = true;
                if (extraData != null)
                {
                    if (extraData.ContainsKey("RelyOne"))
                    {
                        user.OpenRelay1 = (bool)extraData["RelyOne"];
                    }

                    if (extraData.ContainsKey("RelyTwo"))
                    {
                        user.OpenRelay2 = (bool)extraData["RelyTwo"];
                    }
                }

                if (emp.IsAdmin)
                    user.Level = MinolinTiara.Api.Models.UserType.Administrator;
                else
                    user.Level = MinolinTiara.Api.Models.UserType.Normal;

                // When IdentificationInfos is null, fingerprints, cards, password and faces are
                // all left unset on the model; otherwise only the first info of each type is used.
                if (emp.IdentificationInfos != null)
                {
                    fi = emp.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.FingerPrint);
                    if (fi != null)
                    {
                        user.Fingerprints = ConvertFromBinary(fi.IdentificationData, (int)emp.EmployeeCode);
                    }

                    card = emp.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Card);
                    if (card != null)
                    {
                        // Card numbers shorter than eight bytes are left-padded with ASCII '0'
                        // (0x30): the bytes "123" give age 5 and become "00000123". The loop runs
                        // from the end so each byte is shifted before its slot is overwritten;
                        // longer numbers pass unchanged.
                        user.Cards = CommonUtility.ConvertCardsFromBinaryBytes(card.IdentificationData).Select(n =>
                        {
                            count = n.Length;
                            if (count < 8)
                            {
                                Array.Resize(ref n, 8);
                                var age = n.Length - count;
                                for (var i = n.Length - 1; i >= 0; i--)
                                {
                                    if (i < age)
                                        n[i] = 0x30;
                                    else
                                        n[i] = n[i - age];
                                }
                            }

                            return System.Text.Encoding.UTF8.GetString(n);

                        }).ToArray();
                    }
                    else
                    {
                        user.Cards = new string[] { };
                    }

                    password = emp.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Password);
                    if (password != null)
                    {
                        // Decodes the password bytes as text in the system default code page, by
                        // way of a conversion to UTF-16.
                        user.Password =
                            System.Text.Encoding.Unicode.GetString(System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.Unicode,
                                password.IdentificationData));
                    }

                    face = emp.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Face);
                    if (face != null)
                    {
                        // Face data is a 32-bit count followed, for each face, by a 32-bit length
                        // and that many template bytes, read in machine byte order; one face of 3
                        // bytes takes 4 + 4 + 3 = 11 bytes.
                        itemsOffset = 0;
                        count = BitConverter.ToInt32(face.IdentificationData, itemsOffset);
                        itemsOffset += 4;
                        faces = new MinolinTiara.Api.Models.FaceModel[count];
                        int size;
                        for (var f = 0; f < count; f++)
                        {
                            faces[f] = new MinolinTiara.Api.Models.FaceModel();
                            size = BitConverter.ToInt32(face.IdentificationData, itemsOffset);
                            itemsOffset += 4;
                            faces[f].Template = new byte[size];
                            Buffer.BlockCopy(face.IdentificationData, itemsOffset, faces[f].Template, 0, size);
                            itemsOffset += size;
                            faces[f].UserId = emp.EmployeeCode;
                        }

                        user.Faces = faces;
                    }
                    else
                    {
                        user.Faces = new MinolinTiara.Api.Models.FaceModel[] { };
                    }
                }

                if (emp.ImageData != null)
                {
                    // Copies the image so the model does not share the employee's buffer.
                    user.Image = new byte[emp.ImageData.Length];
                    Buffer.BlockCopy(emp.ImageData, 0, user.Image, 0, emp.ImageData.Length);
                }

                // Employees not marked Inclusive are sent locked.
                user.Locked = !emp.Inclusive;

                // Slot counter % 50 reuses the same array after each full batch has been sent.
                massUserInfoMode.UserInfoModels[counter % 50] = user;
                counter++;
                // Trace for 120 employees: batches go at 50 and 100; at 100, 100 + 50 exceeds 120,
                // so the buffer is replaced with a 20-slot array and complete is set, and those 20
                // are sent after the loop. At exactly 50 or 100 employees the last full batch ends
                // the list, so nothing more is sent.
                if (counter % 50 == 0)
                {
                    result = DoWork(() =>
                    {
                        CleanResult();
                        TiaraServerManagerPrivate.MassUserInsertTask(TerminalName, massUserInfoMode);
                    }, "SetEmployee", ExpectedResult.SetEmployee);
                    // The first failed batch ends the call, so later batches and all messages are
                    // skipped.
                    if (result != Result.Successful)
                        return result;
                    if (counter + 50 > employees.Count && counter != employees.Count)
                    {
                        SendMessage($"extra : {(employees.Count - counter)}", MessageType.Warning);
                        massUserInfoMode.UserInfoModels = new MinolinTiara.Api.Models.UserInfoModel[(employees.Count - counter)];
                        complete = true;
                    }
                }
            }
            if (complete)
            {
                SendMessage($"extrapart : {(complete)}", MessageType.Warning);
                result = DoWork(() =>
                {
                    CleanResult();
                    TiaraServerManagerPrivate.MassUserInsertTask(TerminalName, massUserInfoMode);
                }, "SetEmployee", ExpectedResult.SetEmployee);
                if (result != Result.Successful)
                    return result;
            }
            // Waits Delaytime after the users are sent and before any message is set.
            System.Threading.Thread.Sleep(Delaytime);
            foreach (var messageGroup in grouped)
            {
                // Groups with a null or empty key are skipped, so only employees with message text
                // get a message.
                if (!string.IsNullOrEmpty(messageGroup.Key))
                {
                    ids = messageGroup.Select(n => n.EmployeeCode).ToArray();
                    // The text sent is the first employee's original, untrimmed message, not the
                    // lowercased key.
                    t = messageGroup.First();
                    var messageModel = new MinolinTiara.Api.Models.MessageDataModel(ids, t.EmployeeMessage, 1000, 2000);
                    // The Result of each message call is discarded, so the method returns the last
                    // batch's result.
                    DoWork(() =>
                    {
                        TiaraServerManagerPrivate.SetMessageAsyncTask(TerminalName, messageModel);
                    }, "SetEmployee--SetMessage", ExpectedResult.None);
                }
            }
            return result;
        }
        #endregion
    }
    #endregion

}
