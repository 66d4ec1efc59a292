/*
 * Connects this plug-in to a terminal, registers for its attendance events, and answers user and
 * language queries. Connect and disconnect run on the dispatcher thread. Each query goes through
 * Helper.CustomInvoke, so it also runs on that thread and hands its output and error back to the
 * caller. prvConnectionState, prvFace and prvTimer are shared by all of these steps, and each
 * query first checks that the state is Connected. UniqueKey and CheckParameter use the IPAddress
 * and Port parameters to tell one terminal from another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Solmevel.PlugInManagement;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;

namespace Minolin.Time.Device.Service.PlugIn.ZK
{
    public partial class ZKPlugIn
    {
        /// <summary>
        /// Runs on the dispatcher thread. Connects to the terminal at IPAddress:Port and asks for
        /// its attendance events; the health check timer starts either way, so a failed connect is
        /// tried again.
        /// </summary>
        private void ConnectDevice(Object state)
        {
            // A second connect while already connected changes nothing, and the timer keeps its
            // current schedule.
            if (prvConnectionState == ConnectionState.Connected)
                return;
            ChangeConnectionState(ConnectionState.Connecting);
            // The unboxing casts require the stored parameters to be a String and a UInt16
            // exactly; any other stored type throws InvalidCastException here.
            if (prvFace.Connect_Net((String)GetValue("IPAddress"), (UInt16)GetValue("Port")))
            {
                // If the connection opens but event registration fails, the connection is closed
                // at the disconnect below and the attempt counts as failed.
                if (prvFace.RegEvent(MachineNumber, (int)EventType.ALL))
                {
                    // The handler is added only when the state changes to Connected, and
                    // DisconnectDevice removes it only from that state, so each successful connect
                    // adds one subscription.
                    prvFace.OnAttTransactionEx += Face_OnAttTransactionEx;
                    ChangeConnectionState(ConnectionState.Connected);
                    // 60000 ms is one minute; an Infinite period makes the timer fire once, so its
                    // callback has to rearm it to keep checking.
                    prvTimer.Change(60000, Timeout.Infinite);
                    return;
                }
                prvFace.Disconnect();
            }
            int errorCode = 0;
            // GetLastError reports the code from whichever call failed last, Connect_Net or
            // RegEvent.
            prvFace.GetLastError(ref errorCode);
            SendMessage("Connecting to " + UniqueKey + " failed. Error code: " + errorCode, Solmevel.PlugInManagement.MessageType.Error);
            ChangeConnectionState(ConnectionState.Disconnected);
            prvTimer.Change(60000, Timeout.Infinite);
        }

        /// <summary>
        /// Runs on the dispatcher thread. Stops the health check and leaves the terminal.
        /// </summary>
        private void DisconnectDevice(Object state)
        {
            // Stopping the timer first keeps a pending check from firing while the connection is
            // being torn down.
            prvTimer.Change(Timeout.Infinite, Timeout.Infinite);
            // Only a connected terminal has a handler and a session to release; in any other state
            // the code just marks the plug-in Disconnected.
            if (prvConnectionState == ConnectionState.Connected)
            {
                prvFace.OnAttTransactionEx -= Face_OnAttTransactionEx;
                prvFace.Disconnect();
            }
            ChangeConnectionState(ConnectionState.Disconnected);
        }

        /// <summary>
        /// The ID length is fixed (see GetIDLength).
        /// </summary>
        public DeviceErrorType SetIDLength(byte length)
        {
            return DeviceErrorType.NotSupported;
        }

        public DeviceErrorType GetUserInformation(int userID, out UserInformation userInformation)
        {
            DeviceErrorType prmResult;
            Helper.CustomInvoke(prvDispatcher, n =>
                {
                    if (prvConnectionState == ConnectionState.Connected)
                    {
                        String name, password;
                        Int32 privilege;
                        Boolean enabled;
                        // The terminal takes the user number as text, so Arg is converted with
                        // ToString; privilege, name and enabled come back as out values.
                        if (prvFace.SSR_GetUserInfo(MachineNumber, n.Arg.ToString(), out name, out password, out privilege, out enabled))
                        {
                            // Privilege 3 is the terminal's administrator.
                            n.Output = new UserInformation { UserID = n.Arg, UserName = name, IsDeviceAdmin = privilege == 3, IsActive = enabled };
                        }
                        else
                        {
                            // userInformation stays at the holder's default output (null) whenever
                            // Result is not None.
                            n.Result = DeviceErrorType.NotFound;
                        }
                    }
                    else
                    {
                        n.Result = DeviceErrorType.Disconnected;
                    }
                }, userID, out userInformation, out prmResult);
            return prmResult;
        }

        /// <summary>
        /// Reads the terminal's language setting (device information 3: 0 English, 1 Persian,
        /// 2 Arabic).
        /// </summary>
        public DeviceErrorType GetDeviceLanguage(out Language language)
        {
            DeviceErrorType prmResult;
            Helper.CustomInvoke(prvDispatcher, n =>
                {
                    int value = 0;
                    // Any value other than 1 or 2 becomes English; for example, 5 gives English.
                    // On failure, language keeps its default value.
                    if (prvConnectionState != ConnectionState.Connected)
                        n.Result = DeviceErrorType.Disconnected;
                    else if (!prvFace.GetDeviceInfo(MachineNumber, 3, ref value))
                        n.Result = DeviceErrorType.OperationFailed;
                    else
                        n.Output = value == 1 ? Language.Persian : value == 2 ? Language.Arabic : Language.English;
                }, (object)null, out language, out prmResult);
            return prmResult;
        }

        public DeviceErrorType GetDeviceCalendarType(out CalendarType calendarType)
        {
            // An out parameter must be assigned even when the call is not supported.
            calendarType = default(CalendarType);
            return DeviceErrorType.NotSupported;
        }

        /// <summary>
        /// One plug-in for each terminal address.
        /// </summary>
        public override string UniqueKey
        {
            // The key is the IPAddress value, a colon, then the Port value, and the
            // connection-failure message uses the same key.
            get { return GetValue("IPAddress").ToString() + ":" + GetValue("Port").ToString(); }
        }

        /// <summary>
        /// A row of parameterValues with this plug-in's IP address and port is a duplicate.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            checkResults = new List<ParameterCheckResult>();
            // The address match is an exact string comparison, so two different spellings of one
            // address do not match. Port is stored as text in the table, and UInt16.Parse throws
            // on text that is not a number in the range 0 to 65535. At most one Duplicate result
            // is added, and an empty table adds none.
            if (parameterValues.Rows.Cast<DataRow>().Any(n => (String)n["IPAddress"] == (String)GetValue("IPAddress") && UInt16.Parse((String)n["Port"]) == (UInt16)GetValue("Port")))
                checkResults.Add(new ParameterCheckResult(CheckResult.Duplicate, "IPAddress"));
        }
    }
}
