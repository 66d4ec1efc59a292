/*
 * Reads a product's licence record from the local machine registry through native checks, and
 * after a successful read keeps two one-shot timers running that rearm themselves. One timer
 * rejects a clock set backwards and an exceeded day limit, using dates the host supplies and
 * stores through the date events. The other waits until the activation is old enough, then asks
 * the licence service for a new activation code, reports through ActivationChanged and Flag, and
 * removes the record once it is too old. All state is static, so one product per process is
 * tracked, and GetAbilitiesLimitations must succeed before either timer starts.
 */
using Solmevel;
using Microsoft.Win32;
using Minolin.Activation.Helper;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;

namespace Minolin.Activation.Helper
{
    public static class ActivationHelper
    {
        /// <summary>
        /// Day limit taken from the last kept limitation byte; zero turns the expiry check off.
        /// </summary>
        private static byte DayCount = 255;
        private static int ProductID;
        /// <summary>
        /// Ten-minute check interval; the activation timer waits one hour between service attempts,
        /// or 24 times that (86,400,000 ms) while the activation is young.
        /// </summary>
        private static int DateTimeInterval = 10 * 60 * 1000;
        private static int ActivationInterval = 60 * 60 * 1000;
        /// <summary>
        /// Activations younger than 40 days are left alone, from 40 to 70 days the service is
        /// contacted, and past 70 the registry record is deleted.
        /// </summary>
        private static byte CriticalDays = 30;
        private static byte ActivationPeriodCheckDays = 40;
        private static DateTime? ActivationDateTime;
        private static DateTime? LastCurrentDateTime;
        /// <summary>
        /// Created unarmed; each callback rearms its own timer with Change(due, -1), so both act as
        /// one-shot timers and stay stopped if a callback throws or returns without rearming.
        /// </summary>
        private static Timer DateTimeTimer = new Timer(StartCheckTimer);
        private static Timer ActivationTimer = new Timer(StartActivationTimer);
        private static MinolinActivationService ActivationService = new MinolinActivationService();

        /// <summary>
        /// Native checks: a zero return means success, and any other value is a result code.
        /// </summary>
        [DllImport("SystemClient.dll")]
        private static extern uint GetAL([In, MarshalAs(UnmanagedType.LPStr)] string code, byte[] al, byte length);
        [DllImport("SystemClient.dll")]
        private static extern uint Chp([In, MarshalAs(UnmanagedType.LPStr)] string code, byte[] productID, byte type);

        /// <summary>
        /// The three date events must be handled: StartCheckTimer throws ExpireActivationException
        /// when a handler is missing or leaves DateTime null.
        /// </summary>
        public static event EventHandler<DateTimeEventArgs> GetActivationDateTime;
        public static event EventHandler<DateTimeEventArgs> GetLastCurrentDateTime;
        public static event EventHandler<DateTimeEventArgs> SetLastCurrentDateTime;
        public static event EventHandler<LockEventArgs> AcquireLock;
        public static event EventHandler<FlagEventArgs> Flag;
        public static event EventHandler ReleaseLock;
        public static event EventHandler<ActivationEventArgs> ActivationChanged;

