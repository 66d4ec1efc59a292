/*
 * Runs the custom step of an MSI install: it reads the installer context parameters, writes SQL
 * connection strings, appSettings and application settings into the installed program's
 * .exe.config, can create or script SQL databases, and can write an .ini file from a settings
 * object. Parameters are told apart by key prefix (SqlServer, Aps, Apls, Param, Ini), and most
 * values are given as "Name:::Value". Install works in a fixed order: it cleans the parameters,
 * fills fields, builds the config, handles databases, saves the config, writes the ini and finally
 * calls OnInstall. Derived classes steer this through the virtual members and the fields that
 * Param values fill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Solmevel;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace Minolin.Installer
{
    // Provide the installer class which allows 
    // the project to be installed by the MSI installer.
    [System.ComponentModel.RunInstaller(true)]
    public class MinolinInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Server name key in config file
        /// </summary>
        const string SqlServerKey = "SqlServer";
        /// <summary>
        /// Database name key in config file
        /// </summary>
        const string SqlDatabaseKey = "SqlDatabase";
        /// <summary>
        /// User name key in config file
        /// </summary>
        const string SqlUserKey = "SqlUser";
        /// <summary>
        /// User password key in config file
        /// </summary>
        const string SqlPasswordKey = "SqlPassword";
        /// <summary>
        /// Connection name key in config file
        /// </summary>
        const string SqlConNameKey = "SqlConName";
        /// <summary>
        /// SqlCreateDb key in config file
        /// </summary>
        const string SqlCreateDbKey = "SqlCreateDb";
        /// <summary>
        /// Target Dir key
        /// </summary>
        const string TargetDirKey = "TargetDir";
        /// <summary>
        /// Project name key
        /// </summary>
        const string PrjNameKey = "PrjName";
        /// <summary>
        /// Ini file name key
        /// </summary>
        const string IniFileNameKey = "IniFileName";
        /// <summary>
        /// AppSetting key
        /// </summary>
        const string AppSettingKey = "Aps";
        /// <summary>
        /// ApplicationSetting key
        /// </summary>
        const string ApplicationSettingKey = "Apls";
        /// <summary>
        /// Param key
        /// </summary>
        const string ParamKey = "Param";
        /// <summary>
        /// Ini key
        /// </summary>
        const string IniKey = "Ini";

        /// <summary>
        /// regex name value
        /// </summary>
        private static readonly Regex NameValuePattern = new Regex(@"^(?<Name>.*)\:\:\:(?<Value>.*)$", RegexOptions.IgnoreCase);
        /// <summary>
        /// SqlServer regex name value
        /// </summary>
        private static readonly Regex SqlServerPattern = new Regex(@"^SqlServer(?<Index>.*)$", RegexOptions.IgnoreCase);
        /// <summary>
        /// AppSetting regex name value
        /// </summary>
        private static readonly Regex AppSettingPattern = new Regex(@"^Aps[0-9a-zA-Z]*$", RegexOptions.IgnoreCase);
        /// <summary>
        /// ApplicationSetting regex name value
        /// </summary>
        private static readonly Regex ApplicationSettingPattern = new Regex(@"^Apls[0-9a-zA-Z]*$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Param regex name value
        /// </summary>
        private static readonly Regex ParamPattern = new Regex(@"^Param[0-9a-zA-Z]*$", RegexOptions.IgnoreCase);
        /// <summary>
        /// ini regex name value
        /// </summary>
        private static readonly Regex IniPattern = new Regex(@"^Ini[0-9a-zA-Z]*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Called after the install operation has completed.
        /// </summary>
        /// <param name="savedState">An IDictionary object containing the object's saved state.</param>
        public override void Commit(IDictionary savedState)
        {
            // Only delegates to the base installer; no extra commit work is done.
            base.Commit(savedState);
        }

        /// <summary>
        /// Create database
        /// </summary>
        /// <param name="serverName">Server name</param>
        /// <param name="databaseName">Database name</param>
        /// <param name="targetDir">Db server data directory</param>
        /// <param name="sqlConnection">Sql connection</param>
        /// <param name="tr">Transaction</param>
        protected virtual void CreateDatabase(string serverName, string databaseName, string targetDir, SqlConnection sqlConnection, SqlTransaction tr = null)
        {
            // A local server receives targetDir as its data directory; any other server gets null,
            // so that choice is left to InstallerHelper.CreateDatabase.
            if (InstallerHelper.IsLocalSqlServer(serverName))
            {
                InstallerHelper.CreateDatabase(databaseName, targetDir, sqlConnection, tr);
            }
            else
            {
                InstallerHelper.CreateDatabase(databaseName, null, sqlConnection, tr);
            }
        }

        /// <summary>
        /// Get databsae script to create database
        /// </summary>
        /// <param name="databaseName">Database name</param>
        /// <param name="isExistDatabase">is exist database</param>
        /// <param name="version">database version in case if exist database</param>
        protected virtual string GetDatabaseScript(string databaseName, bool isExistDatabase, string version)
        {
            // An empty script by default, so a derived class must override this for any schema to
            // be applied after creation or to an existing database.
            return "";
        }

        /// <summary>
        /// Call to modify config file
        /// </summary>
        protected virtual void OnConfigFile(XmlDocument configFile)
        {
        }

        /// <summary>
        /// Null by default, which makes Install fall back to the PrjName parameter.
        /// </summary>
        protected virtual string ProjectName
        {
            get { return null; }
        }


        /// <summary>
        /// Null by default, which makes Install use the SqlConName{index} parameter for each
        /// connection.
        /// </summary>
        protected virtual string SqlConnectionName
        {
            get { return null; }
        }

        /// <summary>
        /// Returns the connection string with its password hidden, for logging.
        /// </summary>
        private static string HidePassword(string connectionString)
        {
            try
            {
                // A null input is parsed as an empty string rather than passed on as null.
                var builder = new SqlConnectionStringBuilder(connectionString ?? string.Empty);
                // Only a non-empty password is masked; the rest of the string is rebuilt by the
                // builder and may differ in form from the input.
                if (!string.IsNullOrEmpty(builder.Password))
                {
                    builder.Password = "*****";
                }
                return builder.ConnectionString;
            }
            catch (Exception)
            {
                // When the string cannot be parsed, a placeholder is returned, so the unparsed
                // text is not written to the log.
                return "<hidden>";
            }
        }


        /// <summary>
        /// Performs the installation.
        /// </summary>
        /// <param name="stateSaver">An IDictionary used to save information needed to perform a commit, rollback, or uninstall operation.</param>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);

            //بجای بک اسلش باید دو بک اسلش را قرار دهم چون باعث یک اسلش میشود و آن باعث جدا ناقص
            //شدن اسم فولدر می شود
            // چاره ای جز درست کردن آن ها نداشتم.

            List<string> twoBackSlashParameterNameList = Context.Parameters.Keys.Cast<string>().ToList();

            foreach (string parameterName in twoBackSlashParameterNameList)
            {
                // Each value has every double backslash turned into one, e.g. "C:\\App\\" becomes
                // "C:\App\". This must come first, because every later step reads the cleaned
                // values.
                Context.Parameters[parameterName] = Context.Parameters[parameterName].Replace("\\\\", "\\");
            }

            Type type = GetType();
            // Reflection runs on the runtime type, so a derived installer's own instance fields,
            // public or not, can be filled from parameters.
            var fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            // Keys such as "Param1" carry values like "Name:::Value". The greedy Name group
            // reaches the last ":::", so "a:::b:::c" gives Name "a:::b" and Value "c". A value
            // that is not in this form is dropped, and a name that matches no field is ignored by
            // the join.
            var fieldInfoParams = from n in
                                      (from n in Context.Parameters.Keys.Cast<string>()
                                       where ParamPattern.IsMatch(n)
                                       select NameValuePattern.Match(Context.Parameters[n])).Where(n => n.Success)
                                  join m in fields on n.Groups["Name"].Value equals m.Name
                                  select new
                                             {
                                                 FieldInfo = m,
                                                 Value = n.Groups["Value"]
                                             };
            foreach (var param in fieldInfoParams)
            {
                // The captured Value is converted to the field's declared type by
                // Solmevel.Extention.ChangeTypeTo before being set on this instance.
                param.FieldInfo.SetValue(this,
                            Solmevel.Extention.ChangeTypeTo(param.Value, param.FieldInfo.FieldType));
            }

            var targetDir = Context.Parameters[TargetDirKey];
            // Drops the last character, which is expected to be a trailing separator, e.g.
            // "C:\App\" becomes "C:\App". Later paths add "\\" back themselves.
            targetDir = targetDir?.Remove(targetDir.Length - 1);

            var prjName = ProjectName;
            // An override of ProjectName takes priority; the PrjName parameter is used only when
            // the override is null or empty.
            if (string.IsNullOrEmpty(ProjectName))
            {
                prjName = Context.Parameters[PrjNameKey];
            }

            Context.LogMessage("TargetDir is '" + (targetDir ?? "<NULL>") + "'\r\n");
            Context.LogMessage("PrjName is '" + (prjName ?? "<NULL>") + "'\r\n");

            // Each key starting with SqlServer defines one connection, and its suffix is the
            // index. For example "SqlServer2" gives index "2", which is then read from
            // SqlDatabase2, SqlUser2, SqlPassword2, SqlConName2 and SqlCreateDb2. A bare
            // "SqlServer" key gives the empty index.
            var sqlCreateIndexes =
                (from n in Context.Parameters.Keys.Cast<string>().Select(n => SqlServerPattern.Match(n)).Where(n => n.Success)
                 select n.Groups["Index"].Value).ToList();

            // Keys such as "Aps1" hold "Name:::Value" pairs for the appSettings section. "Apls"
            // keys don't match here, since their third letter is l rather than s.
            var appSettings = (from n in Context.Parameters.Keys.Cast<string>()
                               where AppSettingPattern.IsMatch(n)
                               select NameValuePattern.Match(Context.Parameters[n]))
                               .Where(n => n.Success)
                               .Select(n => new { Name = n.Groups["Name"].Value, Value = n.Groups["Value"].Value }).
                               ToList();

            // Keys such as "Apls1" hold "Name:::Value" pairs that become typed application
            // settings.
            var appApplicationSettings = (from n in Context.Parameters.Keys.Cast<string>()
                                          where ApplicationSettingPattern.IsMatch(n)
                                          select NameValuePattern.Match(Context.Parameters[n]))
                               .Where(n => n.Success)
                               .Select(n => new { Name = n.Groups["Name"].Value, Value = n.Groups["Value"].Value }).
                               ToList();


            Context.LogMessage("targetDir:" + targetDir);
            // Rights on the target folder are set before any config, database or ini file is
            // written there.
            InstallerHelper.SetFolderFullPermission(targetDir, "everyone");

            XmlDocument configFile = null;

            if (sqlCreateIndexes.Count > 0 || appSettings.Count > 0 || appApplicationSettings.Count > 0)
            {
                // The config document is loaded only when there is something to write into it and
                // both the folder and the project name are known; otherwise configFile stays null
                // and is passed on as null.
                if (!string.IsNullOrEmpty(targetDir) && !string.IsNullOrEmpty(prjName)) configFile = InstallerHelper.CreateConfigDocument(targetDir + "\\" + prjName + ".exe.config");
            }

            if (sqlCreateIndexes.Count == 0)
            {
                Context.LogMessage("No sql connection string\r\n");
            }
            else
            {
                Context.LogMessage("Adding sql connections\r\n");
                var isCreateDbNode = (sqlCreateIndexes.Any(n => Context.Parameters[SqlCreateDbKey + n] == "1"));

                foreach (var index in sqlCreateIndexes)
                {
                    Context.LogMessage("Database Name: '" + Context.Parameters[SqlDatabaseKey + index] + "'");
                    // This string names the target database and is the one stored in the config
                    // file.
                    var connectionString =
                        InstallerHelper.MakeConnectionString
                         (
                             Context.Parameters[SqlServerKey + index], Context.Parameters[SqlDatabaseKey + index],
                              Context.Parameters[SqlUserKey + index], Context.Parameters[SqlPasswordKey + index]
                         );
                    Context.LogMessage("Index:" + index + " ConnectionString: '" + HidePassword(connectionString) + "'\r\n");

                    var connectionName = SqlConnectionName;
                    if (string.IsNullOrEmpty(connectionName))
                    {
                        connectionName = Context.Parameters[SqlConNameKey + index];
                    }
                    // The setting key is built from the project and connection names, e.g. prjName
                    // "Foo" with connection "MainDb" gives "Foo.Properties.Settings.MainDb".
                    InstallerHelper.SetConnectionString(configFile, prjName + ".Properties.Settings." + connectionName, connectionString);

                    // Database work happens only for indexes whose SqlCreateDb value is exactly
                    // "1".
                    if (Context.Parameters[SqlCreateDbKey + index] == "1")
                    {
                        // Rebuilt without a database name so the connection reaches the server
                        // even before the database exists.
                        connectionString = InstallerHelper.MakeConnectionString(Context.Parameters[SqlServerKey + index], null,
                                                    Context.Parameters[SqlUserKey + index], Context.Parameters[SqlPasswordKey + index]);

                        SqlConnection conn = new SqlConnection(connectionString);
                        // A failure to connect is logged and rethrown, which stops Install; errors
                        // after the connection is open are caught below and only logged.
                        try
                        {
                            conn.Open();
                        }
                        catch (Exception ex)
                        {
                            Context.LogMessage("Sql connection error: '" + ex.Message + "'/r/n");
                            throw;
                        }
                        try
                        {
                            // For a new database: create it, switch the open connection to it,
                            // then run the create script, with isExistDatabase false and no
                            // version.
                            if (!InstallerHelper.HasDatabase(Context.Parameters[SqlDatabaseKey + index], conn))
                            {
                                CreateDatabase(Context.Parameters[SqlServerKey + index], Context.Parameters[SqlDatabaseKey + index], targetDir,
                                                        conn);
                                // Switching databases here means the script runs inside the new
                                // database rather than the server's default one.
                                conn.ChangeDatabase(Context.Parameters[SqlDatabaseKey + index]);

                                InstallerHelper.RunScript(GetDatabaseScript(Context.Parameters[SqlDatabaseKey + index], false, null), conn);
                            }
                            else
                            {
                                string version = null;
                                // For an existing database, a new connection that names the
                                // database replaces the server-level one. The server connection is
                                // closed first, and the finally block then closes this new one.
                                connectionString = InstallerHelper.MakeConnectionString(Context.Parameters[SqlServerKey + index], Context.Parameters[SqlDatabaseKey + index],
                             Context.Parameters[SqlUserKey + index], Context.Parameters[SqlPasswordKey + index]);
                                conn.Close();
                                conn = new SqlConnection(connectionString);

                                var er = InstallerHelper.GetDatabaseVersion(
                                    conn,
                                    out version);

                                // A failed version lookup is only logged; the script still runs,
                                // with whatever version the lookup produced.
                                if (er != ErrorVersion.Success)
                                {
                                    Context.LogMessage(String.Format("Sql GetDatabaseVersion : '{0}'/r/n", er));
                                }

                                InstallerHelper.RunScript(GetDatabaseScript(Context.Parameters[SqlDatabaseKey + index], true, version), conn);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Database errors are swallowed after being logged, so Install
                            // continues with the remaining indexes and settings.
                            Context.LogMessage("Database creation error: '" + ex.Message + "'\r\n");
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
            }


            if (appSettings.Count == 0)
            {
                Context.LogMessage("No App Settings\r\n");
            }
            else
            {
                Context.LogMessage("Adding App Settings\r\n");
                foreach (var setting in appSettings)
                {
                    Context.LogMessage($"Setting Name: '{setting}'\r\n");
                    // The name and value come from the "Name:::Value" parameter; the config
                    // document may be null here, as set above.
                    InstallerHelper.SetAppSettings(configFile, setting.Name, setting.Value);
                }
            }

            if (appApplicationSettings.Count == 0)
            {
                Context.LogMessage("No Application Settings\r\n");
            }
            else
            {
                Context.LogMessage("Adding Application Settings\r\n");
                foreach (var setting in appApplicationSettings)
                {
                    Context.LogMessage($"Setting Name: '{setting}'\r\n");
                    // Every application setting is written into the
                    // "<prjName>.Properties.Settings" section with the type "String".
                    InstallerHelper.SetApplicationSettings(configFile, prjName + ".Properties.Settings", setting.Name, setting.Value, "String");
                }
            }

            // The hook runs after all built-in edits and before the save, so changes made here are
            // saved; it can receive null.
            OnConfigFile(configFile);

            try
            {
                // Saving is skipped when no config document was loaded; the path is the same one
                // the document was loaded from.
                configFile?.Save(targetDir + "\\" + prjName + ".exe.config");
            }
            catch (Exception ex)
            {
                // Any save failure is wrapped, so it propagates out of Install with the original
                // error as its inner exception.
                throw new InvalidOperationException(@"Error writing config file.", ex);
            }

            var instacne = GetInstance();
            if (instacne != null)
            {
                // Keys such as "Ini1" hold "Name:::Value" pairs and are read only when GetInstance
                // returns an object.
                var iniParams = (from n in
                                     (from n in Context.Parameters.Keys.Cast<string>()
                                      where IniPattern.IsMatch(n)
                                      select NameValuePattern.Match(Context.Parameters[n])).Where(n => n.Success)
                                 select new
                                            {
                                                Name = n.Groups["Name"].Value,
                                                Value = n.Groups["Value"].Value
                                            }).ToList();

                if (iniParams.Count > 0)
                {
                    Type iniFileSettingType = instacne.GetType();
                    // Pairs are matched by exact name to the public properties of the object's
                    // runtime type; names with no property are ignored.
                    var iniPropertyInfoParams = from n in iniFileSettingType.GetProperties()
                                                join m in iniParams on n.Name equals m.Name
                                                select new
                                                {
                                                    n,
                                                    m.Value
                                                };

                    foreach (var iniParam in iniPropertyInfoParams)
                    {
                        // Each value is converted to the property's type before being set on the
                        // settings object.
                        iniParam.n.SetValue(instacne,
                                            Solmevel.Extention.ChangeTypeTo(iniParam.Value, iniParam.n.PropertyType), null);
                    }
                }

                var iniFileName = Context.Parameters[IniFileNameKey];
                if (string.IsNullOrEmpty(iniFileName))
                {
                    // The ini name falls back first to the project name, then to "Settings".
                    iniFileName = prjName ?? "Settings";
                }

                // FileMode.Create overwrites an existing file of the same name, so the file holds
                // only what SaveData writes.
                using (var fs = new FileStream(targetDir + "\\" + iniFileName + ".ini", FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    instacne.SaveData(fs);
                }
            }

            // The last step, called after the config and ini files have been written, with the
            // trimmed target folder.
            OnInstall(targetDir);
        }
        /// <summary>
        /// Null by default, which skips the ini step entirely; a derived class returns its settings
        /// object to enable it.
        /// </summary>
        protected virtual FileSettings GetInstance() => null;

        protected virtual void OnInstall(string targetDir)
        {
        }

        /// <summary>
        /// Called after the rollback operation has completed.
        /// </summary>
        /// <param name="savedState">An IDictionary object containing the object's saved state.</param>
        public override void Rollback(IDictionary savedState)
        {
            // Only delegates to the base installer; nothing this installer wrote is undone here.
            base.Rollback(savedState);
        }

        /// <summary>
        /// Performs the uninstallation.
        /// </summary>
        /// <param name="savedState">An IDictionary object containing the object's saved state.</param>
        public override void Uninstall(IDictionary savedState)
        {
            // Only delegates to the base installer; config, ini files and databases are left as
            // they are.
            base.Uninstall(savedState);
        }
    }
}
