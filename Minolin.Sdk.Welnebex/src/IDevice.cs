using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// Every device operation comes as a blocking method and a Task-returning twin with the same
    /// arguments, so a change to one must be made to both. Log and user-list calls return
    /// IAwaiterCollection, which is both the awaiter and the enumerator of its items. OnConnected
    /// handlers return bool. When several handlers are attached, invoking the event directly yields
    /// only the last handler's result. Only the blocking four-argument GetRemoteUser lets name
    /// default to null; the async form has no default. Keypad(bool) returns a string while the
    /// parameterless Keypad returns bool, so the overloads are not interchangeable. DeleteUser
    /// takes the whole User, while DeleteUserAccess takes the raw Int64 ID.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// اتصال دستگاه
        /// </summary>
        event ConnectedDevice OnConnected;
        /// <summary>
        /// ترافیک لحظه ای
        /// </summary>
        event RealTimeTraffic OnRealTimeTraffic;
        /// <summary>
        /// قطع اتصال دستگاه
        /// </summary>
        event DisconnectedDevice OnDisconnected;
        /// <summary>
        /// وضعیت درب
        /// </summary>
        event Door OnDoor;
        /// <summary>
        /// پین
        /// </summary>
        event Pin OnPin;
        /// <summary>
        /// سریال دستگاه
        /// </summary>
        string Serial { get; }
        /// <summary>
        /// اتصال
        /// </summary>
        bool IsConnected { get;}
        /// <summary>
        /// قطع اتصال
        /// </summary>
        void Disconnected();
        #region "Time"
        /// <summary>
        /// گرفتن زمان سیستم
        /// </summary>
        /// <returns></returns>
        Task<DateTime?> GetDateTimeAsync();
        /// <summary>
        /// گرفتن زمان سیستم
        /// </summary>
        /// <returns></returns>
        DateTime? GetDateTime();
        /// <summary>
        /// تغییر زمان سیستم
        /// </summary>
        /// <param name="time">زمان مورد نظر تغییر</param>
        /// <returns></returns>
        Task<bool> SetDateTimeAsync(DateTime time);
        /// <summary>
        /// تغییر زمان سیستم
        /// </summary>
        /// <param name="time">زمان مورد نظر تغییر</param>
        /// <returns></returns>
        bool SetDateTime(DateTime time);
        #endregion
        #region "Logs"
        /// <summary>
        /// خطوط ترافیک جدید ثبت شده را می گرداند
        /// </summary>
        /// <returns></returns>
        Task<IAwaiterCollection<ITraffic>> GetNewLogsAsync();
        /// <summary>
        /// خطوط ترافیک جد ثبت شده را می گرداند
        /// </summary>
        /// <returns></returns>
        IEnumerator<ITraffic> GetNewLogs();
        /// <summary>
        /// خطوط ترافیک ثبت شده را به ترتیب زمانی می گرداند
        /// </summary>
        /// <param name="from">از تاریخ</param>
        /// <param name="to">تا تاریخ</param>
        /// <returns></returns>
        /// <remarks>
        /// پارامتر اول تاریخ شروع می باشد و باید کمتر از تاریخ پایانی باشد
        /// </remarks>
        Task<IAwaiterCollection<ITraffic>> GetAllLogsAsync(DateTime? from, DateTime? to);
        /// <summary>
        /// خطوط ترافیک ثبت شده را به ترتیب زمانی می گرداند
        /// </summary>
        /// <param name="from">از تاریخ</param>
        /// <param name="to">تا تاریخ</param>
        /// <returns></returns>
        /// <remarks>
        /// پارامتر اول تاریخ شروع می باشد و باید کمتر از تاریخ پایانی باشد
        /// </remarks>
        IEnumerator<ITraffic> GetAllLogs(DateTime? from, DateTime? to);
        #endregion
        #region "Setting"
        /// <summary>
        /// دریافت تنظیمات دستگاه
        /// </summary>
        /// <returns></returns>
        Task<SettingInfo> GetSettingAsync();
        /// <summary>
        /// دریافت تنظیمات دستگاه
        /// </summary>
        /// <returns></returns>
        SettingInfo GetSetting();
        /// <summary>
        /// تغییر تنظیمات دستگاه
        /// </summary>
        /// <param name="settingInfo">تنطیمات موجود در دستگاه</param>
        /// <returns></returns>
        Task<bool> SetSettingAsync(SettingInfo settingInfo);
        /// <summary>
        /// تغییر تنظیمات دستگاه
        /// </summary>
        /// <param name="settingInfo">تنظیمات موجود در دستگاه</param>
        /// <returns></returns>
        bool SetSetting(SettingInfo settingInfo);
        #endregion
        #region "User"
        /// <summary>
        /// خواندن لیست کاربران دستگاه
        /// </summary>
        /// <returns>لیست کاربران</returns>
        Task<IAwaiterCollection<UserBase>> GetUserListsAsync();
        /// <summary>
        /// خواندن لیست کاربران دستگاه
        /// </summary>
        /// <returns>لیست کاربران</returns>
        IEnumerator<UserBase> GetUserLists();
        /// <summary>
        /// گرفتن اطلاعات کاربر 
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        Task<User> GetUserInfoAsync(long UserID, IdentificationType identificationType);
        /// <summary>
        /// گرفتن اطلاعات کاربر 
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        User GetUserInfo(long UserID, IdentificationType identificationType);
        /// <summary>
        /// تغییر یا افزودن کاربر
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        Task<bool> SetUserInfoAsync(User user);
        /// <summary>
        /// تغییر یا افزودن کاربر
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        bool SetUserInfo(User user);
        /// <summary>
        /// حذف کاربر
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        Task<bool> DeleteUserAsync(User user);
        /// <summary>
        /// حذف کاربر
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        bool DeleteUser(User user);
        /// <summary>
        /// حذف همه کاربر ها
        /// </summary>
        /// <returns></returns>
        Task<bool> CleanUserAsync();
        /// <summary>
        /// حذف همه کاربر ها
        /// </summary>
        /// <returns></returns>
        bool CleanUser();
        /// <summary>
        /// گرفتن تنظیمات دستگاه
        /// </summary>
        /// <returns></returns>
        Task<DeviceInfo> GetDeviceInfoAsync();
        /// <summary>
        /// گرفتن تنظیمات دستگاه
        /// </summary>
        /// <returns></returns>
        DeviceInfo GetDeviceInfo();
        /// <summary>
        /// دریافت دسترسی های موجود در دستگاه
        /// </summary>
        /// <returns></returns>
        Task<Access> GetAccessAsync();
        /// <summary>
        /// دریافت دسترسی های موجود در دستگاه
        /// </summary>
        /// <returns></returns>
        Access GetAccess();
        /// <summary>
        /// تنظیم دسترسی های دستگاه
        /// </summary>
        /// <param name="access"></param>
        /// <returns></returns>
        Task<bool> SetAccessAsync(Access access);
        /// <summary>
        /// تنظیم دسترسی های دستگاه
        /// </summary>
        /// <param name="access"></param>
        /// <returns></returns>
        bool SetAccess(Access access);
        /// <summary>
        /// تنظیم دسترسی کاربر
        /// </summary>
        /// <param name="accessUser">جدول دسترسی ها</param>
        /// <returns></returns>
        bool SetUserAccess(IEnumerable<AccessUser> accessUsers);
        /// <summary>
        /// تنظیم دسترسی کاربر
        /// </summary>
        /// <param name="accessUser"></param>
        /// <returns></returns>
        Task<bool> SetUserAccessAsync(IEnumerable<AccessUser> accessUsers);
        /// <summary>
        /// حذف دسترسی کاربر
        /// </summary>
        /// <param name="userID">شماره شناساسی کاربر</param>
        /// <returns></returns>
        Task<bool> DeleteUserAccessAsync(Int64 userID);
        /// <summary>
        /// حذف دسترسی کاربر
        /// </summary>
        /// <param name="userID">شماره شناساسی کاربر</param>
        /// <returns></returns>
        bool DeleteUserAccess(Int64 userID);
        #endregion

        #region "Holiday"
        /// <summary>
        /// دریافت روز های تعطیل
        /// </summary>
        /// <param name="holidays"></param>
        /// <returns></returns>
        Task<bool> SetHolidayAsync(Holidays holidays);
        /// <summary>
        /// دریافت روز های تعطیل
        /// </summary>
        /// <param name="holidays"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException">تاریخ نامعتبر</exception>
        bool SetHoliday(Holidays holidays);
        #endregion

        #region "Command"
        /// <summary>
        /// گرفتن کاربر ذخیره شده در دستگاه
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="admin"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        Task<User> GetRemoteUserAsync(Int64 userID, IdentificationType identificationType, bool admin, string name);
        /// <summary>
        /// گرفتن کاربر ذخیره شده در دستگاه
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="admin"></param>
        /// <param name="name"></param>
        /// <param name="timeout">زمان انتظار بر اساس میلی ثانیه</param>
        /// <returns></returns>
        Task<User> GetRemoteUserAsync(Int64 userID, IdentificationType identificationType, bool admin, string name, int timeout);
        /// <summary>
        /// گرفتن کاربر ذخیره شده در دستگاه
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="admin"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        User GetRemoteUser(Int64 userID, IdentificationType identificationType, bool admin, string name = null);
        /// <summary>
        /// گرفتن کاربر ذخیره شده در دستگاه
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="admin"></param>
        /// <param name="name"></param>
        /// <param name="timeout">زمان انتظار بر اساس میلی ثانیه</param>
        /// <returns></returns>
        User GetRemoteUser(Int64 userID, IdentificationType identificationType, bool admin, string name, int timeout);
        /// <summary>
        /// باز کردن درب دستگاه که متصل به دستگاه میباشد
        /// </summary>
        /// <returns></returns>
        Task<bool> OpenDoorAsync();
        /// <summary>
        /// باز کردن درب دستگاه که متصل به دستگاه میباشد
        /// </summary>
        /// <returns></returns>
        bool OpenDoor();
        /// <summary>
        /// باز کردن کیپد که متصل به دستگاه میباشد
        /// </summary>
        /// <returns></returns>
        Task<string> KeypadAsync(bool on);
        /// <summary>
        /// باز کردن کیپد که متصل به دستگاه میباشد
        /// </summary>
        /// <returns></returns>
        string Keypad(bool on);
        /// <summary>
        /// باز کردن کیپد که متصل به دستگاه میباشد که توسط درب باز می شود
        /// </summary>
        /// <returns></returns>
        Task<bool> KeypadAsync();
        /// <summary>
        /// باز کردن کیپد که متصل به دستگاه میباشد که توسط درب باز می شود
        /// </summary>
        /// <returns></returns>
        bool Keypad();
        #endregion
        #region "Voice"
        /// <summary>
        /// قرار دادن صدا در سیستم
        /// </summary>
        /// <param name="key">کلید مورد قرار گیری</param>
        /// <param name="play"></param>
        /// <param name="voice">استریم صدا</param>
        /// <returns></returns>
        Task<bool> SetVoiceAsync(int key, bool play, byte[] voice);
        /// <summary>
        /// قرار دادن صدا در سیستم
        /// </summary>
        /// <param name="key">کلید مورد قرار گیری</param>
        /// <param name="play"></param>
        /// <param name="voice">استریم صدا</param>
        /// <returns></returns>
        bool SetVoice(int key, bool play, byte[] voice);
        #endregion
    }
}