        /// <summary>
        /// Finds the first subkey whose name the native check accepts for the current ProductID
        /// (its four BitConverter bytes), deletes that whole subtree and raises ActivationChanged
        /// with a null date; nothing happens if the key or a match is absent.
        /// </summary>
        private static void DeleteActivation()
        {
            using (var _Registry = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Calvitro", RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.FullControl))
            {
                if (_Registry != null)
                {
                    var _Serial = _Registry.GetSubKeyNames().FirstOrDefault(p => Chp(p, BitConverter.GetBytes(ProductID), 0) == 0);
                    if (_Serial != null)
                    {
                        _Registry.DeleteSubKeyTree(_Serial);
                        if (ActivationChanged != null)
                            ActivationChanged(null, new ActivationEventArgs() { DateTime = null });
                    }
                }
            }
        }
        /// <summary>
        /// Loads both stored dates, then rejects a current time that is not later than the last
        /// stored one, which catches a clock set back. Expiry is measured to the last stored time:
        /// with DayCount 30, activation on day 0 and last check on day 30, 30 &gt;= 30 throws. On
        /// success the current time is stored and the timer is rearmed for ten minutes.
        /// </summary>
        private static void StartCheckTimer(object state)
        {
            if (GetActivationDateTime != null)
            {
                var args = new DateTimeEventArgs();
                GetActivationDateTime(null, args);
                if (args.DateTime.HasValue)
                    ActivationDateTime = args.DateTime.Value;
                else throw new ExpireActivationException("ActivationDateTime is not seted");
            }
            else throw new ExpireActivationException("GetActivationDateTime is not implemented");
            if (GetLastCurrentDateTime != null)
            {
                var args = new DateTimeEventArgs();
                GetLastCurrentDateTime(null, args);
                if (args.DateTime.HasValue)
                    LastCurrentDateTime = args.DateTime.Value;
                else throw new ExpireActivationException("LastCurrentDateTime is not seted");
            }
            else throw new ExpireActivationException("GetLastCurrentDateTime is not implemented");
            var currentDateTime = DateTime.Now;
            if (currentDateTime <= LastCurrentDateTime.Value)
                throw new ExpireActivationException("System datetime has changed");
            if (DayCount > 0 && ((LastCurrentDateTime.Value - ActivationDateTime.Value).Days >= DayCount))
                throw new ExpireActivationException("Licence has expired");
            if (SetLastCurrentDateTime != null)
                SetLastCurrentDateTime(null, new DateTimeEventArgs() { DateTime = currentDateTime });
            else throw new ExpireActivationException("SetLastCurrentDateTime is not implemented");
            DateTimeTimer.Change(DateTimeInterval, -1);
        }
        private static void StartActivationTimer(object state)
        {
            // Loads the activation date only if the check timer has not set it already.
            if (!ActivationDateTime.HasValue)
            {
                if (GetActivationDateTime != null)
                {
                    var args = new DateTimeEventArgs();
                    GetActivationDateTime(null, args);
                    if (args.DateTime.HasValue)
                        ActivationDateTime = args.DateTime.Value;
                    else throw new ExpireActivationException("ActivationDateTime is not seted");
                }
                else throw new ExpireActivationException("GetActivationDateTime is not implemented");
            }
            // Worked cases: at 30 days it waits a day; at 45 or 70 days it contacts the service;
            // at 71 days, which exceeds 30 + 40, it deletes the record and the timer is not
            // rearmed.
            int currentPeriodInDays = (DateTime.Today - ActivationDateTime.Value).Days;
            if (currentPeriodInDays > (CriticalDays + ActivationPeriodCheckDays))
                DeleteActivation();
            else if (currentPeriodInDays < ActivationPeriodCheckDays)
            {
                ActivationTimer.Change(ActivationInterval * 24, -1);
            }
            else
            {
                // Without an AcquireLock handler nothing is attempted and the timer is not
                // rearmed.
                if (AcquireLock != null)
                {
                    var args = new LockEventArgs();
                    AcquireLock(null, args);
                    if (args.IsAcquired)
                    {
                        var _Ping = new Ping();
                        var _PingStatus = IPStatus.Unknown;
                        // Pings the host part of the service address; any exception leaves the
                        // status Unknown, which counts as unreachable.
                        try { _PingStatus = _Ping.Send(new Uri(MinolinActivationClient.Address).Host).Status; }
                        catch { }
                        if (_PingStatus == IPStatus.Success)
                        {
                            string _Code = string.Empty;
                            string _SerialOne = string.Empty;
                            // Chain: registry subkey name, then native second serial, then service
                            // activation code; a failure at any step raises no event.
                            if (GetSerialNoOne(ProductID, out _SerialOne))
                            {
                                if (ActivationService.GetSerialNoTwo(_SerialOne, out _Code) == Client.Definition.Result.Succeed)
                                {
                                    if (ActivationService.GetActivationCode(_Code, out _Code) == Client.Definition.Result.Succeed)
                                    {
                                        // Only a fully successful chain reports a new activation
                                        // time and clears the flag.
                                        if (ActivationChanged != null)
                                            ActivationChanged(null, new ActivationEventArgs() { DateTime = DateTime.Now });
                                        if (Flag != null)
                                            Flag(null, new FlagEventArgs() { IsSetted = false });
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Service host unreachable, so the flag is set instead.
                            if (Flag != null)
                                Flag(null, new FlagEventArgs() { IsSetted = true });
                        }
                    }
                    // Raised whether or not the lock was acquired; the next attempt follows an
                    // hour later.
                    if (ReleaseLock != null)
                        ReleaseLock(null, null);
                    ActivationTimer.Change(ActivationInterval, -1);
                }
            }
        }

        /// <summary>
        /// Passes the internal arrays of new Ta and Tl objects as the out targets of the array
        /// overload, so derived classes read the results through their indexers; on failure the
        /// objects are still returned, holding null arrays.
        /// </summary>
        public static HResult GetAbilitiesLimitations<Ta, Tl>(int productID, byte alLength, out Ta abilities, out Tl limitations, Logger logger = null) where Ta : AbilitiesBase, new() where Tl : LimitationsBase, new()
        {
            Ta _Abilities = new Ta(); ; Tl _Limitations = new Tl();
            HResult _HResult = GetAbilitiesLimitations(productID, alLength, out _Abilities.AbilitiesInternal, out _Limitations.LimitationsInternal, logger);
            abilities = _Abilities;
            limitations = _Limitations;
            return _HResult;
        }
        /// <summary>
        /// Looks up the product's subkey, reads its Serial value and has native GetAL decode it
        /// into a byte buffer. The first four bytes become the ability flags and the rest, trimmed,
        /// become the limitations. Returns NotActivated when the key or product subkey is missing,
        /// the native code when decoding fails, and Succeed otherwise.
        /// </summary>
        public static HResult GetAbilitiesLimitations(int productID, byte alLength, out bool[] abilities, out byte[] limitations, Logger logger = null)
        {
            alLength = 255;
            abilities = null;
            limitations = null;
            var _HResult = HResult.NotActivated;
            using (var _Registry = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Calvitro"))
            {
                if (_Registry != null)
                {
                    var _Serial = _Registry.GetSubKeyNames().FirstOrDefault(p => Chp(p, BitConverter.GetBytes(productID), 0) == 0);                    
                    if (_Serial != null)
                    {
                        using (var _Product = _Registry.OpenSubKey(_Serial))
                        {
                            if (_Product != null)
                            {
                                var _Code = _Product.GetValue("Serial").ToString();
                                var _AL = new byte[alLength];
                                var _GetALResult = GetAL(_Code, _AL, (byte)_AL.Length);
                                if (_GetALResult == 0)
                                {
                                    // The first four bytes are read as a UInt32 in machine byte
                                    // order and handed to BitVector.Extract with 32.
                                    abilities = BitVector.Extract(BitConverter.ToUInt32(_AL, 0), 32);
                                    var _Limitations = new byte[alLength - 4];
                                    Array.Copy(_AL, 4, _Limitations, 0, _Limitations.Length);
                                    // Counts back past trailing zero bytes to the last nonzero
                                    // one, then drops one more. Example: last nonzero byte at
                                    // index 10 gives _Length 10, then 9, so limitations holds
                                    // bytes 0 to 8.
                                    int _Length = _Limitations.Length - 1;
                                    for (int i = _Length; i > 0; i--)
                                    {
                                        if (_Limitations[i] > 0)
                                            break;
                                        _Length--;
                                    }
                                    _Length--;
                                    limitations = new byte[_Length];
                                    Array.Copy(_Limitations, 0, limitations, 0, limitations.Length);
                                    // The last kept byte (index 8 in that example) becomes the day
                                    // limit that StartCheckTimer enforces.
                                    DayCount = limitations.Last();
                                    _HResult = HResult.Succeed;
                                    // ProductID must be set before the timers fire, because the
                                    // activation timer's registry searches use it; both timers
                                    // first fire after one second.
                                    ProductID = productID;
                                    DateTimeTimer.Change(1000, -1);
                                    ActivationTimer.Change(1000, -1);
                                }
                                else
                                {
                                    // Native codes map onto the HResult members with the same
                                    // value.
                                    _HResult = (HResult)_GetALResult;
                                    if (logger != null)
                                        logger.AddLog("Get third serial error hresult : " + _GetALResult.ToString("X"), LoggingLevel.Development);
                                }
                            }
                            else
                            {
                                if (logger != null)
                                    logger.AddLog("Serial removed from registry", LoggingLevel.Development);
                            }
                        }
                    }
                    else
                    {
                        if (logger != null)
                            logger.AddLog(string.Format("Product: {0} not found", productID), LoggingLevel.Development);
                        
                    }
                }
                else
                {
                    if (logger != null)
                        logger.AddLog("Calvitro key not found", LoggingLevel.Development);
                }
            }
            return _HResult;
        }
        /// <summary>
        /// Returns the name of the first subkey that the native check accepts for productID,
        /// logging the code for each rejected name; returns false with a null serial when nothing
        /// matches or the key is absent.
        /// </summary>
        public static bool GetSerialNoOne(int productID, out string serial, Logger logger = null)
        {
            serial = null;
            bool retVal = false;
            using (var _Registry = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Calvitro"))
            {
                if (_Registry != null)
                {
                    foreach (var _SubKeyName in _Registry.GetSubKeyNames())
                    {
                        var _Result = Chp(_SubKeyName, BitConverter.GetBytes(productID), 0);
                        if ( _Result == 0)
                        {
                            serial = _SubKeyName;
                            retVal = true;
                            break;
                        }
                        else
                        {
                            if (logger != null)
                                logger.AddLog("Check serial error hresult : " + _Result.ToString("X"), LoggingLevel.Development);
                        }
                    }
                }
                else
                {
                    if (logger != null)
                        logger.AddLog("Calvitro key removed from registry", LoggingLevel.Development);
                }
            }
            return retVal;
        }

    }
}
