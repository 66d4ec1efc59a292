/*
 * Serves the IDeviceManager contract in one of two roles set at construction. As a host, it turns
 * each incoming call into a raise of the matching private event. As a client, it forwards the call
 * unchanged through Channel. In host mode each method builds an args object from its inputs, runs
 * the subscribed handlers on it, then copies the out values and ReturnValue back to the caller.
 * Handlers can only be subscribed on a host. With none subscribed, a call returns NoHandler plus
 * default out values. The static constructor builds one set of binding options that every instance
 * passes to its base.
 */
using System;
using System.Collections.Generic;
using Solmevel.ServiceModel;
using System.ServiceModel;

namespace Minolin.Time.Device.Service
{
    /// <summary>
    /// The isHost flag given to the constructor goes to the base class. The methods here read
    /// IsHost and Channel, which this class does not declare, and IsHost alone decides which branch
    /// each call takes. Every operation below follows the same layout: a private delegate, an event
    /// whose add is host-only, and an explicit interface method that either raises the event or
    /// calls Channel.
    /// </summary>
    public class DeviceManager : WcfSingletonServiceBase<IDeviceManager, BasicHttpBinding>, IDeviceManager
    {
        #region Binding Option

        /// <summary>
        /// Built once by the static constructor. The same object is handed to the base constructor
        /// of every instance, so hosts and clients created from this class start from identical
        /// size and timeout settings.
        /// </summary>
        private static BindingOptionsClass BindingOptionStatic;

        /// <summary>
        /// Runs once, before the first instance is constructed. This guarantees that
        /// BindingOptionStatic is filled in before any instance constructor passes it on to the
        /// base.
        /// </summary>
        static DeviceManager()
        {
            BindingOptionStatic = new BindingOptionsClass();
            // int.MaxValue is 2,147,483,647, the largest value an int can hold. The buffer pool,
            // buffer and received-message limits below are all set to that same value.
            BindingOptionStatic.MaxBufferPoolSize = int.MaxValue;
            BindingOptionStatic.MaxBufferSize = int.MaxValue;
            BindingOptionStatic.MaxReceivedMessageSize = int.MaxValue;
            // TimeSpan(2, 10, 0) reads as hours, minutes and seconds: 2 h 10 min, or 130 minutes.
            // Receive and send both get this window.
            BindingOptionStatic.ReceiveTimeout = new TimeSpan(2, 10, 0);
            BindingOptionStatic.SendTimeout = new TimeSpan(2, 10, 0);
        }

        /// <summary>
        /// Only the role flag and the address vary per instance. The second base argument is always
        /// false, and no service options are supplied.
        /// </summary>
        public DeviceManager(bool isHost, string address)
            : base(isHost, false, address, BindingOptionStatic, (ServiceOptionsClass)null)
        {
        }

        #endregion

        #region Events

