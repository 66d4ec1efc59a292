/*
 * Static business layer behind the general settings screens: laws and the report outputs derived
 * from them, employment types, holiday types, cities, provinces, countries, work types and
 * positions, plus token checks, per-user processing locks and reading the <rs> multilingual
 * markup. Readers map table rows to models and, when the query throws, return a one-item sentinel
 * list. Writers open the adapter's connection, work inside one ReadCommitted transaction that also
 * holds the LogClass audit row, and report through Result, using Utility.SetResultByException on
 * failure. Adds and updates also hold a static lock per entity kind around their duplicate-name
 * check and write.
 */
using Minolin.Time.Framework;
using Minolin.Time.Log;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Minolin.Time.General
{
    public static class GlobalClass
    {
        /// <summary>
        /// Matches one whole &lt;rs&gt; block: any number of elements with two-letter tag names,
        /// each holding only word characters, white space and the listed punctuation, the
        /// Arabic-script comma and question mark included.
        /// </summary>
        private static Regex Reg = new Regex(@"<rs>[\r\n\s]*(<\w{2}>[\w\s\.\?\(\)\:\,\،\%\#\@\*\؟\-\/]*</\w{2}>[\r\n\s]*)*[\r\n\s]*</rs>");
        /// <summary>
        /// Captures the text inside one &lt;fa&gt; element, without the line breaks and spaces
        /// around it; EnReg below does the same for an &lt;en&gt; element.
        /// </summary>
        private static Regex FaReg = new Regex(@"<fa>[\r\n\s]*([\w\s\.\?\(\)\:\,\،\%\#\@\*\؟\-\/]*)[\r\n\s]*</fa>");
        private static Regex EnReg = new Regex(@"<en>[\r\n\s]*([\w\s\.\?\(\)\:\,\،\%\#\@\*\؟\-\/]*)[\r\n\s]*</en>");

        #region Users Lock
        /// <summary>
        /// One monitor object per user ID, created on the first Aquire for that user and never
        /// removed, so the dictionary keeps an entry for every user ID seen since the process
        /// started.
        /// </summary>
        private static readonly Dictionary<int, object> UserLocks = new Dictionary<int, object>();

        /// <summary>
        /// Blocks until the calling thread owns the lock for userID. The same thread must later
        /// call Release with the same ID, as TryProcess does in its finally block; calls for
        /// different users never wait on each other.
        /// </summary>
        public static void Aquire(int userID)
        {
            object lockObject;
            // The dictionary is guarded by its SyncRoot so the lookup and the add run as one step
            // and every caller for a user gets the same lock object, never two.
            lock (((System.Collections.ICollection)UserLocks).SyncRoot)
            {
                if (UserLocks.ContainsKey(userID))
                {
                    lockObject = UserLocks[userID];
                }
                else
                {
                    lockObject = new object();
                    UserLocks.Add(userID, lockObject);
                }
            }

            // Entered after the dictionary lock is left, so a thread waiting here for one user
            // does not hold up lookups and locks for other users.
            System.Threading.Monitor.Enter(lockObject);
        }

        /// <summary>
        /// Exits the user's monitor. Monitor.Exit throws SynchronizationLockException unless the
        /// calling thread holds that monitor, so Release belongs on the thread that called Aquire;
        /// a userID never passed to Aquire finds no entry and is ignored.
        /// </summary>
        public static void Release(int userID)
        {
            object lockObject = null;
            lock (((System.Collections.ICollection)UserLocks).SyncRoot)
            {
                if (UserLocks.ContainsKey(userID))
                {
                    lockObject = UserLocks[userID];
                }
            }

            if (lockObject != null)
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }

        #endregion

        /// <summary>
        /// Runs once, on the first use of GlobalClass. If a resource lookup here throws, the type
        /// fails to initialize and every later call into GlobalClass throws
        /// TypeInitializationException.
        /// </summary>
        static GlobalClass()
        {
            DateFormats = new List<string>();
            DateFormats.Add("yyyy/mm/dd");
            DateFormats.Add("yy/mm/dd");
            DateFormats.Add("yyyymmdd");
            DateFormats.Add("yymmdd");
            DateFormats.Add("yyyy/mm/dd");
            DateFormats.Add("yy/mm/dd");
            DateFormats.Add("yyyy/dd/mm");
            DateFormats.Add("yy/dd/mm");
            DateFormats.Add("yyyymmdd");
            DateFormats.Add("yymmdd");
            DateFormats.Add("yyyyddmm");
            DateFormats.Add("yyddmm");

            // TimeFormats holds a single pattern; both lists are exposed through the properties
            // declared with HashPassword.
            TimeFormats = new List<string>();
            TimeFormats.Add("H:M");

            #region Default Mission

            // The three lists are created before ResourceToList fills them below; each tuple is
            // (first-culture name, second-culture name, number from 1).
            GlobalData.OtherVacations = new List<Tuple<string, string, byte>>();
            GlobalData.OtherDailyMissions = new List<Tuple<string, string, byte>>();
            GlobalData.OtherHourlyMissions = new List<Tuple<string, string, byte>>();
            // Mission holds the word that every hourly-mission output name starts with, read once
            // for fa and once for en regardless of the current UI culture.
            GlobalData.Mission = new Tuple<string, string>(
                                                            Time.WebResource.Resource.ResourceManager.GetString("Mission", new CultureInfo("fa")),
                                                            Time.WebResource.Resource.ResourceManager.GetString("Mission", new CultureInfo("en")));

            // Each list gets one entry per '/'-separated name in its resource, numbered from 1 in
            // resource order. AddLaw, EditLaw and RemoveLaw feed those numbers to GetOutputID, so
            // the order of names in the resource fixes the output IDs of every law.
            ResourceToList("OtherVacationTypes", GlobalData.OtherVacations);
            ResourceToList("OtherHourlyMissionTypes", GlobalData.OtherHourlyMissions);
            ResourceToList("OtherDailyMission", GlobalData.OtherDailyMissions);
            #endregion
        }

        /// <summary>
        /// Reads resourceName once for each culture in GlobalData.Cultures, splits each text on
        /// '/', and pairs the i-th name of the first culture with the i-th name of the second.
        /// Example: "A/B" in the first culture and "C/D" in the second give (A, C, 1) and (B, D,
        /// 2); with a single culture the second name is "".
        /// </summary>
        private static void ResourceToList(string resourceName, List<Tuple<string, string, byte>> list)
        {
            List<List<Tuple<string, string>>> strs = new List<List<Tuple<string, string>>>();
            foreach (var item in GlobalData.Cultures)
            {
                strs.Add(Time.WebResource.Resource.ResourceManager.GetString(resourceName, item).Split('/')
                    .Select(n => Tuple.Create(n, item.TwoLetterISOLanguageName))
                    .ToList());
            }
            // The number is a byte, so it wraps past 255; GetLawID maps an output back to its law
            // only for numbers up to 49.
            byte counter = 1;
            // The first culture's list sets the count, so the second culture's text needs at least
            // as many names for strs[1][i] to exist.
            for (int i = 0; i < strs[0].Count; i++)
            {
                list.Add(Tuple.Create(strs[0][i].Item1, strs.Count > 1 ? strs[1][i].Item1 : "", counter));
                counter++;
            }
        }

        #region Process

        /// <summary>
        /// Recomputes one user's attendance under that user's lock, so two requests for the same
        /// user run one after another while different users run side by side. Returns true when the
        /// process finished and false when anything threw; the exception is logged and never
        /// reaches the caller.
        /// </summary>
        public static bool TryProcess(int userID, string source)
        {
            // source takes no part in the processing; it is only written to the log, before the
            // lock is taken.
            Time.Framework.Result.Logger.AddLog("ProcessService.Process raw source: " + source, Solmevel.LoggingLevel.Default);
            bool result = false;
            Aquire(userID);
            try
            {
                // The work-group shift type in effect from today to tomorrow chooses the engine. A
                // null shift type makes .Value throw, which the catch below logs and turns into a
                // false result.
                byte? shiftType = new Time.General.GeneralDataSetTableAdapters.UserUtil().GetUserWorkGroupShiftType(DateTime.Today, DateTime.Today.AddDays(1), userID);
                if (shiftType.Value == (byte)Time.Process.WorkGroupShiftType.IrregularShift)
                {
                    // Irregular shifts use IrregularProcessClass with the IndividulaIrregular law
                    // type; every other shift type goes to ProcessClass with Individula.
                    Time.Process.IrregularProcessClass.UpdateProcess(userID, new Time.Process.LawUtility(Time.Process.LawType.IndividulaIrregular));
                }
                else
                {
                    Time.Process.ProcessClass.UpdateProcess(userID, new Time.Process.LawUtility(Time.Process.LawType.Individula));
                }
                result = true;
            }
            catch (Exception ex)
            {
                Time.Framework.Result.Logger.AddLog("ProcessService.Process", ex, Solmevel.LoggingLevel.Default);
            }
            finally
            {
                // In finally so that an exception never leaves the user locked; this runs on the
                // same thread that called Aquire, as Release requires.
                Release(userID);
            }

            return result;
        }

        #endregion

        #region Laws

        /// <summary>
        /// Maps every Law row to a Law model, turning NULL Group, ParentID and UnitTypeID into null
        /// and copying the other columns as they are.
        /// </summary>
        public static List<Law> GetDefaultLaws()
        {
            List<Law> laws = new List<Law>();
            GeneralDataSet.LawDataTable lawTable;
            try
            {
                lawTable = new Time.General.GeneralDataSetTableAdapters.LawTableAdapter().GetLaws();
                laws.AddRange(lawTable.Select(n => new Law()
                {
                    ControlTypeID = n.ControlTypeID,
                    Group = n.IsGroupNull() ? (int?)null : n.Group,
                    DefaultValue = n.DefaultValue,
                    IsPermanent = n.IsPermanent,
                    IsSystemic = n.IsSystemic,
                    LawID = n.LawID,
                    LawName = n.LawName,
                    LawTypeID = n.LawTypeID,
                    ParentID = n.IsParentIDNull() ? (int?)null : n.ParentID,
                    UnitTypeID = n.IsUnitTypeIDNull() ? (byte?)null : n.UnitTypeID,
                    IsHourly = n.IsHourly,
                    IsIrregular = n.IsIrregular,
                    IsOrdinary = n.IsOrdinary,
                    Caption = n.Caption
                }));
            }
            catch (Exception ex)
            {
                // On any failure, the connection included, the list holds a single Law with LawID
                // -1 and LawName "NAN", so callers tell a failure from an empty table by that
                // sentinel.
                Minolin.Time.Framework.Result.Logger.AddLog("GetDefaultLaws :", ex, Solmevel.LoggingLevel.Default);
                laws.Add(new Law()
                {
                    LawID = -1,
                    LawName = "NAN",
                });
            }

            return laws;
        }

        /// <summary>
        /// Same shape as GetDefaultLaws: one LawUnitType per row, or on failure one item whose
        /// UnitTypeID is byte.MaxValue.
        /// </summary>
        public static List<LawUnitType> GetLawUnitTypes()
        {
            List<LawUnitType> lawUnitTypes = new List<LawUnitType>();
            GeneralDataSet.LawUnitTypeDataTable lawUnitTypeTable;
            try
            {
                lawUnitTypeTable = new Minolin.Time.General.GeneralDataSetTableAdapters.LawUnitTypeTableAdapter().GetLawUnitTypes();
                lawUnitTypes.AddRange(lawUnitTypeTable.Select(n => new LawUnitType()
                {
                    IsTimeInterval = n.IsTimeInterval,
                    UnitTypeID = n.UnitTypeID,
                    UnitTypeName = n.UnitTypeName
                }));
            }
            catch (Exception ex)
            {
                Minolin.Time.Framework.Result.Logger.AddLog("GetLawUnitTypes :", ex, Solmevel.LoggingLevel.Default);
                lawUnitTypes.Add(new LawUnitType()
                {
                    UnitTypeID = byte.MaxValue
                });
            }

            return lawUnitTypes;
        }

        /// <summary>
        /// Shared by AddLaw and both branches of the List&lt;Law&gt; EditLaw, so the duplicate-name
        /// check and the writes after it never interleave with another such law write in this
        /// process.
        /// </summary>
        private static object LawAsync = new object();
        /// <summary>
        /// Creates a law from laws[0] and its children from laws[1..], adds a profile detail for
        /// each of them to every first work-group profile, then creates the report outputs derived
        /// from the new law ID. On success Value holds the new IDs joined by ';', parent first; a
        /// duplicate name returns ErrorType.Duplicate with IsSucceeded false and nothing written.
        /// </summary>
        public static Result AddLaw(List<Law> laws, Entity entity, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.LawTableAdapter adapter = new GeneralDataSetTableAdapters.LawTableAdapter();
            // Every adapter below is pointed at this connection and the transaction begun on it,
            // so the laws, profile details, outputs and the audit row commit or roll back
            // together.
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            // Entered before the try so the outer finally only ever exits a lock this call holds;
            // block records whether it is still held.
            System.Threading.Monitor.Enter(LawAsync);
            block = true;

            try
            {
            try
            {
                // A failed open leaves the connection closed, so the transactional part below is
                // skipped and result carries the error set in the catch.
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddLaw :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, entity, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                // ReadCommitted: the duplicate check and inserts see only committed rows from
                // other sessions, while the static lock keeps concurrent law writes in this
                // process apart.
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    List<int> insertedIDs = new List<int>();
                    GeneralDataSet.WorkGroupProfileDataTable profiles = new GeneralDataSetTableAdapters.WorkGroupProfileTableAdapter().GetFirstWorkGroupProfiles();
                    GeneralDataSetTableAdapters.WorkGroupProfileDetailTableAdapter detailAdapter = new GeneralDataSetTableAdapters.WorkGroupProfileDetailTableAdapter();
                    GeneralDataSetTableAdapters.UserUtil util = new GeneralDataSetTableAdapters.UserUtil();
                    detailAdapter.Connection = connection;
                    util.Connection = connection;
                    // The transaction must be set on each adapter that writes, since a SqlCommand
                    // on a connection with a pending transaction needs that transaction attached.
                    adapter.Transaction = tr;
                    util.Transaction = tr;
                    detailAdapter.Transaction = tr;
                    // laws[0] is the parent: its name and type drive the duplicate check, and its
                    // ParentID picks which kind of outputs are created below.
                    Law law = laws[0];
                    // null takes the place of the law ID that EditLaw passes here. A null count
                    // makes .Value throw, which the catch reports through SetResultByException.
                    int? duplicate = adapter.GetLawDuplicate(law.LawName, null, law.LawTypeID);
                    if (duplicate.Value > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else
                    {
                        // LawName may be <rs> markup; these pull out its fa and en text for the
                        // output names. A name without markup comes back trimmed for both
                        // languages.
                        string faWorkName = ConvertFromXML(law.LawName, "fa");
                        string enWorkName = ConvertFromXML(law.LawName, "en");

                        // InsertLaw returns the new key as an object, converted here; a null
                        // caption is stored as "".
                        int lawID = Convert.ToInt32(adapter.InsertLaw(law.LawName, law.DefaultValue, law.ParentID, law.LawTypeID,
                            law.ControlTypeID, law.UnitTypeID, law.IsIrregular, law.Caption == null ? "" : law.Caption));
                        insertedIDs.Add(lawID);

                        // Children get the parent's new ID as ParentID, the parent's IsIrregular
                        // flag rather than their own, and an empty caption.
                        for (int i = 1; i < laws.Count; i++)
                        {
                            insertedIDs.Add(Convert.ToInt32(adapter.InsertLaw(laws[i].LawName, laws[i].DefaultValue, lawID,
                                laws[i].LawTypeID, laws[i].ControlTypeID, laws[i].UnitTypeID, law.IsIrregular, "")));
                        }

                        // At this point insertedIDs[i] lines up with laws[i], because output IDs
                        // are appended only after this loop; each profile gets one detail row per
                        // law carrying that law's default value.
                        foreach (GeneralDataSet.WorkGroupProfileRow profile in profiles)
                        {
                            for (int i = 0; i < laws.Count; i++)
                            {
                                detailAdapter.InsertWorkGroupProfileDetail(profile.WorkGroupProfileID, insertedIDs[i], laws[i].DefaultValue);
                            }
                        }

                        if (law.ParentID == 319)//For HourlyMission Add output law & output
                        {
                            // The parent output uses number 0 and joins insertedIDs, so it ends up
                            // at the end of result.Value. Example: lawID 12 gives -600, and names
                            // numbered 1 and 2 then get outputs -601 and -602.
                            int parentOutputID = GetOutputID(lawID, 0);
                            insertedIDs.Add(parentOutputID);
                            foreach (var item in GlobalData.OtherHourlyMissions)
                            {
                                int outputID = GetOutputID(lawID, item.Item3);
                                int absOutputID = Math.Abs(outputID);
                                // With one configured culture the name is plain first-culture
                                // text; otherwise it is <rs><fa>…</fa><en>…</en></rs> markup that
                                // ConvertFromXML reads back per language.
                                if (GlobalData.Cultures.Length == 1)
                                {
                                    // Each hourly name is the Mission word, the law's name and the
                                    // mission type's name, joined by spaces.
                                    util.InsertOutput(outputID, $"{GlobalData.Mission.Item1} {faWorkName} {item.Item1}", string.Empty, string.Empty, null, parentOutputID);
                                }
                                else
                                {
                                    util.InsertOutput(outputID, $"<rs><fa>{GlobalData.Mission.Item1} {faWorkName} {item.Item1}</fa><en>{GlobalData.Mission.Item2} {enWorkName} {item.Item2}</en></rs>", string.Empty, string.Empty, null, parentOutputID);
                                }
                                // Each output gets three report outputs numbered outputID*10,
                                // outputID*10-1 and outputID*10-2, e.g. -6010, -6011 and -6012 for
                                // output -601; RemoveLaw deletes template and report rows by these
                                // same three IDs, keyed here by "HourlyMission" plus the positive
                                // output number.
                                util.InsertReportOutput(outputID * 10, outputID, 6, 10, false, 1, true, $"HourlyMission{absOutputID}", 1, string.Empty);
                                util.InsertReportOutput(outputID * 10 - 1, outputID, 7, 10, false, 1, true, $"HourlyMission{absOutputID}", 1, string.Empty);
                                util.InsertReportOutput(outputID * 10 - 2, outputID, 5, 10, false, 1, true, $"HourlyMission{absOutputID}", 1, string.Empty);
                            }
                        }
                        else if (law.ParentID == 340)//For Work Absence Add output law & output
                        {
                            // A work-absence law gets one output only, numbered 1 and named from
                            // the first daily-mission name, with 20 in the parent-output position.
                            int outputID = GetOutputID(lawID, 1);
                            int absOutputID = Math.Abs(outputID);
                            if (GlobalData.Cultures.Length == 1)
                            {
                                util.InsertOutput(outputID, $"{GlobalData.OtherDailyMissions[0].Item1} {faWorkName}", string.Empty, string.Empty, null, 20);
                            }
                            else
                            {
                                util.InsertOutput(outputID, $"<rs><fa>{GlobalData.OtherDailyMissions[0].Item1} {faWorkName}</fa><en>{GlobalData.OtherDailyMissions[0].Item2} {enWorkName}</en></rs>", string.Empty, string.Empty, null, 20);
                            }
                            // Daily-mission report outputs pass null where the hourly ones pass 1
                            // and the vacation ones pass isAnnualLeave.
                            util.InsertReportOutput(outputID * 10, outputID, 6, 10, false, 1, true, $"DailyMission{absOutputID}", null, string.Empty);
                            util.InsertReportOutput(outputID * 10 - 1, outputID, 7, 10, false, 1, true, $"DailyMission{absOutputID}", null, string.Empty);
                            util.InsertReportOutput(outputID * 10 - 2, outputID, 5, 10, false, 1, true, $"DailyMission{absOutputID}", null, string.Empty);
                        }
                        else//For Vacation Add output law & output
                        {
                            // Vacation laws get one output per vacation name, with 19 in the
                            // parent-output position, and three report outputs each keyed
                            // "Vacation" plus the positive output number.
                            foreach (var item in GlobalData.OtherVacations)
                            {
                                int outputID = GetOutputID(lawID, item.Item3);
                                int absOutputID = Math.Abs(outputID);
                                byte? isAnnualLeave = null;
                                // isAnnualLeave is 1 when the second law's UnitTypeID is 2 or less
                                // and stays null otherwise, a null UnitTypeID included; this
                                // branch needs at least two entries in laws.
                                if (laws[1].UnitTypeID <= 2)
                                {
                                    isAnnualLeave = 1;
                                }
                                if (GlobalData.Cultures.Length == 1)
                                {
                                    util.InsertOutput(outputID, $"{item.Item1} {faWorkName}", string.Empty, string.Empty, null, 19);
                                }
                                else
                                {
                                    util.InsertOutput(outputID, $"<rs><fa>{item.Item1} {faWorkName}</fa><en>{item.Item2} {enWorkName}</en></rs>", string.Empty, string.Empty, null, 19);

                                }
                                util.InsertReportOutput(outputID * 10, outputID, 6, 10, false, 1, true, $"Vacation{absOutputID}", isAnnualLeave, string.Empty);
                                util.InsertReportOutput(outputID * 10 - 1, outputID, 7, 10, false, 1, true, $"Vacation{absOutputID}", isAnnualLeave, string.Empty);
                                util.InsertReportOutput(outputID * 10 - 2, outputID, 5, 10, false, 1, true, $"Vacation{absOutputID}", isAnnualLeave, string.Empty);
                            }
                        }

                        // The lock is released once every write is issued, before the audit row
                        // and commit; clearing block keeps the outer finally from exiting it a
                        // second time.
                        System.Threading.Monitor.Exit(LawAsync);
                        block = false;

                        // Passing tr puts the audit row in the same transaction, so it exists only
                        // if the law does.
                        LogClass.AddLog(actorID, LogAction.Add, entity, lawID, tr);
                        tr.Commit();
                        result.Value = lawID.ToString();
                        // Example: parent 12 with children 13 and 14 gives "12;13;14"; an
                        // hourly-mission law adds its parent output, giving "12;13;14;-600".
                        for (int i = 1; i < insertedIDs.Count; i++)
                        {
                            result.Value = string.Concat(result.Value, ";", insertedIDs[i]);
                        }
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddLaw :", ex, Solmevel.LoggingLevel.Default);
                    // Rollback undoes the law, child, detail and output inserts together; the
                    // AddFail audit row below is written without tr, outside the rolled-back
                    // transaction.
                    tr.Rollback();
                    bool isBussinessException;
                    // isBussinessException receives SetResultByException's isLogable, which is
                    // false for SQL timeouts, a missing database, a failed login and severe
                    // connection errors, so no audit row is attempted then.
                    Utility.SetResultByException(result, entity, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.AddFail, entity, null);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            // Runs on every path and releases the lock only when the success path has not already
            // done so, e.g. after a duplicate name, a failed open or an exception.
            if (block)
            {
                System.Threading.Monitor.Exit(LawAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Updates a law and its children, then renames the derived outputs to match. The outputs
        /// are found by recomputing their IDs with GetOutputID from the law ID, so a law keeps the
        /// same output IDs across edits; a duplicate name returns ErrorType.Duplicate.
        /// </summary>
        public static Result EditLaw(List<Law> laws, Entity entity, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.LawTableAdapter adapter = new GeneralDataSetTableAdapters.LawTableAdapter();
            GeneralDataSetTableAdapters.UserUtil util = new GeneralDataSetTableAdapters.UserUtil();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            System.Threading.Monitor.Enter(LawAsync);
            block = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("EditLaw :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, entity, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                // Unlike AddLaw, the transaction is attached before the try, and util moves onto
                // the shared connection so its renames are part of tr.
                adapter.Transaction = tr;
                util.Connection = connection;
                util.Transaction = tr;

                try
                {
                    // laws[0] is the parent; its LawID, name and ParentID decide the duplicate
                    // check and which outputs get renamed.
                    Law law = laws[0];

                    string faWorkName = ConvertFromXML(law.LawName, "fa");
                    string enWorkName = ConvertFromXML(law.LawName, "en");

                    // The law's own ID goes where AddLaw passes null.
                    int? duplicate = adapter.GetLawDuplicate(law.LawName, law.LawID, law.LawTypeID);
                    if (duplicate.Value > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else
                    {
                        // Every law in the list is updated by its own LawID, parent and children
                        // alike, with the ParentID each item carries.
                        foreach (var item in laws)
                        {
                            adapter.UpdateLaw(item.LawName, item.DefaultValue, item.ParentID, item.LawTypeID, item.ControlTypeID, item.UnitTypeID, item.Caption == null ? "" : item.Caption, item.LawID);
                        }

                        if (law.ParentID == 319)//For HourlyMission Update Output Name
                        {
                            // Walks the same list AddLaw used, so the recomputed IDs match the
                            // outputs created then as long as the order of names in the resource
                            // is unchanged; the output numbered 0 is not renamed.
                            foreach (var item in GlobalData.OtherHourlyMissions)
                            {
                                int outputID = GetOutputID(law.LawID, item.Item3);
                                if (GlobalData.Cultures.Length == 1)
                                {
                                    util.UpdateOutputName($"{GlobalData.Mission.Item1} {faWorkName} {item.Item1}", outputID);
                                }
                                else
                                {
                                    util.UpdateOutputName($"<rs><fa>{GlobalData.Mission.Item1} {faWorkName} {item.Item1}</fa><en>{GlobalData.Mission.Item2} {enWorkName} {item.Item2}</en></rs>", outputID);
                                }
                            }
                        }
                        else if (law.ParentID == 340)//For Work Absence Update Output Name
                        {
                            // The same single output, numbered 1, that AddLaw created for a
                            // work-absence law.
                            int outputID = GetOutputID(law.LawID, 1);
                            if (GlobalData.Cultures.Length == 1)
                            {
                                util.UpdateOutputName($"{GlobalData.OtherDailyMissions[0].Item1} {faWorkName}", outputID);
                            }
                            else
                            {
                                util.UpdateOutputName($"<rs><fa>{GlobalData.OtherDailyMissions[0].Item1} {faWorkName}</fa><en>{GlobalData.OtherDailyMissions[0].Item2} {enWorkName}</en></rs>", outputID);
                            }
                        }
                        else//For Vacation Update OuputName
                        {
                            // One rename per vacation name, built the same way as the vacation
                            // names in AddLaw.
                            foreach (var item in GlobalData.OtherVacations)
                            {
                                int outputID = GetOutputID(law.LawID, item.Item3);
                                if (GlobalData.Cultures.Length == 1)
                                {
                                    util.UpdateOutputName($"{item.Item1} {faWorkName}", outputID);
                                }
                                else
                                {
                                    util.UpdateOutputName($"<rs><fa>{item.Item1} {faWorkName}</fa><en>{item.Item2} {enWorkName}</en></rs>", outputID);
                                }
                            }
                        }

                        // Released before the audit row and commit, with block cleared for the
                        // outer finally.
                        System.Threading.Monitor.Exit(LawAsync);
                        block = false;

                        // The Edit audit row carries the parent's LawID and commits with the
                        // updates.
                        LogClass.AddLog(actorID, LogAction.Edit, entity, law.LawID, tr);
                        tr.Commit();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("EditLaw :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, entity, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        // EditFail is recorded without the law's ID, and outside tr after the
                        // rollback.
                        LogClass.AddLog(actorID, LogAction.EditFail, entity, null);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            if (block)
            {
                System.Threading.Monitor.Exit(LawAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Changes only default values, one update per item by LawID, in one transaction with a
        /// single Edit audit row that carries no ID. It takes no lock and checks no names, since no
        /// name is written.
        /// </summary>
        public static Result EditLaw(List<LawValue> laws, int actorID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.LawTableAdapter adapter = new GeneralDataSetTableAdapters.LawTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("EditLaw :", ex, Solmevel.LoggingLevel.Default);
                // Entity.Law is fixed here because this overload has no entity argument.
                Utility.SetResultByException(result, Entity.Law, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;
                    foreach (var item in laws)
                    {
                        adapter.UpdateLawValue(item.DefaultValue, item.LawID);
                    }

                    // One audit row for the whole batch, whatever the number of laws changed.
                    LogClass.AddLog(actorID, LogAction.Edit, Entity.Law, null, tr);
                    tr.Commit();
                    result.IsSucceeded = true;
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("EditLaw :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.Law, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditFail, Entity.Law, null);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes a law, its children and every output derived from it, only when
        /// GetLawRequestCount reports no requests for the law's type and ID; otherwise
        /// ErrorType.NotAllowed comes back and nothing is deleted.
        /// </summary>
        public static Result RemoveLaw(List<Law> laws, Entity entity, int actorID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.LawTableAdapter adapter = new GeneralDataSetTableAdapters.LawTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("RemoveLaw :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, entity, ex);

            }

            if (connection.State == ConnectionState.Open)
            {
                // util is created only once the connection is open, and joins the same connection
                // and transaction as the law adapter.
                GeneralDataSetTableAdapters.UserUtil util = new GeneralDataSetTableAdapters.UserUtil();
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                util.Connection = connection;
                util.Transaction = tr;
                try
                {
                    adapter.Transaction = tr;
                    // laws[0] is the parent; only entries whose ParentID equals its LawID are
                    // deleted as children, and any other entries in the list are left alone.
                    Law parent = laws[0];
                    int? lawRequestCount = UserUtil.GetLawRequestCount(parent.LawTypeID, parent.LawID);


                    if (lawRequestCount.Value == 0)
                    {
                        foreach (var item in laws.Where(n => n.ParentID == parent.LawID))
                        {
                            adapter.DeleteLaw(item.LawID);
                        }

                        // The parent row is deleted after its children.
                        adapter.DeleteLaw(parent.LawID);


                        if (parent.ParentID == 319)
                        {

                            // The numbers are rebuilt from the OtherHourlyMissionTypes resource
                            // text: counter++ runs once per name as ToList enumerates, giving 1,
                            // 2, … in order, the numbering ResourceToList gave the same names when
                            // AddLaw built the outputs.
                            byte counter = 1;
                            foreach (var item in Time.WebResource.Resource.OtherHourlyMissionTypes.Split('/').Select(n => new
                            {
                                Name = n,
                                ID = counter++
                            }).ToList())
                            {
                                // For each output the three template rows go first, then the three
                                // report rows, then the output itself, with the *10, *10-1, *10-2
                                // IDs AddLaw used; e.g. law 12, name 2 removes -6020, -6021, -6022
                                // and then -602.
                                int outputID = GetOutputID(parent.LawID, item.ID);
                                util.DeleteTemplateOutputID(outputID * 10);
                                util.DeleteTemplateOutputID(outputID * 10 - 1);
                                util.DeleteTemplateOutputID(outputID * 10 - 2);
                                util.DeleteReportOutputID(outputID * 10);
                                util.DeleteReportOutputID(outputID * 10 - 1);
                                util.DeleteReportOutputID(outputID * 10 - 2);
                                util.DeleteOutput(outputID);
                            }
                        }
                        else if (parent.ParentID == 340)
                        {
                            // A work-absence law has just the one output numbered 1.
                            int outputID = GetOutputID(parent.LawID, 1);
                            util.DeleteTemplateOutputID(outputID * 10);
                            util.DeleteTemplateOutputID(outputID * 10 - 1);
                            util.DeleteTemplateOutputID(outputID * 10 - 2);
                            util.DeleteReportOutputID(outputID * 10);
                            util.DeleteReportOutputID(outputID * 10 - 1);
                            util.DeleteReportOutputID(outputID * 10 - 2);
                            util.DeleteOutput(outputID);
                        }
                        else
                        {
                            byte counter = 1;
                            // Vacation outputs are numbered from OtherVacationTypes the same way
                            // as the hourly ones above.
                            foreach (var item in Time.WebResource.Resource.OtherVacationTypes.Split('/').Select(n => new
                            {
                                Name = n,
                                ID = counter++
                            }).ToList())
                            {
                                int outputID = GetOutputID(parent.LawID, item.ID);
                                util.DeleteTemplateOutputID(outputID * 10);
                                util.DeleteTemplateOutputID(outputID * 10 - 1);
                                util.DeleteTemplateOutputID(outputID * 10 - 2);
                                util.DeleteReportOutputID(outputID * 10);
                                util.DeleteReportOutputID(outputID * 10 - 1);
                                util.DeleteReportOutputID(outputID * 10 - 2);
                                util.DeleteOutput(outputID);
                            }
                        }

                        // The Remove audit row carries the parent's ID and commits with the
                        // deletes.
                        LogClass.AddLog(actorID, LogAction.Remove, entity, parent.LawID, tr);
                        tr.Commit();
                        result.IsSucceeded = true;
                    }
                    else
                    {
                        // Nothing has been written in tr on this path; the connection is closed in
                        // finally.
                        result.ErrorType = ErrorType.NotAllowed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("RemoveLaw :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, entity, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.RemoveFail, entity, null);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Derives a law's output ID as -(lawID*50 + id). Example: lawID 12 and id 3 give -603,
        /// whose report outputs are then -6030, -6031 and -6032; each law owns a block of 50
        /// negative output IDs.
        /// </summary>
        public static int GetOutputID(int lawID, byte id)
        {
            return -((lawID * 50) + id);
        }

        /// <summary>
        /// Inverts GetOutputID by truncating division: -603 / 50 is -12 in C#, so the result is 12.
        /// The round trip holds for id from 0 to 49; id 50 would land in the next law's block.
        /// </summary>
        public static int GetLawID(int outoutID)
        {
            return -(outoutID / 50);
        }

        #endregion

        #region EmploymentType

        /// <summary>
        /// One EmploymentType per row; on failure one item with EmploymentTypeID byte.MaxValue and
        /// name "NAN".
        /// </summary>
        public static List<EmploymentType> GetEmloymentTypes()
        {
            List<EmploymentType> employmentTypes = new List<EmploymentType>();
            GeneralDataSet.EmploymentTypeDataTable empTypeTable;
            try
            {
                empTypeTable = new Minolin.Time.General.GeneralDataSetTableAdapters.EmploymentTypeTableAdapter().GetEmploymentTypes();
                employmentTypes.AddRange(empTypeTable.Select(n => new EmploymentType()
                {
                    EmploymentTypeID = n.EmploymentTypeID,
                    EmploymentTypeName = n.EmploymentTypeName,
                    IsSystemic = n.IsSystemic
                }));
            }
            catch (Exception ex)
            {
                Minolin.Time.Framework.Result.Logger.AddLog("GetEmloymentTypes :", ex, Solmevel.LoggingLevel.Default);
                employmentTypes.Add(new EmploymentType()
                {
                    EmploymentTypeID = byte.MaxValue,
                    EmploymentTypeName = "NAN"
                });
            }

            return employmentTypes;
        }

        /// <summary>
        /// A NULL UsedCount reads as 0; on failure the list holds one item with EmploymentTypeID
        /// byte.MaxValue.
        /// </summary>
        public static List<EmploymentTypeUsedCount> GetEmploymentTypesUsedCount()
        {
            List<EmploymentTypeUsedCount> employmentTypes;
            GeneralDataSet.EmploymentTypeUsedCountDataTable empTypeTable;
            try
            {
                empTypeTable = new Minolin.Time.General.GeneralDataSetTableAdapters.EmploymentTypeUsedCountTableAdapter().GetEmploymentTypesUsedCount();
                employmentTypes = empTypeTable.Select(n => new EmploymentTypeUsedCount()
                {
                    EmploymentTypeID = n.EmploymentTypeID,
                    UsedCount = n.IsUsedCountNull() ? 0 : n.UsedCount
                }).ToList();
            }
            catch (Exception ex)
            {
                Minolin.Time.Framework.Result.Logger.AddLog("GetEmploymentTypesUsedCount :", ex, Solmevel.LoggingLevel.Default);
                employmentTypes = new List<EmploymentTypeUsedCount>();
                employmentTypes.Add(new EmploymentTypeUsedCount()
                {
                    EmploymentTypeID = byte.MaxValue
                });
            }

            return employmentTypes;
        }

        /// <summary>
        /// Shared by AddEmploymentType and UpdateEmploymentType so a name check and the write after
        /// it never interleave with another such write in this process; deletes do not take it.
        /// </summary>
        private static object EmploymentTypeAsync = new object();
        /// <summary>
        /// Inserts a new employment type when no other has the same name; on success Value is the
        /// new ID as text, and a duplicate name returns ErrorType.Duplicate.
        /// </summary>
        public static Result AddEmploymentType(string employmentTypeName, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.EmploymentTypeTableAdapter adapter = new GeneralDataSetTableAdapters.EmploymentTypeTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            // Entered before the try so the outer finally only exits a lock this call holds.
            System.Threading.Monitor.Enter(EmploymentTypeAsync);
            block = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddEmploymentType :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.EmploymentType, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    // null goes where UpdateEmploymentType passes the type's own ID; a null count
                    // makes .Value throw into the catch.
                    int? duplicate = adapter.GetEmploymentTypeDuplicate(employmentTypeName, null);
                    if (duplicate.Value > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else
                    {
                        // The insert returns the new key as an object; Convert.ToInt32 turns it
                        // into the ID used for the audit row and Value.
                        int empTypeID = Convert.ToInt32(adapter.InsertEmploymentType(employmentTypeName));

                        // Released before the audit row and commit; clearing block stops the outer
                        // finally from exiting a second time.
                        System.Threading.Monitor.Exit(EmploymentTypeAsync);
                        block = false;

                        // The audit row is written in tr, so it commits or rolls back with the new
                        // row.
                        LogClass.AddLog(actorID, LogAction.Add, Entity.EmploymentType, empTypeID, tr);
                        tr.Commit();
                        result.Value = empTypeID.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddEmploymentType :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.EmploymentType, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        // AddFail carries no ID, is written after the rollback, and only when
                        // isLogable came back true.
                        LogClass.AddLog(actorID, LogAction.AddFail, Entity.EmploymentType, null);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            // Releases the lock after a duplicate, a failed open or an exception, the paths that
            // leave block true.
            if (block)
            {
                System.Threading.Monitor.Exit(EmploymentTypeAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Updates name and IsSystemic by ID under the same lock as adds. Exactly one affected row
        /// counts as success; zero rows, as for an ID that does not exist, rolls back and returns
        /// OperationFailed.
        /// </summary>
        public static Result UpdateEmploymentType(EmploymentType employmentType, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.EmploymentTypeTableAdapter adapter = new GeneralDataSetTableAdapters.EmploymentTypeTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            System.Threading.Monitor.Enter(EmploymentTypeAsync);
            block = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("UpdateEmploymentType :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.EmploymentType, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    // The type's own ID goes where AddEmploymentType passes null.
                    int? duplicate = adapter.GetEmploymentTypeDuplicate(employmentType.EmploymentTypeName, employmentType.EmploymentTypeID);
                    if (duplicate.Value > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else if (adapter.Update(employmentType.EmploymentTypeName, employmentType.IsSystemic, employmentType.EmploymentTypeID) == 1)
                    {
                        // The lock is released only on the success path here; the duplicate and
                        // zero-row paths leave it to the outer finally.
                        System.Threading.Monitor.Exit(EmploymentTypeAsync);
                        block = false;
                        LogClass.AddLog(actorID, LogAction.Edit, Entity.EmploymentType, employmentType.EmploymentTypeID, tr);
                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("UpdateEmploymentType :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.EmploymentType, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        // Unlike adds, the failure audit row names the edited ID.
                        LogClass.AddLog(actorID, LogAction.EditFail, Entity.EmploymentType, employmentType.EmploymentTypeID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            if (block)
            {
                System.Threading.Monitor.Exit(EmploymentTypeAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// Deletes by ID without taking the lock, since no name check is involved. One affected row
        /// means success, none means OperationFailed; a SqlException numbered 547 comes back as
        /// NotRemovedDueToUsed.
        /// </summary>
        public static Result DeleteEmploymentType(byte employmentTypeID, int actorID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.EmploymentTypeTableAdapter adapter = new GeneralDataSetTableAdapters.EmploymentTypeTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("DeleteEmploymentType :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.EmploymentType, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    if (adapter.Delete(employmentTypeID) == 1)
                    {
                        // The Remove audit row is written in tr before the commit.
                        LogClass.AddLog(actorID, LogAction.Remove, Entity.EmploymentType, employmentTypeID, tr);
                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("DeleteEmploymentType :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.EmploymentType, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.RemoveFail, Entity.EmploymentType, employmentTypeID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            return result;
        }

        #endregion

        #region HolidayType

        /// <summary>
        /// One HolidayType per row, with a NULL description as null; on failure one item with
        /// HolidayTypeID byte.MaxValue and name "NAN".
        /// </summary>
        public static List<HolidayType> GetHolidayTypes()
        {
            List<HolidayType> holidayTypes = new List<HolidayType>();
            GeneralDataSet.HolidayTypeDataTable holidayTable;
            try
            {
                holidayTable = new Minolin.Time.General.GeneralDataSetTableAdapters.HolidayTypeTableAdapter().GetHolidayTypes();
                holidayTypes.AddRange(holidayTable.Select(n => new HolidayType()
                {
                    Color = n.Color,
                    Description = n.IsDescriptionNull() ? null : n.Description,
                    HolidayTypeID = n.HolidayTypeID,
                    HolidayTypeName = n.HolidayTypeName,
                    IsSystemic = n.IsSystemic
                }));
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetHolidayTypes :", ex, Solmevel.LoggingLevel.Default);
                holidayTypes.Add(new HolidayType()
                {
                    HolidayTypeID = byte.MaxValue,
                    HolidayTypeName = "NAN"
                });
            }

            return holidayTypes;
        }

        /// <summary>
        /// Shared by AddHolidayType and UpdateHolidayType around their name check and write.
        /// </summary>
        private static object HolidayAsync = new object();
        /// <summary>
        /// Inserts a holiday type with IsSystemic false whatever the model holds, plus its color
        /// and description; on success Value is the new ID as text.
        /// </summary>
        public static Result AddHolidayType(HolidayType holidayType, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.HolidayTypeTableAdapter adapter = new GeneralDataSetTableAdapters.HolidayTypeTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            System.Threading.Monitor.Enter(HolidayAsync);
            block = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddHolidayType :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.HolidayType, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    // Here the ID comes first and the name second, the reverse of the other
                    // duplicate checks; null stands for no ID.
                    int? duplicate = adapter.GetHolidayTypeDuplicate(null, holidayType.HolidayTypeName);
                    if (duplicate.Value > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else
                    {
                        // false is passed in the IsSystemic position, so a new holiday type is
                        // never systemic.
                        int holidayTypeID = Convert.ToInt32(adapter.InsertHolidayType(holidayType.HolidayTypeName, false, holidayType.Color, holidayType.Description));

                        // Released before the audit row and commit, with block cleared for the
                        // outer finally.
                        System.Threading.Monitor.Exit(HolidayAsync);
                        block = false;

                        LogClass.AddLog(actorID, LogAction.Add, Entity.HolidayType, holidayTypeID, tr);
                        tr.Commit();
                        result.Value = holidayTypeID.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddHolidayType :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.HolidayType, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.AddFail, Entity.HolidayType, null);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            if (block)
            {
                System.Threading.Monitor.Exit(HolidayAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Updates name, IsSystemic, color and description by ID under the holiday lock; exactly
        /// one affected row counts as success, otherwise OperationFailed after a rollback.
        /// </summary>
        public static Result UpdateHolidayType(HolidayType holidayType, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.HolidayTypeTableAdapter adapter = new GeneralDataSetTableAdapters.HolidayTypeTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            System.Threading.Monitor.Enter(HolidayAsync);
            block = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("UpdateHolidayType :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.HolidayType, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    // The type's own ID goes where AddHolidayType passes null.
                    int? duplicate = adapter.GetHolidayTypeDuplicate(holidayType.HolidayTypeID, holidayType.HolidayTypeName);
                    if (duplicate.Value > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else if (adapter.Update(holidayType.HolidayTypeName, holidayType.IsSystemic, holidayType.Color, holidayType.Description, holidayType.HolidayTypeID) == 1)
                    {
                        // Lock released on the success path only; the other paths leave it to the
                        // outer finally.
                        System.Threading.Monitor.Exit(HolidayAsync);
                        block = false;
                        LogClass.AddLog(actorID, LogAction.Edit, Entity.HolidayType, holidayType.HolidayTypeID, tr);
                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("UpdateHolidayType :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.HolidayType, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditFail, Entity.HolidayType, holidayType.HolidayTypeID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            if (block)
            {
                System.Threading.Monitor.Exit(HolidayAsync);
            }
            }
            return result;
        }

        /// <summary>
        /// Deletes by ID without the lock; one affected row is success, none is OperationFailed
        /// after a rollback.
        /// </summary>
        public static Result DeleteHolidayType(byte holidayTypeID, int actorID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.HolidayTypeTableAdapter adapter = new GeneralDataSetTableAdapters.HolidayTypeTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("DeleteHolidayType :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.HolidayType, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    if (adapter.Delete(holidayTypeID) == 1)
                    {
                        // The Remove audit row commits with the delete.
                        LogClass.AddLog(actorID, LogAction.Remove, Entity.HolidayType, holidayTypeID, tr);
                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("DeleteHolidayType :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.HolidayType, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.RemoveFail, Entity.HolidayType, holidayTypeID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            return result;
        }

        #endregion

        #region City

        /// <summary>
        /// Returns the cities of one province; on failure one item with CityID -1 and name "NAN".
        /// </summary>
        public static List<City> GetCitiesByProvince(int provinceID)
        {
            List<City> cities = new List<City>();
            GeneralDataSet.CityDataTable cityTable;
            try
            {
                cityTable = new Minolin.Time.General.GeneralDataSetTableAdapters.CityTableAdapter().GetCitiesByProvinceID(provinceID);
                cities.AddRange(cityTable.Select(n => new City()
                {
                    CityID = n.CityID,
                    CityName = n.CityName,
                    ProvinceID = n.ProvinceID
                }));
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetCitiesByProvince :", ex, Solmevel.LoggingLevel.Default);
                cities.Add(new City()
                {
                    CityID = -1,
                    CityName = "NAN"
                });
            }

            return cities;
        }

        /// <summary>
        /// Shared by AddCity and UpdateCity around their name check and write.
        /// </summary>
        private static object CityAsync = new object();
        /// <summary>
        /// Inserts a city under its province when the name check finds no clash; on success Value
        /// is the new ID as text.
        /// </summary>
        public static Result AddCity(City city, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.CityTableAdapter adapter = new GeneralDataSetTableAdapters.CityTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            System.Threading.Monitor.Enter(CityAsync);
            block = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddCity :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.City, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    // The province ID is passed along with the name, and null takes the place of a
                    // city ID.
                    int? duplicate = adapter.GetCityDuplicate(city.CityName, null, city.ProvinceID);
                    // The lifted comparison treats a null count as no duplicate, so a null lets
                    // the insert go ahead, where the .Value checks above throw instead.
                    if (duplicate > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else
                    {
                        // The returned key becomes the audit row's ID and Value.
                        int cityID = Convert.ToInt32(adapter.InsertCity(city.CityName, city.ProvinceID));

                        // Released before the audit row and commit, with block cleared for the
                        // outer finally.
                        System.Threading.Monitor.Exit(CityAsync);
                        block = false;

                        LogClass.AddLog(actorID, LogAction.Add, Entity.City, cityID, tr);
                        tr.Commit();
                        result.Value = cityID.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddCity :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.City, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.AddFail, Entity.City, null);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            if (block)
            {
                System.Threading.Monitor.Exit(CityAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Renames a city or moves it to another province by ID; exactly one affected row counts as
        /// success, otherwise OperationFailed after a rollback.
        /// </summary>
        public static Result UpdateCity(City city, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.CityTableAdapter adapter = new GeneralDataSetTableAdapters.CityTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            System.Threading.Monitor.Enter(CityAsync);
            block = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("UpdateCity :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.City, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    // The city's own ID goes where AddCity passes null.
                    int? duplicate = adapter.GetCityDuplicate(city.CityName, city.CityID, city.ProvinceID);
                    if (duplicate > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else if (adapter.Update(city.CityName, city.ProvinceID, city.CityID) == 1)
                    {
                        // Lock released on the success path only.
                        System.Threading.Monitor.Exit(CityAsync);
                        block = false;
                        LogClass.AddLog(actorID, LogAction.Edit, Entity.City, city.CityID, tr);
                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("UpdateCity :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.City, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditFail, Entity.City, city.CityID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            if (block)
            {
                System.Threading.Monitor.Exit(CityAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Deletes by ID without the lock; one affected row is success, none is OperationFailed
        /// after a rollback.
        /// </summary>
        public static Result DeleteCity(int cityID, int actorID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.CityTableAdapter adapter = new GeneralDataSetTableAdapters.CityTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("DeleteCity :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.City, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;
                    if (adapter.Delete(cityID) == 1)
                    {
                        // The Remove audit row commits with the delete.
                        LogClass.AddLog(actorID, LogAction.Remove, Entity.City, cityID, tr);
                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("DeleteCity :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.City, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.RemoveFail, Entity.City, cityID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            return result;
        }

        #endregion

        #region Province

        /// <summary>
        /// Returns the provinces of one country; on failure one item with ProvinceID -1 and name
        /// "NAN".
        /// </summary>
        public static List<Province> GetProvincesByCountryID(byte countryID)
        {
            List<Province> provinces = new List<Province>();
            GeneralDataSet.ProvinceDataTable provTable;
            try
            {
                provTable = new Minolin.Time.General.GeneralDataSetTableAdapters.ProvinceTableAdapter().GetProvincesByCountryID(countryID);
                provinces.AddRange(provTable.Select(n => new Province()
                {
                    ProvinceID = n.ProvinceID,
                    ProvinceName = n.ProvinceName,
                    CountryID = n.CountryID
                }));
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetProvincesByCountryID :", ex, Solmevel.LoggingLevel.Default);
                provinces.Add(new Province()
                {
                    ProvinceID = -1,
                    ProvinceName = "NAN"
                });
            }

            return provinces;
        }

        /// <summary>
        /// Shared by AddProvince and UpdateProvince around their name check and write.
        /// </summary>
        private static object ProvinceAsync = new object();
        /// <summary>
        /// Inserts a province under its country when the name check finds no clash; on success
        /// Value is the new ID as text.
        /// </summary>
        public static Result AddProvince(Province province, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.ProvinceTableAdapter adapter = new GeneralDataSetTableAdapters.ProvinceTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            System.Threading.Monitor.Enter(ProvinceAsync);
            block = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddProvince :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.Province, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    // The country ID is passed along with the name; as for cities, a null count
                    // counts as no duplicate.
                    int? duplicate = adapter.GetProvinceDuplicate(province.ProvinceName, null, province.CountryID);
                    if (duplicate > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else
                    {
                        int provinceID = Convert.ToInt32(adapter.InsertProvince(province.ProvinceName, province.CountryID));

                        // Released before the audit row and commit, with block cleared for the
                        // outer finally.
                        System.Threading.Monitor.Exit(ProvinceAsync);
                        block = false;

                        LogClass.AddLog(actorID, LogAction.Add, Entity.Province, provinceID, tr);
                        tr.Commit();
                        result.Value = provinceID.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddProvince :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.Province, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.AddFail, Entity.Province, null);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            if (block)
            {
                System.Threading.Monitor.Exit(ProvinceAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Renames a province or moves it to another country by ID; exactly one affected row counts
        /// as success.
        /// </summary>
        public static Result UpdateProvince(Province province, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.ProvinceTableAdapter adapter = new GeneralDataSetTableAdapters.ProvinceTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            System.Threading.Monitor.Enter(ProvinceAsync);
            block = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("UpdateProvince :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.Province, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    // The province's own ID goes where AddProvince passes null.
                    int? duplicate = adapter.GetProvinceDuplicate(province.ProvinceName, province.ProvinceID, province.CountryID);
                    if (duplicate > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else if (adapter.Update(province.ProvinceName, province.CountryID, province.ProvinceID) == 1)
                    {
                        // Lock released on the success path only.
                        System.Threading.Monitor.Exit(ProvinceAsync);
                        block = false;
                        LogClass.AddLog(actorID, LogAction.Edit, Entity.Province, province.ProvinceID, tr);
                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("UpdateProvince :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.Province, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditFail, Entity.Province, province.ProvinceID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            if (block)
            {
                System.Threading.Monitor.Exit(ProvinceAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Deletes by ID without the lock; one affected row is success, none is OperationFailed
        /// after a rollback.
        /// </summary>
        public static Result DeleteProvince(int provinceID, int actorID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.ProvinceTableAdapter adapter = new GeneralDataSetTableAdapters.ProvinceTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("DeleteProvince :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.Province, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    if (adapter.Delete(provinceID) == 1)
                    {
                        LogClass.AddLog(actorID, LogAction.Remove, Entity.Province, provinceID, tr);
                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFailed;
                    }

                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("DeleteProvince :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.Province, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.RemoveFail, Entity.Province, provinceID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            return result;
        }

        #endregion

        #region Country

        /// <summary>
        /// Returns every country; on failure one item with CountryID -1 and name "NAN".
        /// </summary>
        public static List<Country> GetCountries()
        {
            List<Country> countries = new List<Country>();
            GeneralDataSet.CountryDataTable countryTable;
            try
            {
                countryTable = new Minolin.Time.General.GeneralDataSetTableAdapters.CountryTableAdapter().GetCountries();
                countries.AddRange(countryTable.Select(n => new Country()
                {
                    CountryID = n.CountryID,
                    CountryName = n.CountryName
                }));
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetCountries :", ex, Solmevel.LoggingLevel.Default);
                countries.Add(new Country()
                {
                    CountryID = -1,
                    CountryName = "NAN"
                });
            }

            return countries;
        }

        /// <summary>
        /// Shared by AddCountry and UpdateCountry around their name check and write.
        /// </summary>
        private static object CountryAsync = new object();
        /// <summary>
        /// Inserts a country when the name check finds no clash; on success Value is the new ID as
        /// text.
        /// </summary>
        public static Result AddCountry(Country country, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.CountryTableAdapter adapter = new GeneralDataSetTableAdapters.CountryTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            System.Threading.Monitor.Enter(CountryAsync);
            block = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("AddCountry :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.Country, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    // Only the name and a null ID are passed; a null count counts as no duplicate.
                    int? duplicate = adapter.GetCountryDuplicate(country.CountryName, null);
                    if (duplicate > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else
                    {
                        int countryID = Convert.ToInt32(adapter.InsertCountry(country.CountryName));

                        // Released before the audit row and commit, with block cleared for the
                        // outer finally.
                        System.Threading.Monitor.Exit(CountryAsync);
                        block = false;

                        LogClass.AddLog(actorID, LogAction.Add, Entity.Country, countryID, tr);
                        tr.Commit();
                        result.Value = countryID.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("AddCountry :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.Country, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.AddFail, Entity.Country, null);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            if (block)
            {
                System.Threading.Monitor.Exit(CountryAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Renames a country by ID; exactly one affected row counts as success, otherwise
        /// OperationFailed after a rollback.
        /// </summary>
        public static Result UpdateCountry(Country country, int actorID)
        {
            bool block = false;
            Result result = new Result();
            GeneralDataSetTableAdapters.CountryTableAdapter adapter = new GeneralDataSetTableAdapters.CountryTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            System.Threading.Monitor.Enter(CountryAsync);
            block = true;

            try
            {
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("UpdateCountry :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.Country, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    // The country's own ID goes where AddCountry passes null.
                    int? duplicate = adapter.GetCountryDuplicate(country.CountryName, country.CountryID);
                    if (duplicate > 0)
                    {
                        result.ErrorType = ErrorType.Duplicate;
                    }
                    else if (adapter.Update(country.CountryName, country.CountryID) == 1)
                    {
                        // Lock released on the success path only.
                        System.Threading.Monitor.Exit(CountryAsync);
                        block = false;
                        LogClass.AddLog(actorID, LogAction.Edit, Entity.Country, country.CountryID, tr);
                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("UpdateCountry :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.Country, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.EditFail, Entity.Country, country.CountryID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            }
            finally
            {
            if (block)
            {
                System.Threading.Monitor.Exit(CountryAsync);
            }
            }

            return result;
        }

        /// <summary>
        /// Deletes by ID without the lock; one affected row is success, none is OperationFailed
        /// after a rollback.
        /// </summary>
        public static Result DeleteCountry(int countryID, int actorID)
        {
            Result result = new Result();
            GeneralDataSetTableAdapters.CountryTableAdapter adapter = new GeneralDataSetTableAdapters.CountryTableAdapter();
            System.Data.SqlClient.SqlConnection connection = adapter.Connection;

            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("DeleteCountry :", ex, Solmevel.LoggingLevel.Default);
                Utility.SetResultByException(result, Entity.Country, ex);
            }

            if (connection.State == ConnectionState.Open)
            {
                System.Data.SqlClient.SqlTransaction tr = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                try
                {
                    adapter.Transaction = tr;

                    if (adapter.Delete(countryID) == 1)
                    {
                        LogClass.AddLog(actorID, LogAction.Remove, Entity.Country, countryID, tr);
                        result.IsSucceeded = true;
                        tr.Commit();
                    }
                    else
                    {
                        tr.Rollback();
                        result.ErrorType = ErrorType.OperationFailed;
                    }
                }
                catch (Exception ex)
                {
                    Result.Logger.AddLog("DeleteCountry :", ex, Solmevel.LoggingLevel.Default);
                    tr.Rollback();
                    bool isBussinessException;
                    Utility.SetResultByException(result, Entity.Country, ex, out isBussinessException);
                    if (isBussinessException)
                    {
                        LogClass.AddLog(actorID, LogAction.RemoveFail, Entity.Country, countryID);
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            return result;
        }

        #endregion

        #region WorkType

        /// <summary>
        /// One WorkType per row with its color; on failure one item with WorkTypeID byte.MaxValue.
        /// </summary>
        public static List<WorkType> GetWorkTypes()
        {
            List<WorkType> workTypes;
            try
            {
                workTypes = new Minolin.Time.General.GeneralDataSetTableAdapters.WorkTypeTableAdapter().GetWorkTypes().Select(n => new WorkType()
                {
                    Color = n.Color,
                    WorkTypeID = n.WorkTypeID,
                    WorkTypeName = n.WorkTypeName
                }).ToList();
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetWorkTypes :", ex, Solmevel.LoggingLevel.Default);
                workTypes = new List<WorkType>();
                workTypes.Add(new WorkType()
                {
                    WorkTypeID = byte.MaxValue
                });
            }
            return workTypes;
        }

        #endregion

        #region Position

        /// <summary>
        /// One Position per row, a NULL ParentID read as null; on failure one item with PositionID
        /// -1.
        /// </summary>
        public static List<Position> GetPositions()
        {
            List<Position> positions = new List<Position>();
            GeneralDataSet.PositionDataTable dt;
            try
            {
                dt = new GeneralDataSetTableAdapters.PositionTableAdapter().GetPosition();
                positions.AddRange(dt.Select(n => new Position()
                {
                    ParentID = n.IsParentIDNull() ? (int?)null : n.ParentID,
                    PositionID = n.PositionID,
                    PositionName = n.PositionName,
                    Level = n.Level
                }));
            }
            catch (Exception ex)
            {
                Result.Logger.AddLog("GetPositions :", ex, Solmevel.LoggingLevel.Default);
                positions.Add(new Position()
                {
                    PositionID = -1
                });
            }

            return positions;
        }

        #endregion

        #region Check

        /// <summary>
        /// Returns the 32-byte SHA-256 digest of the password's UTF-8 bytes; equal passwords give
        /// equal bytes, so stored hashes compare byte for byte. A null password throws
        /// ArgumentNullException from GetBytes.
        /// </summary>
        public static byte[] HashPassword(string password)
        {
            var data = Encoding.UTF8.GetBytes(password);
            SHA256Managed sha = new SHA256Managed();
            return sha.ComputeHash(data);
        }

        /// <summary>
        /// Filled by the static constructor; the setter is internal, so only this assembly can
        /// replace the list, though any caller can change its contents.
        /// </summary>
        public static List<string> DateFormats { get; internal set; }
        public static List<string> TimeFormats { get; internal set; }


        /// <summary>
        /// Runs action for the user the token belongs to. A null or empty token fails with
        /// AuthotorizationFailed without calling ValidateToken; otherwise the validation result is
        /// returned when it fails, and the action's own Result when it succeeds.
        /// </summary>
        public static Result RunWithCheck(Func<int, Result> action, byte[] token, System.Reflection.MethodBase method, bool updateLastCheckIn = true)
        {
            if (token == null || token.Length == 0)
            {
                return new Result()
                {
                    ErrorType = ErrorType.AuthotorizationFailed
                };
            }

            int userID;
            // ValidateToken yields the user ID, and updateLastCheckIn is handed on so the check
            // can also record the user's last check-in.
            Result result = UserUtil.ValidateToken(token, updateLastCheckIn, out userID);
            if (result.IsSucceeded)
            {
                result = action.Invoke(userID);
            }
            return result;
        }
        /// <summary>
        /// Same check for actions returning a value: the tuple holds the value and a Result that is
        /// successful only when the token validated and the action returned non-null.
        /// </summary>
        public static Tuple<T, Result> RunWithCheck<T>(Func<int, T> action, byte[] token, System.Reflection.MethodBase method, bool updateLastCheckIn = true)
        {
            Result result = new Result();
            if (token == null || token.Length == 0)
            {
                result.ErrorType = ErrorType.AuthotorizationFailed;
                return Tuple.Create(default(T), result);
            }

            int userID;
            T value = default(T);
            if (UserUtil.ValidateToken(token, updateLastCheckIn, out userID).IsSucceeded)
            {
                // Preset to ApplicationFailed so a null value from the action reports failure; for
                // a non-nullable value type T the null check always passes, so any value counts as
                // success.
                result.ErrorType = ErrorType.ApplicationFailed;
                value = action.Invoke(userID);
                if (value != null)
                {
                    result.ErrorType = ErrorType.None;
                    result.IsSucceeded = true;
                }
            }
            else
            {
                // A failed validation reports AuthotorizationFailed with default(T), whatever
                // error ValidateToken gave.
                result.ErrorType = ErrorType.AuthotorizationFailed;
            }
            return Tuple.Create(value, result);
        }

        #endregion

        #region LanguageConvert

        /// <summary>
        /// Picks the text for uiCulture out of every &lt;rs&gt;…&lt;/rs&gt; block in value and
        /// joins the picks with spaces; a value without a block comes back trimmed.
        /// </summary>
        public static string ConvertFromXML(string value, string uiCulture)
        {
            // null, empty and white-space-only input come back exactly as given, untrimmed.
            if (value == null || value.Trim() == "")
            {
                return value;
            }

            string input = value.ToString();
            string result = string.Empty;
            bool flag = true;
            do
            {
                input = input.Trim();
                // Only the first <rs> and the first </rs> are looked at on each pass, so blocks
                // are consumed left to right.
                int Index1 = input.IndexOf("<rs>");
                int Index2 = input.IndexOf("</rs>");

                if (Index1 >= 0 && Index2 >= 0)
                {
                    // Turns the end index into a length that covers "</rs>", 5 characters.
                    // Example: <rs> at 0 and </rs> at 30 give a 35-character block.
                    Index2 = Index2 + 5 - Index1;
                    try
                    {
                        // A block that fails to parse as XML ends the loop through the catch,
                        // keeping whatever text was collected so far.
                        var elements = XElement.Parse(input.Substring(Index1, Index2)).Elements();
                        // Element names are compared as plain names such as "fa" or "en".
                        var el = elements.FirstOrDefault(n=>n.Name == uiCulture);
                        if (el != null)
                        {
                            // The first value found starts the result; later blocks are appended
                            // after a space, so two blocks in one string become one space-joined
                            // text.
                            if(flag)
                            {
                                result = el.Value;
                                flag = false;
                            }
                            else
                            {
                                result = result + " " + el.Value;
                            }
                        }
                        else
                        {
                            // Fallback order: the element named by TimeSettings' DefaultUICulture,
                            // then the block's first element, then the literal text "null" for a
                            // block with no elements.
                            el = elements.FirstOrDefault(n => n.Name == Setting.TimeSettings.Instance.DefaultUICulture);
                            if(el == null)
                            {
                                if (elements.FirstOrDefault() == null)
                                {
                                    el = new XElement("fa", "null");
                                }
                                else
                                {
                                    el = elements.First();
                                }

                            }

                            if (flag)
                            {
                                result = el.Value;
                                flag = false;
                            }
                            else
                            {
                                result = result + " " + el.Value;
                            }
                        }

                        // Removes the block just read; text before or after it stays in input and
                        // is trimmed on the next pass.
                        input = input.Remove(Index1, Index2);
                    }
                    catch
                    {
                        break;
                    }
                }
                else
                {
                    // No further block: leftover plain text is dropped when a block was already
                    // read and returned below when none was.
                    break;
                }
            }
            while (input.Length > 0);

            // An empty result, from no block or from empty element text, falls back to the trimmed
            // input. Example: "<rs><fa>x</fa><en>y</en></rs>" with "en" gives "y", while "plain"
            // gives "plain".
            if (string.IsNullOrEmpty(result))
            {
                result = input;
            }

            return result;
        }
        #endregion
    }

}
