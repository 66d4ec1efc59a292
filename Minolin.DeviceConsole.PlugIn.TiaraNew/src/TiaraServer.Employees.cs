/*
 * Turns Employee records into UserInfoModel objects and sends them, and the device date and time,
 * to the terminal named by prvTerminalName through TiaraServerManagerPrivate. Most requests run
 * inside DoWork with an operation label and an ExpectedResult, and the employee writes then pause
 * for Delaytime before the next step. Bulk insert can be followed by per-message calls, bulk
 * removal is split into batches of MaxCountSend, and the clock is read and written as epoch values
 * through StaticHelpers. The prvResultCall field is cleared before most requests and shared across
 * these methods.
 */
using MinolinTiara.Api;
using MinolinTiara.Api.Helpers;
using MinolinTiara.Api.Models;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Minolin.DeviceConsole.PlugIn.TiaraNew
{
    public abstract partial class TiaraServer : DevicePlugIn
    {
        public override Result SetEmployee(bool overwrite, List<Employee> employees)
        {
            var massUserInfoMode = new MassUserInfoModel();
            // Raised before any conversion, so it stays set even if building a model throws part
            // way through.
            prvIsSetEmployee = true;
            var cnt = 0;
            massUserInfoMode.UserInfoModels = new UserInfoModel[employees.Count];
            // Employees are grouped by their message trimmed and lower-cased, so "Hi " and "hi"
            // fall into one group, and all employees without a message share the null key. The
            // grouping is deferred and is evaluated when it is counted and looped below.
            var byMessageAll = employees.GroupBy(n => n.EmployeeMessage?.Trim().ToLower());
            foreach (var employee in employees)
            {
                var userInfo = new UserInfoModel();
                userInfo.Id = employee.EmployeeCode;
                userInfo.Name = employee.FullName;
                userInfo.VerificationType = (int)employee.IdentificationType;
                // The raw cast on the previous line is overwritten here; only the converted value
                // reaches the device.
                userInfo.VerificationType = ConvertIdentificationType((int)employee.IdentificationType);
                // Only extra data whose DeviceTypeKey matches TiaraEmployeeCategoryName is used,
                // keyed by UniqueName. ToDictionary throws if two such entries share a UniqueName.
                var employeeExtraDatas = employee.EmployeeExtraDatas?.Where(n => n.DeviceTypeKey == TiaraEmployeeCategoryName).ToDictionary(n => n.UniqueName, n => (object)n.Value);
                // Both relays default to open and are only changed by a "RelyOne" or "RelyTwo"
                // entry, whose value must unbox as bool.
                userInfo.OpenRelay1 = true;
                userInfo.OpenRelay2 = true;
                if (employeeExtraDatas != null)
                {
                    if (employeeExtraDatas.ContainsKey("RelyOne"))
                    {
                        userInfo.OpenRelay1 = (bool)employeeExtraDatas["RelyOne"];
                    }
                    if (employeeExtraDatas.ContainsKey("RelyTwo"))
                    {
                        userInfo.OpenRelay2 = (bool)employeeExtraDatas["RelyTwo"];
                    }
                }
                // Admins go to the device as level 1 and everyone else as level 2.
                if (employee.IsAdmin)
                {
                    userInfo.Level = 1;
                }
                else
                {
                    userInfo.Level = 2;
                }
                if (employee.IdentificationInfos != null)
                {
                    // Only the first fingerprint entry is sent. The employee code is narrowed to
                    // int for the conversion.
                    var ifFinger = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.FPTemplate09Periter);
                    if (ifFinger != null)
                    {
                        userInfo.Fingerprints = ConvertFromBinary(ifFinger.IdentificationData, (int)employee.EmployeeCode);
                    }
                    var ifCard = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Card);
                    if (ifCard != null)
                    {
                        userInfo.Cards = CommonUtility.ConvertCardsFromBinaryStrings(ifCard.IdentificationData).ToArray();

                        for (int i = 0; i < userInfo.Cards.Length; i++)
                        {
                            userInfo.Cards[i] = userInfo.Cards[i];
                        }

                    }
                    else
                    {
                        userInfo.Cards = new string[0];
                    }
                    var ifPassword = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Password);
                    if (ifPassword != null)
                    {
                        // The password bytes are read in the system default encoding and turned
                        // into a string by re-encoding them as UTF-16.
                        userInfo.Password = Encoding.Unicode.GetString(Encoding.Convert(Encoding.Default, Encoding.Unicode, ifPassword.IdentificationData));
                    }
                }
                // The image is copied into a new array, so the model does not share the employee's
                // buffer.
                if (employee.ImageData != null)
                {
                    userInfo.Image = new byte[employee.ImageData.Length];
                    Buffer.BlockCopy(employee.ImageData, 0, userInfo.Image, 0, employee.ImageData.Length);
                }

                // Employees not marked Inclusive are sent locked.
                userInfo.Locked = !employee.Inclusive;
                massUserInfoMode.UserInfoModels[cnt++] = userInfo;
            }

            Result res;
            // Messages are only sent when there are at least two distinct message groups. When all
            // employees share one message, or none has one, only the insert is made.
            if (byMessageAll.Count() > 1)
            {
                res = DoWork(() =>
                {
                    prvResultCall = null;
                    TiaraServerManagerPrivate.MassUserInsertTask(prvTerminalName, massUserInfoMode);
                }, "SetEmployee", ExpectedResult.SetEmployee);

                // Runs even when the insert failed, so a failure still costs Delaytime before it
                // is returned.
                Thread.Sleep(Delaytime);
                // A failed insert is returned before any message is sent.
                if (res != Result.Success)
                    return res;

                foreach (var itemByMessage in byMessageAll)
                {
                    var usrModel = new MassUserMessageModel();
                    usrModel.UserIds = new long[itemByMessage.Count()];
                    // The group's text comes from its first member as written, not from the
                    // trimmed lower-case key. A group of employees without a message sends a null
                    // message.
                    usrModel.Message = itemByMessage.First().EmployeeMessage;
                    int indexUsr = 0;
                    foreach (var item in itemByMessage)
                    {
                        usrModel.UserIds[indexUsr++] = item.EmployeeCode;
                    }
                    prvResultCall = null;
                    // These message calls are not run through DoWork, and their outcome is not
                    // checked. res is set to Success after each one.
                    TiaraServerManagerPrivate.MassUserMessageTask(prvTerminalName, usrModel);
                    Thread.Sleep(Delaytime);
                    res = Result.Success;
                }
            }
            else
            {
                res = DoWork(() =>
                {
                    prvResultCall = null;
                    TiaraServerManagerPrivate.MassUserInsertTask(prvTerminalName, massUserInfoMode);
                }, "SetEmployee", ExpectedResult.SetEmployee);

                Thread.Sleep(Delaytime);
            }



            return res;
        }

        /// <summary>
        /// Unlike the list overload, this one ignores extra data, so both relays are always open.
        /// It also never sets Locked, and it does send face templates.
        /// </summary>
        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            var user = new UserInfoModel();
            user.Id = employee.EmployeeCode;
            user.Name = employee.FullName;
            user.VerificationType = (int)employee.IdentificationType;
            user.VerificationType = ConvertIdentificationType((int)employee.IdentificationType);
            user.OpenRelay1 = true;
            user.OpenRelay2 = true;
            if (employee.IsAdmin)
            {
                user.Level = 1;
            }
            else
            {
                user.Level = 2;
            }
            if (employee.IdentificationInfos != null)
            {

                var ifFinger = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.FPTemplate09Periter);
                if (ifFinger != null)
                {
                    user.Fingerprints = ConvertFromBinary(ifFinger.IdentificationData, (int)employee.EmployeeCode);
                }
                var ifCard = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Card);
                if (ifCard != null)
                {
                    // Each card shorter than 8 bytes is left-padded with ASCII '0' (48) to 8
                    // bytes. For example, "1234" becomes "00001234". Longer cards are passed
                    // through unchanged before being decoded as UTF-8.
                    user.Cards = ifCard.IdentificationData.ConvertCardsFromBinaryBytes().Select(n =>
                    {
                        var lenght = n.Length;

                        if (lenght < 8)
                        {
                            Array.Resize(ref n, 8);

                            var lenWithTen = n.Length - lenght;

                            // The copy walks from the end so that each byte is moved right before
                            // its source slot is overwritten. With 4 bytes and a shift of 4, slots
                            // 7..4 take bytes 3..0, and slots 3..0 then get '0'.
                            for (var i = n.Length - 1; i >= 0; i--)
                            {
                                if (i < lenWithTen)
                                    n[i] = 48;
                                else
                                {
                                    n[i] = n[i - lenWithTen];
                                }
                            }
                        }

                        return Encoding.UTF8.GetString(n);
                    }).ToArray();
                }
                else
                {
                    user.Cards = new string[0];
                }
                var ifPassword = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Password);
                if (ifPassword != null)
                {
                    user.Password = Encoding.Unicode.GetString(Encoding.Convert(Encoding.Default, Encoding.Unicode, ifPassword.IdentificationData));
                }
                var ifFace = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Face);
                if (ifFace != null)
                {
                    // The face data is laid out as an Int32 count, then for each face an Int64 id,
                    // an Int32 template length and the template bytes, read in the machine's byte
                    // order. One face with a 3-byte template therefore takes 4+8+4+3 = 19 bytes.
                    var index = 0;
                    var count = BitConverter.ToInt32(ifFace.IdentificationData, index);
                    index += 4;
                    var faces = new FaceModel[count];
                    for (var i = 0; i < count; i++)
                    {
                        faces[i] = new FaceModel();
                        faces[i].Id = BitConverter.ToInt64(ifFace.IdentificationData, index);
                        index += 8;
                        var templateLength = BitConverter.ToInt32(ifFace.IdentificationData, index);
                        index += 4;
                        faces[i].Template = new byte[templateLength];
                        Buffer.BlockCopy(ifFace.IdentificationData, index, faces[i].Template, 0, templateLength);
                        index += templateLength;
                        // Every face is tagged with the employee code, whatever user the stored
                        // data came from.
                        faces[i].UserId = employee.EmployeeCode;
                    }
                    user.Faces = faces;
                }
                else
                {
                    user.Faces = new FaceModel[0];
                }
            }
            if (employee.ImageData != null)
            {
                user.Image = new byte[employee.ImageData.Length];
                Buffer.BlockCopy(employee.ImageData, 0, user.Image, 0, employee.ImageData.Length);
            }
            var res = DoWork(() =>
            {
                prvResultCall = null;
                // overwrite picks an update of an existing user; otherwise the user is added.
                if (overwrite)
                {
                    TiaraServerManagerPrivate.UpdateUserAsyncTask(prvTerminalName, user);
                }
                else
                {
                    TiaraServerManagerPrivate.AddUserAsyncTask(prvTerminalName, user);
                }
            }, "SetEmployee", ExpectedResult.SetEmployee);
            Thread.Sleep(Delaytime);
            return res;
        }

        public override Result DeleteEmployee(long? employeeCode)
        {
            return DoWork(() =>
            {
                // A null code removes every user on the terminal instead of a single one.
                if (employeeCode != null)
                {
                    var userIdModel = new UserIdModel { UserId = employeeCode.Value };
                    TiaraServerManagerPrivate.DeleteUserByIdAsyncTask(prvTerminalName, userIdModel);
                }
                else
                {
                    TiaraServerManagerPrivate.DeleteAllUsersAsyncTask(prvTerminalName);
                }
            }, "DeleteEmployee", ExpectedResult.DeleteEmployee);
        }

        public override Result DeleteEmployee(List<long> employeeCodes)
        {
            // The codes are sent in batches of MaxCountSend, which must be non-zero. For example,
            // 250 codes with a batch size of 100 give 2 full batches plus a remainder of 50, so 3
            // batches: [0,100), [100,200) and [200,250). An empty list makes no calls and returns
            // Success.
            var times = employeeCodes.Count / MaxCountSend;
            var remainder = employeeCodes.Count % MaxCountSend;
            var massUserRemoveModel = new MassUserRemoveModel();
            if (remainder != 0)
                times++;
            for (var i = 0; i < times; i++)
            {
                var count = MaxCountSend;
                if (remainder != 0 && (i == times - 1))
                {
                    count = remainder;
                }
                // The same removal model is reused, and its UserIds are replaced for each batch.
                massUserRemoveModel.UserIds = employeeCodes.GetRange(i * MaxCountSend, count).ToArray();

                var res = DoWork(() =>
                {
                    prvResultCall = null;
                    TiaraServerManagerPrivate.MassUserRemoveTask(prvTerminalName, massUserRemoveModel);
                }, "SetEmployee", ExpectedResult.DeleteEmployee);
                // The loop stops at the first failed batch. Batches already sent stay removed.
                if (res != Result.Success)
                    return res;
            }
            return Result.Success;
        }

        public override Result GetGeneralSettings(out GeneralSettings setting)
        {
            Result res; DeviceDateTimeInfoModel data;
            res = DoWork(() =>
            {
                TiaraServerManagerPrivate.GetDateTimeInfoAsyncTask(prvTerminalName);
            }, out data, "GetGeneralSettings", ExpectedResult.GetGeneralSettings);

            // On failure the caller gets a fresh GeneralSettings with nothing filled in.
            setting = new GeneralSettings();
            if (res == Result.Success)
            {
                SendMessage("DeviceTimeZone res" + data.TimeZoneModel.TimeZone, MessageType.Info);
                // The device's epoch date is converted using the device's own time zone. Time is
                // then taken from that same value, so Date and Time describe one instant.
                setting.Date = StaticHelpers.GetDateTimeFromEpoch(data.DateModel.Date, data.TimeZoneModel.TimeZone);
                setting.Time = setting.Date.Value.TimeOfDay;
            }
            return res;
        }

        public override Result SetGeneralSetting(GeneralSettings setting)
        {
            // The first branch that matches wins: date and time together, then date alone, then
            // time alone. If neither is set, nothing is sent.
            if (setting.Date != null && setting.Time != null)
            {
                // Only the calendar part of Date and the hours, minutes and seconds of Time are
                // combined, so milliseconds are dropped.
                var value = new DateTime(setting.Date.Value.Year, setting.Date.Value.Month, setting.Date.Value.Day, setting.Time.Value.Hours, setting.Time.Value.Minutes, setting.Time.Value.Seconds);
                var date = new DateModel(StaticHelpers.GetEpochTime(value));
                SendMessage($"(SetGeneralSetting) Send(1) Time To device Date:{setting.Date} Time:{setting.Time} TimeZoneInfo:{TimeZoneInfo.Local}", MessageType.Debug);
                TiaraServerManagerPrivate.SetDateTimeAsyncTask(date, prvTerminalName);
            }
            else if (setting.Date != null)
            {
                // Here the whole Date value is converted, including any time-of-day it carries.
                var dateModel = new DateModel(StaticHelpers.GetEpochTime(setting.Date.Value));
                SendMessage($"(SetGeneralSetting) Time To device Date:{setting.Date} TimeZoneInfo:{TimeZoneInfo.Local}", MessageType.Debug);
                TiaraServerManagerPrivate.SetDateAsyncTask(dateModel, prvTerminalName);
            }
            else if (setting.Time != null)
            {
                var TimeModel = new TimeModel(setting.Time.Value.Hours, setting.Time.Value.Minutes, setting.Time.Value.Seconds);
                SendMessage($"(SetGeneralSetting) Send(3) Time To device Time:{setting.Time}", MessageType.Debug);
                TiaraServerManagerPrivate.SetTimeAsyncTask(TimeModel, prvTerminalName);
            }

            SendMessage("(SetGeneralSetting) Send(4) ", MessageType.Info);


            // These requests do not go through DoWork, so Success is returned without waiting for
            // the device's reply.
            return Result.Success;
        }
    }
}