        #region GetUserInformations
        /// <summary>
        /// Backing delegate for OnGetUserInformations. It stays null until a host subscribes, and
        /// that null is how the interface method below detects that no handler exists.
        /// </summary>
        private EventHandler<OnGetUserInformationsEventArgs> prvOnGetUserInformations;
        public event EventHandler<OnGetUserInformationsEventArgs> OnGetUserInformations
        {
            // Subscribing on a client throws InvalidOperationException, because a client never
            // raises these events: its calls go through Channel instead. Failing at subscription
            // makes a misplaced handler visible rather than silently never called.
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetUserInformations += value;
            }
            // Removal is not guarded by IsHost. Removing from a null delegate, or removing a
            // handler that was never added, leaves the delegate unchanged, so unsubscribing on a
            // client has no effect.
            remove
            {
                prvOnGetUserInformations -= value;
            }
        }
        /// <summary>
        /// Explicit interface implementation: the method is callable only through an IDeviceManager
        /// reference. On a host, the out list comes from the handlers. On a client, it comes back
        /// from the Channel call.
        /// </summary>
        DeviceErrorType IDeviceManager.GetUserInformations(int deviceID, out List<UserInformation> userInformations)
        {
            if (IsHost)
            {
                // The delegate is copied into a local before the null check. If another thread
                // removes the last handler between the check and the call, the local still holds
                // the old delegate, so a null delegate is never invoked.
                EventHandler<OnGetUserInformationsEventArgs> _temp = prvOnGetUserInformations;
                if (_temp != null)
                {
                    // The args object carries deviceID in to the handlers and is also where they
                    // place their results. Nothing is read back until every handler has returned.
                    OnGetUserInformationsEventArgs e = new OnGetUserInformationsEventArgs(deviceID);
                    // With several handlers subscribed, each runs in turn on the same args object.
                    // The caller sees whatever the last writer left: if the first handler sets
                    // ReturnValue and the second overwrites it, the second value is returned. An
                    // exception from any handler leaves this method, and any later handlers do not
                    // run.
                    _temp(this, e);
                    userInformations = e.UserInformations;
                    return e.ReturnValue;
                }
                else
                {
                    // C# requires out parameters to be assigned on every path, so null is set
                    // here. A caller should check for NoHandler before using the list.
                    userInformations = null;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetUserInformations(deviceID, out userInformations);
        }
        #endregion

        #region GetUserInformation
        /// <summary>
        /// Backing delegate for single-user lookups; it is null until a host subscribes.
        /// </summary>
        private EventHandler<OnGetUserInformationEventArgs> prvOnGetUserInformation;
        public event EventHandler<OnGetUserInformationEventArgs> OnGetUserInformation
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetUserInformation += value;
            }
            remove
            {
                prvOnGetUserInformation -= value;
            }
        }
        /// <summary>
        /// Dispatches the same way as the list lookup, but the args carry both deviceID and userID,
        /// and a single UserInformation is returned through the out parameter.
        /// </summary>
        DeviceErrorType IDeviceManager.GetUserInformation(int deviceID, int userID, out UserInformation userInformation)
        {
            if (IsHost)
            {
                EventHandler<OnGetUserInformationEventArgs> _temp = prvOnGetUserInformation;
                if (_temp != null)
                {
                    OnGetUserInformationEventArgs e = new OnGetUserInformationEventArgs(deviceID, userID);
                    _temp(this, e);
                    userInformation = e.UserInformation;
                    return e.ReturnValue;
                }
                else
                {
                    // With no handler the out value is null. Only the NoHandler return code tells
                    // this case apart from a lookup that actually ran.
                    userInformation = null;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetUserInformation(deviceID, userID, out userInformation);
        }
        #endregion

        #region GetUserSummaryInformations
        /// <summary>
        /// Backing delegate for summary lookups. The result list uses the same UserInformation type
        /// as the full lookup, and how much of each record is filled is decided by the handler.
        /// </summary>
        private EventHandler<OnGetUserSummaryInformationsEventArgs> prvOnGetUserSummaryInformations;
        public event EventHandler<OnGetUserSummaryInformationsEventArgs> OnGetUserSummaryInformations
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetUserSummaryInformations += value;
            }
            remove
            {
                prvOnGetUserSummaryInformations -= value;
            }
        }
        /// <summary>
        /// On a client, the out list is whatever the Channel call writes back. On a host, it is
        /// whatever the handlers left in the args object.
        /// </summary>
        DeviceErrorType IDeviceManager.GetUserSummaryInformations(int deviceID, out List<UserInformation> userInformations)
        {
            if (IsHost)
            {
                EventHandler<OnGetUserSummaryInformationsEventArgs> _temp = prvOnGetUserSummaryInformations;
                if (_temp != null)
                {
                    OnGetUserSummaryInformationsEventArgs e = new OnGetUserSummaryInformationsEventArgs(deviceID);
                    _temp(this, e);
                    userInformations = e.UserInformations;
                    return e.ReturnValue;
                }
                else
                {
                    // Mirrors the full-list method: the out list is null and NoHandler is
                    // returned.
                    userInformations = null;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetUserSummaryInformations(deviceID, out userInformations);
        }
        #endregion

        #region UserExists
        /// <summary>
        /// Backing delegate for existence checks; null until a host subscribes.
        /// </summary>
        private EventHandler<OnUserExistsEventArgs> prvOnUserExists;
        public event EventHandler<OnUserExistsEventArgs> OnUserExists
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnUserExists += value;
            }
            remove
            {
                prvOnUserExists -= value;
            }
        }
        /// <summary>
        /// The answer comes back through the out bool, while the return value reports only whether
        /// the check itself succeeded.
        /// </summary>
        DeviceErrorType IDeviceManager.UserExists(int deviceID, int userID, out bool userExists)
        {
            if (IsHost)
            {
                EventHandler<OnUserExistsEventArgs> _temp = prvOnUserExists;
                if (_temp != null)
                {
                    OnUserExistsEventArgs e = new OnUserExistsEventArgs(deviceID, userID);
                    _temp(this, e);
                    userExists = e.UserExists;
                    return e.ReturnValue;
                }
                else
                {
                    // false is assigned here only because the out must be set. A caller cannot
                    // tell it from a real "does not exist" without comparing the return code to
                    // NoHandler.
                    userExists = false;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.UserExists(deviceID, userID, out userExists);
        }
        #endregion

        #region DeleteUser
        /// <summary>
        /// Backing delegate for deleting one user. Delete operations return only a status, so there
        /// is no out value to default when no handler is present.
        /// </summary>
        private EventHandler<OnDeleteUserEventArgs> prvOnDeleteUser;
        public event EventHandler<OnDeleteUserEventArgs> OnDeleteUser
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnDeleteUser += value;
            }
            remove
            {
                prvOnDeleteUser -= value;
            }
        }
        /// <summary>
        /// Either the handlers' ReturnValue or the Channel result is returned directly; nothing
        /// else flows back to the caller.
        /// </summary>
        DeviceErrorType IDeviceManager.DeleteUser(int deviceID, int userID)
        {
            if (IsHost)
            {
                EventHandler<OnDeleteUserEventArgs> _temp = prvOnDeleteUser;
                if (_temp != null)
                {
                    OnDeleteUserEventArgs e = new OnDeleteUserEventArgs(deviceID, userID);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.DeleteUser(deviceID, userID);
        }
        #endregion

        #region DeleteUsers
        /// <summary>
        /// Backing delegate for batch deletion.
        /// </summary>
        private EventHandler<OnDeleteUsersEventArgs> prvOnDeleteUsers;
        public event EventHandler<OnDeleteUsersEventArgs> OnDeleteUsers
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnDeleteUsers += value;
            }
            remove
            {
                prvOnDeleteUsers -= value;
            }
        }
        /// <summary>
        /// Returns an array of statuses whose length and order are whatever the handler or the
        /// Channel call produces; this method does not compare it with userIDs.
        /// </summary>
        DeviceErrorType[] IDeviceManager.DeleteUsers(int deviceID, int[] userIDs)
        {
            if (IsHost)
            {
                EventHandler<OnDeleteUsersEventArgs> _temp = prvOnDeleteUsers;
                // When no handler exists, the result is a single NoHandler element no matter how
                // many IDs were passed. For userIDs of length 3, the caller still gets an array of
                // length 1.
                if (_temp != null)
                {
                    OnDeleteUsersEventArgs e = new OnDeleteUsersEventArgs(deviceID, userIDs);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return new DeviceErrorType[] { DeviceErrorType.NoHandler };
            }
            else
                return Channel.DeleteUsers(deviceID, userIDs);
        }
        #endregion

        #region DeleteAllUsers
        /// <summary>
        /// Backing delegate for removing every user of one device.
        /// </summary>
        private EventHandler<OnDeleteAllUsersEventArgs> prvOnDeleteAllUsers;
        public event EventHandler<OnDeleteAllUsersEventArgs> OnDeleteAllUsers
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnDeleteAllUsers += value;
            }
            remove
            {
                prvOnDeleteAllUsers -= value;
            }
        }
        /// <summary>
        /// Only deviceID is sent. Which users are actually removed is decided entirely by the
        /// handler or the remote side.
        /// </summary>
        DeviceErrorType IDeviceManager.DeleteAllUsers(int deviceID)
        {
            if (IsHost)
            {
                EventHandler<OnDeleteAllUsersEventArgs> _temp = prvOnDeleteAllUsers;
                if (_temp != null)
                {
                    OnDeleteAllUsersEventArgs e = new OnDeleteAllUsersEventArgs(deviceID);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.DeleteAllUsers(deviceID);
        }
        #endregion

        #region AddUserInformation
        /// <summary>
        /// Backing delegate for adding one user record.
        /// </summary>
        private EventHandler<OnAddUserInformationEventArgs> prvOnAddUserInformation;
        public event EventHandler<OnAddUserInformationEventArgs> OnAddUserInformation
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnAddUserInformation += value;
            }
            remove
            {
                prvOnAddUserInformation -= value;
            }
        }
        /// <summary>
        /// overwrite is passed through untouched. Whether an existing user is replaced or the add
        /// is refused is decided by the handler, not here.
        /// </summary>
        DeviceErrorType IDeviceManager.AddUserInformation(int deviceID, UserInformation userInformation, bool overwrite)
        {
            if (IsHost)
            {
                EventHandler<OnAddUserInformationEventArgs> _temp = prvOnAddUserInformation;
                if (_temp != null)
                {
                    OnAddUserInformationEventArgs e = new OnAddUserInformationEventArgs(deviceID, userInformation, overwrite);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.AddUserInformation(deviceID, userInformation, overwrite);
        }
        #endregion

        #region AddUserInformations
        /// <summary>
        /// Backing delegate for the batch add.
        /// </summary>
        private EventHandler<OnAddUserInformationsEventArgs> prvOnAddUserInformations;
        public event EventHandler<OnAddUserInformationsEventArgs> OnAddUserInformations
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnAddUserInformations += value;
            }
            remove
            {
                prvOnAddUserInformations -= value;
            }
        }
        /// <summary>
        /// Batch form of the add. The flag is named overWrite here but is forwarded in exactly the
        /// same way as overwrite in the single-user method.
        /// </summary>
        DeviceErrorType[] IDeviceManager.AddUserInformations(int deviceID, List<UserInformation> userInformations, bool overWrite)
        {
            if (IsHost)
            {
                EventHandler<OnAddUserInformationsEventArgs> _temp = prvOnAddUserInformations;
                // As with DeleteUsers, the no-handler path returns a one-element NoHandler array
                // whatever the list size: 10 users still give an array of length 1.
                if (_temp != null)
                {
                    OnAddUserInformationsEventArgs e = new OnAddUserInformationsEventArgs(deviceID, userInformations, overWrite);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return new DeviceErrorType[] { DeviceErrorType.NoHandler };
            }
            else
                return Channel.AddUserInformations(deviceID, userInformations, overWrite);
        }
        #endregion

        #region SetDateTime
        /// <summary>
        /// Backing delegate for setting a device clock.
        /// </summary>
        private EventHandler<OnSetDateTimeEventArgs> prvOnSetDateTime;
        public event EventHandler<OnSetDateTimeEventArgs> OnSetDateTime
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnSetDateTime += value;
            }
            remove
            {
                prvOnSetDateTime -= value;
            }
        }
        /// <summary>
        /// dateTime is nullable and is handed on as given, null included. What a null means is left
        /// to the handler or the remote side.
        /// </summary>
        DeviceErrorType IDeviceManager.SetDateTime(int deviceID, DateTime? dateTime)
        {
            if (IsHost)
            {
                EventHandler<OnSetDateTimeEventArgs> _temp = prvOnSetDateTime;
                if (_temp != null)
                {
                    OnSetDateTimeEventArgs e = new OnSetDateTimeEventArgs(deviceID, dateTime);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.SetDateTime(deviceID, dateTime);
        }
        #endregion

        #region GetDateTime
        private EventHandler<OnGetDateTimeEventArgs> prvOnGetDateTime;
        public event EventHandler<OnGetDateTimeEventArgs> OnGetDateTime
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetDateTime += value;
            }
            remove
            {
                prvOnGetDateTime -= value;
            }
        }
        /// <summary>
        /// dateTime comes back null both when no handler exists and when a handler leaves it unset.
        /// Only the return code separates the two cases.
        /// </summary>
        DeviceErrorType IDeviceManager.GetDateTime(int deviceID, out DateTime? dateTime)
        {
            if (IsHost)
            {
                EventHandler<OnGetDateTimeEventArgs> _temp = prvOnGetDateTime;
                if (_temp != null)
                {
                    OnGetDateTimeEventArgs e = new OnGetDateTimeEventArgs(deviceID);
                    _temp(this, e);
                    dateTime = e.DateTime;
                    return e.ReturnValue;
                }
                else
                {
                    dateTime = null;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetDateTime(deviceID, out dateTime);
        }
        #endregion

        #region SetPassword
        /// <summary>
        /// Backing delegate for setting a device password.
        /// </summary>
        private EventHandler<OnSetPasswordEventArgs> prvOnSetPassword;
        public event EventHandler<OnSetPasswordEventArgs> OnSetPassword
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnSetPassword += value;
            }
            remove
            {
                prvOnSetPassword -= value;
            }
        }
        /// <summary>
        /// The password is placed in the args object, or sent through Channel, exactly as received.
        /// This method does not inspect or change it.
        /// </summary>
        DeviceErrorType IDeviceManager.SetPassword(int deviceID, string password)
        {
            if (IsHost)
            {
                EventHandler<OnSetPasswordEventArgs> _temp = prvOnSetPassword;
                if (_temp != null)
                {
                    OnSetPasswordEventArgs e = new OnSetPasswordEventArgs(deviceID, password);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.SetPassword(deviceID, password);
        }
        #endregion

        #region SetCalendarType
        /// <summary>
        /// Backing delegate for setting the calendar type.
        /// </summary>
        private EventHandler<OnSetCalendarTypeEventArgs> prvOnSetCalendarType;
        public event EventHandler<OnSetCalendarTypeEventArgs> OnSetCalendarType
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnSetCalendarType += value;
            }
            remove
            {
                prvOnSetCalendarType -= value;
            }
        }
        /// <summary>
        /// calendarType is an enum, so any integer cast to CalendarType reaches the handler; this
        /// method adds no range check.
        /// </summary>
        DeviceErrorType IDeviceManager.SetCalendarType(int deviceID, CalendarType calendarType)
        {
            if (IsHost)
            {
                EventHandler<OnSetCalendarTypeEventArgs> _temp = prvOnSetCalendarType;
                if (_temp != null)
                {
                    OnSetCalendarTypeEventArgs e = new OnSetCalendarTypeEventArgs(deviceID, calendarType);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.SetCalendarType(deviceID, calendarType);
        }
        #endregion

        #region GetCalendarType
        private EventHandler<OnGetCalendarTypeEventArgs> prvOnGetCalendarType;
        public event EventHandler<OnGetCalendarTypeEventArgs> OnGetCalendarType
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetCalendarType += value;
            }
            remove
            {
                prvOnGetCalendarType -= value;
            }
        }
        /// <summary>
        /// Returns the calendar through an out enum that is always assigned, even on the no-handler
        /// path.
        /// </summary>
        DeviceErrorType IDeviceManager.GetCalendarType(int deviceID, out CalendarType calendarType)
        {
            if (IsHost)
            {
                EventHandler<OnGetCalendarTypeEventArgs> _temp = prvOnGetCalendarType;
                if (_temp != null)
                {
                    OnGetCalendarTypeEventArgs e = new OnGetCalendarTypeEventArgs(deviceID);
					_temp(this, e);
                    calendarType = e.CalendarType;
                    return e.ReturnValue;
                }
                else
                {
                    // Gregorian is assigned because out parameters must be set. A device that
                    // really uses Gregorian returns the same value, so the return code must be
                    // checked first.
                    calendarType = CalendarType.Gregorian;
                    return DeviceErrorType.NoHandler;
                }
                    
            }
            else
                return Channel.GetCalendarType(deviceID, out calendarType);
        }
        #endregion

        #region SetLanguage
        /// <summary>
        /// Backing delegate for setting the display language.
        /// </summary>
        private EventHandler<OnSetLanguageEventArgs> prvOnSetLanguage;
        public event EventHandler<OnSetLanguageEventArgs> OnSetLanguage
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnSetLanguage += value;
            }
            remove
            {
                prvOnSetLanguage -= value;
            }
        }
        /// <summary>
        /// The Language value is forwarded without checks, the same way the calendar setter
        /// forwards its enum.
        /// </summary>
        DeviceErrorType IDeviceManager.SetLanguage(int deviceID, Language language)
        {
            if (IsHost)
            {
                EventHandler<OnSetLanguageEventArgs> _temp = prvOnSetLanguage;
                if (_temp != null)
                {
                    OnSetLanguageEventArgs e = new OnSetLanguageEventArgs(deviceID, language);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.SetLanguage(deviceID, language);
        }
        #endregion

        #region GetLanguage
        private EventHandler<OnGetLanguageEventArgs> prvOnGetLanguage;
        public event EventHandler<OnGetLanguageEventArgs> OnGetLanguage
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetLanguage += value;
            }
            remove
            {
                prvOnGetLanguage -= value;
            }
        }
        /// <summary>
        /// Reads the language back through an out enum that is assigned on every path.
        /// </summary>
        DeviceErrorType IDeviceManager.GetLanguage(int deviceID, out Language language)
        {
            if (IsHost)
            {
                EventHandler<OnGetLanguageEventArgs> _temp = prvOnGetLanguage;
                if (_temp != null)
                {
                    OnGetLanguageEventArgs e = new OnGetLanguageEventArgs(deviceID);
                    _temp(this, e);
                    language = e.Language;
                    return e.ReturnValue;
                }
                else
                {
                    // Arabic is written only to satisfy the out rule. It is indistinguishable from
                    // a genuine Arabic answer unless the caller checks for NoHandler.
                    language = Language.Arabic;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetLanguage(deviceID, out language);
        }
        #endregion

        #region SetTimeGap
        /// <summary>
        /// Backing delegate for setting the time gap.
        /// </summary>
        private EventHandler<OnSetTimeGapEventArgs> prvOnSetTimeGap;
        public event EventHandler<OnSetTimeGapEventArgs> OnSetTimeGap
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnSetTimeGap += value;
            }
            remove
            {
                prvOnSetTimeGap -= value;
            }
        }
        /// <summary>
        /// gapWidth is a byte, so the type itself limits it to 0 through 255. Any narrower range is
        /// enforced, if at all, by the handler.
        /// </summary>
        DeviceErrorType IDeviceManager.SetTimeGap(int deviceID, byte gapWidth)
        {
            if (IsHost)
            {
                EventHandler<OnSetTimeGapEventArgs> _temp = prvOnSetTimeGap;
                if (_temp != null)
                {
                    OnSetTimeGapEventArgs e = new OnSetTimeGapEventArgs(deviceID, gapWidth);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.SetTimeGap(deviceID, gapWidth);
        }
        #endregion

        #region GetTimeGap
        private EventHandler<OnGetTimeGapEventArgs> prvOnGetTimeGap;
        public event EventHandler<OnGetTimeGapEventArgs> OnGetTimeGap
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetTimeGap += value;
            }
            remove
            {
                prvOnGetTimeGap -= value;
            }
        }
        /// <summary>
        /// Reads the gap back as a byte; the value comes from the handlers or from Channel.
        /// </summary>
        DeviceErrorType IDeviceManager.GetTimeGap(int deviceID, out byte gapWidth)
        {
            if (IsHost)
            {
                EventHandler<OnGetTimeGapEventArgs> _temp = prvOnGetTimeGap;
                if (_temp != null)
                {
                    OnGetTimeGapEventArgs e = new OnGetTimeGapEventArgs(deviceID);
                    _temp(this, e);
                    gapWidth = e.GapWidth;
                    return e.ReturnValue;
                }
                else
                {
                    // 0 here means only that no handler ran. A real gap of 0 looks the same, so
                    // the return code decides.
                    gapWidth = 0;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetTimeGap(deviceID, out gapWidth);
        }
        #endregion

        #region SetIDLength
        /// <summary>
        /// Backing delegate for setting the ID length.
        /// </summary>
        private EventHandler<OnSetIDLengthEventArgs> prvOnSetIDLength;
        public event EventHandler<OnSetIDLengthEventArgs> OnSetIDLength
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnSetIDLength += value;
            }
            remove
            {
                prvOnSetIDLength -= value;
            }
        }
        /// <summary>
        /// length is a byte, so the type limits it to 0 through 255 before it reaches the handler.
        /// </summary>
        DeviceErrorType IDeviceManager.SetIDLength(int deviceID, byte length)
        {
            if (IsHost)
            {
                EventHandler<OnSetIDLengthEventArgs> _temp = prvOnSetIDLength;
                if (_temp != null)
                {
                    OnSetIDLengthEventArgs e = new OnSetIDLengthEventArgs(deviceID, length);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.SetIDLength(deviceID, length);
        }
        #endregion

        #region GetIDLength
        private EventHandler<OnGetIDLengthEventArgs> prvOnGetIDLength;
        public event EventHandler<OnGetIDLengthEventArgs> OnGetIDLength
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetIDLength += value;
            }
            remove
            {
                prvOnGetIDLength -= value;
            }
        }
        DeviceErrorType IDeviceManager.GetIDLength(int deviceID, out byte length)
        {
            if (IsHost)
            {
                EventHandler<OnGetIDLengthEventArgs> _temp = prvOnGetIDLength;
                if (_temp != null)
                {
                    OnGetIDLengthEventArgs e = new OnGetIDLengthEventArgs(deviceID);
                    _temp(this, e);
                    length = e.Length;
                    return e.ReturnValue;
                }
                else
                {
                    // 0 is assigned only to satisfy the out rule on the no-handler path.
                    length = 0;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetIDLength(deviceID, out length);
        }
        #endregion

        #region SetFingerprintReaderState
        /// <summary>
        /// Backing delegate for switching the fingerprint reader.
        /// </summary>
        private EventHandler<OnSetFingerprintReaderStateEventArgs> prvOnSetFingerprintReaderState;
        public event EventHandler<OnSetFingerprintReaderStateEventArgs> OnSetFingerprintReaderState
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnSetFingerprintReaderState += value;
            }
            remove
            {
                prvOnSetFingerprintReaderState -= value;
            }
        }
        /// <summary>
        /// state is a plain bool passed through. As with the other setters, the only result is the
        /// status code.
        /// </summary>
        DeviceErrorType IDeviceManager.SetFingerprintReaderState(int deviceID, bool state)
        {
            if (IsHost)
            {
                EventHandler<OnSetFingerprintReaderStateEventArgs> _temp = prvOnSetFingerprintReaderState;
                if (_temp != null)
                {
                    OnSetFingerprintReaderStateEventArgs e = new OnSetFingerprintReaderStateEventArgs(deviceID, state);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.SetFingerprintReaderState(deviceID, state);
        }
        #endregion

        #region GetFingerprintReaderState
        private EventHandler<OnGetFingerprintReaderStateEventArgs> prvOnGetFingerprintReaderState;
        public event EventHandler<OnGetFingerprintReaderStateEventArgs> OnGetFingerprintReaderState
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetFingerprintReaderState += value;
            }
            remove
            {
                prvOnGetFingerprintReaderState -= value;
            }
        }
        /// <summary>
        /// The out bool reports the reader state when a handler or the remote side supplies it.
        /// </summary>
        DeviceErrorType IDeviceManager.GetFingerprintReaderState(int deviceID, out bool state)
        {
            if (IsHost)
            {
                EventHandler<OnGetFingerprintReaderStateEventArgs> _temp = prvOnGetFingerprintReaderState;
                if (_temp != null)
                {
                    OnGetFingerprintReaderStateEventArgs e = new OnGetFingerprintReaderStateEventArgs(deviceID);
                    _temp(this, e);
                    state = e.State;
                    return e.ReturnValue;
                }
                else
                {
                    // false is assigned because the out must be set. It reads the same as "reader
                    // off", so callers must check for NoHandler.
                    state = false;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetFingerprintReaderState(deviceID, out state);
        }
        #endregion

        #region SetCardReaderState
        /// <summary>
        /// Backing delegate for switching the card reader.
        /// </summary>
        private EventHandler<OnSetCardReaderStateEventArgs> prvOnSetCardReaderState;
        public event EventHandler<OnSetCardReaderStateEventArgs> OnSetCardReaderState
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnSetCardReaderState += value;
            }
            remove
            {
                prvOnSetCardReaderState -= value;
            }
        }
        /// <summary>
        /// Same shape as the fingerprint setter; a separate event means a host can subscribe to one
        /// reader type without the other.
        /// </summary>
        DeviceErrorType IDeviceManager.SetCardReaderState(int deviceID, bool state)
        {
            if (IsHost)
            {
                EventHandler<OnSetCardReaderStateEventArgs> _temp = prvOnSetCardReaderState;
                if (_temp != null)
                {
                    OnSetCardReaderStateEventArgs e = new OnSetCardReaderStateEventArgs(deviceID, state);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.SetCardReaderState(deviceID, state);
        }
        #endregion

        #region GetCardReaderState
        private EventHandler<OnGetCardReaderStateEventArgs> prvOnGetCardReaderState;
        public event EventHandler<OnGetCardReaderStateEventArgs> OnGetCardReaderState
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetCardReaderState += value;
            }
            remove
            {
                prvOnGetCardReaderState -= value;
            }
        }
        /// <summary>
        /// Reads the card reader state through an out bool.
        /// </summary>
        DeviceErrorType IDeviceManager.GetCardReaderState(int deviceID, out bool state)
        {
            if (IsHost)
            {
                EventHandler<OnGetCardReaderStateEventArgs> _temp = prvOnGetCardReaderState;
                if (_temp != null)
                {
                    OnGetCardReaderStateEventArgs e = new OnGetCardReaderStateEventArgs(deviceID);
                    _temp(this, e);
                    state = e.State;
                    return e.ReturnValue;
                }
                else
                {
                    // As with the fingerprint getter, false here cannot be told from a real "off"
                    // without the return code.
                    state = false;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetCardReaderState(deviceID, out state);
        }
        #endregion

        #region SetFaceDetectorState
        /// <summary>
        /// Backing delegate for switching the face detector.
        /// </summary>
        private EventHandler<OnSetFaceDetectorStateEventArgs> prvOnSetFaceDetectorState;
        public event EventHandler<OnSetFaceDetectorStateEventArgs> OnSetFaceDetectorState
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnSetFaceDetectorState += value;
            }
            remove
            {
                prvOnSetFaceDetectorState -= value;
            }
        }
        /// <summary>
        /// Same shape as the other reader setters. If nothing subscribed to this particular event,
        /// the call returns NoHandler even when the other reader events have handlers.
        /// </summary>
        DeviceErrorType IDeviceManager.SetFaceDetectorState(int deviceID, bool state)
        {
            if (IsHost)
            {
                EventHandler<OnSetFaceDetectorStateEventArgs> _temp = prvOnSetFaceDetectorState;
                if (_temp != null)
                {
                    OnSetFaceDetectorStateEventArgs e = new OnSetFaceDetectorStateEventArgs(deviceID, state);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.SetFaceDetectorState(deviceID, state);
        }
        #endregion

        #region GetFaceDetectorState
        private EventHandler<OnGetFaceDetectorStateEventArgs> prvOnGetFaceDetectorState;
        public event EventHandler<OnGetFaceDetectorStateEventArgs> OnGetFaceDetectorState
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetFaceDetectorState += value;
            }
            remove
            {
                prvOnGetFaceDetectorState -= value;
            }
        }
        /// <summary>
        /// Reads the face detector state through an out bool.
        /// </summary>
        DeviceErrorType IDeviceManager.GetFaceDetectorState(int deviceID, out bool state)
        {
            if (IsHost)
            {
                EventHandler<OnGetFaceDetectorStateEventArgs> _temp = prvOnGetFaceDetectorState;
                if (_temp != null)
                {
                    OnGetFaceDetectorStateEventArgs e = new OnGetFaceDetectorStateEventArgs(deviceID);
                    _temp(this, e);
                    state = e.State;
                    return e.ReturnValue;
                }
                else
                {
                    // false is assigned to satisfy the out rule and is only meaningful together
                    // with the NoHandler return code.
                    state = false;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetFaceDetectorState(deviceID, out state);
        }
        #endregion

        #region SetSoundVolume
        /// <summary>
        /// Backing delegate for setting sound volume.
        /// </summary>
        private EventHandler<OnSetSoundVolumeEventArgs> prvOnSetSoundVolume;
        public event EventHandler<OnSetSoundVolumeEventArgs> OnSetSoundVolume
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnSetSoundVolume += value;
            }
            remove
            {
                prvOnSetSoundVolume -= value;
            }
        }
        /// <summary>
        /// soundVolume is an int with no range check here, so negative or very large values reach
        /// the handler or the Channel call unchanged.
        /// </summary>
        DeviceErrorType IDeviceManager.SetSoundVolume(int deviceID, int soundVolume)
        {
            if (IsHost)
            {
                EventHandler<OnSetSoundVolumeEventArgs> _temp = prvOnSetSoundVolume;
                if (_temp != null)
                {
                    OnSetSoundVolumeEventArgs e = new OnSetSoundVolumeEventArgs(deviceID, soundVolume);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.SetSoundVolume(deviceID, soundVolume);
        }
        #endregion

        #region GetSoundVolume
        private EventHandler<OnGetSoundVolumeEventArgs> prvOnGetSoundVolume;
        public event EventHandler<OnGetSoundVolumeEventArgs> OnGetSoundVolume
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetSoundVolume += value;
            }
            remove
            {
                prvOnGetSoundVolume -= value;
            }
        }
        /// <summary>
        /// Reads the volume back through an out int.
        /// </summary>
        DeviceErrorType IDeviceManager.GetSoundVolume(int deviceID, out int soundVolume)
        {
            if (IsHost)
            {
                EventHandler<OnGetSoundVolumeEventArgs> _temp = prvOnGetSoundVolume;
                if (_temp != null)
                {
                    OnGetSoundVolumeEventArgs e = new OnGetSoundVolumeEventArgs(deviceID);
                    _temp(this, e);
                    soundVolume = e.SoundVolume;
                    return e.ReturnValue;
                }
                else
                {
                    // 0 means "no handler" only in combination with the return code, since a muted
                    // device could also report 0.
                    soundVolume = 0;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetSoundVolume(deviceID, out soundVolume);
        }
        #endregion

        #region ExecuteCommand
        /// <summary>
        /// Backing delegate for free-form commands.
        /// </summary>
        private EventHandler<OnExecuteCommandEventArgs> prvOnExecuteCommand;
        public event EventHandler<OnExecuteCommandEventArgs> OnExecuteCommand
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnExecuteCommand += value;
            }
            remove
            {
                prvOnExecuteCommand -= value;
            }
        }
        /// <summary>
        /// command and input are opaque strings passed through verbatim. output is whatever string
        /// the handler or remote side returns, and it may be null.
        /// </summary>
        DeviceErrorType IDeviceManager.ExecuteCommand(int deviceID, string command, string input, out string output)
        {
            if (IsHost)
            {
                EventHandler<OnExecuteCommandEventArgs> _temp = prvOnExecuteCommand;
                if (_temp != null)
                {
                    OnExecuteCommandEventArgs e = new OnExecuteCommandEventArgs(deviceID, command, input);
                    _temp(this, e);
                    output = e.Output;
                    return e.ReturnValue;
                }
                else
                {
                    // null output is paired with NoHandler; a handler can also leave Output null,
                    // so the code is what distinguishes the two.
                    output = null;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.ExecuteCommand(deviceID, command, input, out output);
        }
        #endregion

        #region ResetDevice
        /// <summary>
        /// Backing delegate for resetting a device.
        /// </summary>
        private EventHandler<OnResetDeviceEventArgs> prvOnResetDevice;
        public event EventHandler<OnResetDeviceEventArgs> OnResetDevice
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnResetDevice += value;
            }
            remove
            {
                prvOnResetDevice -= value;
            }
        }
        /// <summary>
        /// Returns only a status. What the reset actually does is decided by the handler or the
        /// remote side.
        /// </summary>
        DeviceErrorType IDeviceManager.ResetDevice(int deviceID)
        {
            if (IsHost)
            {
                EventHandler<OnResetDeviceEventArgs> _temp = prvOnResetDevice;
                if (_temp != null)
                {
                    OnResetDeviceEventArgs e = new OnResetDeviceEventArgs(deviceID);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.ResetDevice(deviceID);
        }
        #endregion

        #region ResetDeviceSettings
        /// <summary>
        /// Backing delegate for resetting settings, kept separate from the full reset.
        /// </summary>
        private EventHandler<OnResetDeviceSettingsEventArgs> prvOnResetDeviceSettings;
        public event EventHandler<OnResetDeviceSettingsEventArgs> OnResetDeviceSettings
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnResetDeviceSettings += value;
            }
            remove
            {
                prvOnResetDeviceSettings -= value;
            }
        }
        /// <summary>
        /// Because this is a separate event from ResetDevice, a host can handle the two resets
        /// differently or subscribe to only one; the other then returns NoHandler.
        /// </summary>
        DeviceErrorType IDeviceManager.ResetDeviceSettings(int deviceID)
        {
            if (IsHost)
            {
                EventHandler<OnResetDeviceSettingsEventArgs> _temp = prvOnResetDeviceSettings;
                if (_temp != null)
                {
                    OnResetDeviceSettingsEventArgs e = new OnResetDeviceSettingsEventArgs(deviceID);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.ResetDeviceSettings(deviceID);
        }
        #endregion

        #region GetTrafficLogs
        /// <summary>
        /// Backing delegate for fetching traffic logs.
        /// </summary>
        private EventHandler<OnGetTrafficLogsEventArgs> prvOnGetTrafficLogs;
        public event EventHandler<OnGetTrafficLogsEventArgs> OnGetTrafficLogs
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetTrafficLogs += value;
            }
            remove
            {
                prvOnGetTrafficLogs -= value;
            }
        }
        /// <summary>
        /// The four filters are ref parameters. On a host they are copied back from the args object
        /// after the handlers run, so any change a handler makes to them reaches the caller. On a
        /// client, Channel receives them by ref, and whatever it writes back reaches the caller.
        /// </summary>
        DeviceErrorType IDeviceManager.GetTrafficLogs(int deviceID, ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType, out List<TrafficLog> trafficLogs)
        {
            if (IsHost)
            {
                EventHandler<OnGetTrafficLogsEventArgs> _temp = prvOnGetTrafficLogs;
                if (_temp != null)
                {
                    // The filters go into this args constructor by value. The copy-back below is
                    // therefore the only way a handler's changes get out.
                    OnGetTrafficLogsEventArgs e = new OnGetTrafficLogsEventArgs(deviceID, userID, from, to, logType);
                    _temp(this, e);
                    // All four filters and the log list are written back before ReturnValue is
                    // read, so the caller gets a consistent set from the same args object.
                    userID = e.UserID;
                    from = e.From;
                    to = e.To;
                    logType = e.LogType;
                    trafficLogs = e.TrafficLogs;
                    return e.ReturnValue;
                }
                else
                {
                    // On the no-handler path the ref filters keep exactly the values the caller
                    // passed, and only trafficLogs is cleared.
                    trafficLogs = null;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetTrafficLogs(deviceID, ref userID, ref from, ref to, ref logType, out trafficLogs);
        }
        #endregion

        #region GetTrafficLogCount
        /// <summary>
        /// Backing delegate for counting traffic logs.
        /// </summary>
        private EventHandler<OnGetTrafficLogCountEventArgs> prvOnGetTrafficLogCount;
        public event EventHandler<OnGetTrafficLogCountEventArgs> OnGetTrafficLogCount
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetTrafficLogCount += value;
            }
            remove
            {
                prvOnGetTrafficLogCount -= value;
            }
        }
        /// <summary>
        /// Takes the same ref filters as GetTrafficLogs but returns a nullable count instead of the
        /// logs.
        /// </summary>
        DeviceErrorType IDeviceManager.GetTrafficLogCount(int deviceID, ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType, out int? count)
        {
            if (IsHost)
            {
                EventHandler<OnGetTrafficLogCountEventArgs> _temp = prvOnGetTrafficLogCount;
                if (_temp != null)
                {
                    // The filters are passed by ref to the args constructor, but only Count is
                    // read back. A constructor cannot keep a ref parameter after it returns, so
                    // changes a handler makes to the args object never reach userID, from, to or
                    // logType; any change could happen only inside that constructor.
                    OnGetTrafficLogCountEventArgs e = new OnGetTrafficLogCountEventArgs(deviceID, ref userID, ref from, ref to, ref logType);
                    _temp(this, e);
                    count = e.Count;
                    return e.ReturnValue;
                }
                else
                {
                    // count is nullable, so the no-handler path can report null instead of 0. This
                    // keeps "not counted" apart from "no matching logs".
                    count = null;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetTrafficLogCount(deviceID, ref userID, ref from, ref to, ref logType, out count);
        }
        #endregion

        #region DeleteTrafficLogs
        /// <summary>
        /// Backing delegate for deleting traffic logs.
        /// </summary>
        private EventHandler<OnDeleteTrafficLogsEventArgs> prvOnDeleteTrafficLogs;
        public event EventHandler<OnDeleteTrafficLogsEventArgs> OnDeleteTrafficLogs
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnDeleteTrafficLogs += value;
            }
            remove
            {
                prvOnDeleteTrafficLogs -= value;
            }
        }
        /// <summary>
        /// The filters select which logs are deleted; only a status comes back.
        /// </summary>
        DeviceErrorType IDeviceManager.DeleteTrafficLogs(int deviceID, ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType)
        {
            if (IsHost)
            {
                EventHandler<OnDeleteTrafficLogsEventArgs> _temp = prvOnDeleteTrafficLogs;
                if (_temp != null)
                {
                    // As in the count method, the filters go to the constructor by ref but nothing
                    // is copied back afterwards. A handler's changes to the args therefore do not
                    // reach the caller's variables.
                    OnDeleteTrafficLogsEventArgs e = new OnDeleteTrafficLogsEventArgs(deviceID, ref userID, ref from, ref to, ref logType);
                    _temp(this, e);
                    return e.ReturnValue;
                }
                else
                    return DeviceErrorType.NoHandler;
            }
            else
                return Channel.DeleteTrafficLogs(deviceID, ref userID, ref from, ref to, ref logType);
        }
        #endregion

        #region GetConnectedDevices
        /// <summary>
        /// Backing delegate for listing device IDs.
        /// </summary>
        private EventHandler<OnGetConnectedDevicesEventArgs> prvOnGetConnectedDevices;
        public event EventHandler<OnGetConnectedDevicesEventArgs> OnGetConnectedDevices
        {
            add
            {
                if (!IsHost)
                    throw new InvalidOperationException();
                prvOnGetConnectedDevices += value;
            }
            remove
            {
                prvOnGetConnectedDevices -= value;
            }
        }
        /// <summary>
        /// The only operation without a deviceID. It returns the list of IDs that the handler or
        /// the remote side reports.
        /// </summary>
        DeviceErrorType IDeviceManager.GetConnectedDevices(out int[] deviceIDs)
        {
            if (IsHost)
            {
                EventHandler<OnGetConnectedDevicesEventArgs> _temp = prvOnGetConnectedDevices;
                if (_temp != null)
                {
                    // The args object starts with no inputs; the handlers fill DeviceIDs and
                    // ReturnValue.
                    OnGetConnectedDevicesEventArgs e = new OnGetConnectedDevicesEventArgs();
					_temp(this, e);
                    deviceIDs = e.DeviceIDs;
                    return e.ReturnValue;
                }
                else
                {
                    // A null array marks the no-handler case. An empty array can only come from a
                    // handler or remote side that actually ran.
                    deviceIDs = null;
                    return DeviceErrorType.NoHandler;
                }
            }
            else
                return Channel.GetConnectedDevices(out deviceIDs);
        }
        #endregion

        #endregion
    }
}
