/*
 * Installer helpers that prepare a SQL Server database and an application's XML configuration
 * file. Every database method takes the caller's SqlConnection and optional transaction, opens the
 * connection only when it is not already open, and closes it again only in that case, so a caller
 * can keep one connection open across several calls. RunScript runs GO-separated scripts, and
 * CreateDatabase builds on it. GetDatabaseVersion and SetDatabaseVersion read and write a
 * database-level extended property and report their outcome as an ErrorVersion value instead of
 * throwing. The config methods edit in memory an XmlDocument obtained from CreateConfigDocument,
 * through shared private find-or-create helpers, and leave saving the document to the caller.
 */
using Solmevel;
using System;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Xml;
using System.Data;
using System.Windows.Forms;

namespace Minolin.Installer
{
    public static class InstallerHelper
    {
        private const string Version = "version";
        /// <summary>
        /// Procedure names run with CommandType.StoredProcedure; SetDatabaseVersion picks one
        /// depending on whether the property already exists.
        /// </summary>
        private const string AddExtendedProperty = "sp_addextendedproperty";
        private const string UpdateExtendedProperty = "sp_updateextendedproperty";
        private const string GetExtendedProperty = "select value From fn_listextendedproperty(@Name, default, default, default, default, default, default);";

        /// <summary>
        /// Splits the script into batches at lines that are exactly GO (case-insensitive, after
        /// trimming) and runs each batch on one command. For example, "CREATE TABLE T(a int)",
        /// "GO", "INSERT T VALUES(1)" runs as two batches, the second after the loop ends. A line
        /// such as "GO 5" is not a separator and stays in the batch text.
        /// </summary>
        public static void RunScript(string script, SqlConnection connection, SqlTransaction tr = null)
        {
            using (StringReader sr = new StringReader(script))
            {
                // Remembered so that the finally block closes only a connection this method opened
                // itself.
                bool openFlag = connection.State != ConnectionState.Open;
                if (openFlag)
                {
                    connection.Open();
                }
                SqlCommand cmd = new SqlCommand();
                if (tr != null)
                {
                    cmd.Transaction = tr;
                }
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Connection = connection;
                string totalQuery = null;
                string line = null;
                try
                {

                    do
                    {
                        // ReadLine returns null at the end of the text; continue then jumps to the
                        // while test, which ends the loop.
                        line = sr.ReadLine();
                        if (line is null)
                        {
                            continue;
                        }
                        line = line.Trim();
                        if (line.ToUpper() == "GO")
                        {
                            cmd.CommandText = totalQuery;
                            cmd.ExecuteNonQuery();
                            // Reset to "" rather than null, so the next batch begins with a
                            // leading CRLF, which the server ignores.
                            totalQuery = "";
                        }
                        else if (line != "")
                        {
                            if (totalQuery is null)
                            {
                                totalQuery = line;
                            }
                            else
                            {
                                totalQuery += "\r\n" + line;
                            }
                        }
                    } while (!(line is null));
                    // Runs the text after the last GO, or the whole script when it has no GO line.
                    if (totalQuery != "")
                    {
                        cmd.CommandText = totalQuery;
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are shown to the user and rethrown, so callers stop on a failed
                    // batch. Batches before the failing one have already run.
                    MessageBox.Show("Exception run Quary :" + ex.Message);
                    throw;
                }
                finally
                {
                    if (openFlag)
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Adds an Allow FullControl rule for the account, which Windows resolves by name, to the
        /// ACL already on the folder. ContainerInherit and ObjectInherit pass it to subfolders and
        /// files, while NoPropagateInherit limits that to the folder's direct children, not their
        /// descendants. Existing rules are kept.
        /// </summary>
        public static void SetFolderFullPermission(string targetDirectory, string userAccount = "everyone")
        {
            DirectoryInfo info = new DirectoryInfo(targetDirectory);
            DirectorySecurity acl = info.GetAccessControl();
            acl.AddAccessRule(new FileSystemAccessRule(userAccount, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
            info.SetAccessControl(acl);
        }

        /// <summary>
        /// Builds the string by concatenation, leaving out Initial Catalog when no database is
        /// named. For example, ("SRV", "Db", null, null) gives "Data Source=SRV;Initial
        /// Catalog=Db;Persist Security Info=True;Integrated Security=True". A non-empty user name
        /// switches to SQL authentication with User ID and Password.
        /// </summary>
        public static string MakeConnectionString(string serverName, string databaseName, string userName, string password)
        {
            return "Data Source=" + serverName + ";" + ( string.IsNullOrEmpty(databaseName) ? "" : ("Initial Catalog=" + databaseName + ";")) + ( !string.IsNullOrEmpty(userName) ? ("Persist Security Info=True;User ID=" + userName + ";Password=" + password) : "Persist Security Info=True;Integrated Security=True");
        }

        public static XmlDocument CreateConfigDocument(string targetFile)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            document.XmlResolver = null;
            // A missing file gives a document holding only an empty configuration root; nothing is
            // written to disk here.
            if (string.IsNullOrEmpty(targetFile) || !File.Exists(targetFile))
            {
                document.CreateXmlDeclaration("1.0", "utf-8", "");
                XmlElement element = document.CreateElement("configuration");
                document.AppendChild(element);
            }
            else
            {
                document.Load(targetFile);
            }
            return document;
        }

        /// <summary>
        /// Returns true when sys.databases has a row with that name. Any error is shown in a
        /// message box and then swallowed, so the result is false, as it is for a null name,
        /// because NULL never equals a name.
        /// </summary>
        public static bool HasDatabase(string databaseName, SqlConnection connection, SqlTransaction tr = null)
        {
            bool openFlag = connection.State != ConnectionState.Open;
            if (openFlag)
            {
                connection.Open();
            }
            bool hasDatabase = false;
            try
            {
                SqlCommand cmd = new SqlCommand();
                if (tr != null)
                {
                    cmd.Transaction = tr;
                }
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = "SELECT name FROM sys.databases WHERE name = @Name";
                cmd.Parameters.AddWithValue("@Name", (object)databaseName ?? DBNull.Value);
                cmd.Connection = connection;
                using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
                {
                    hasDatabase = sqlDataReader.HasRows;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Message : " + ex.Message + " \r\n" + (ex.InnerException != null ? ("InnerException : " + ex.InnerException.Message) : ""));
            }
            finally
            {
                if (openFlag)
                {
                    connection.Close();
                }
            }
            return hasDatabase;
        }

        public static bool IsLocalSqlServer(string server)
        {
            server = server.Trim();
            Match match = TcpServerName.Match(server);
            if (!match.Success)
            {
                match = NpServerName.Match(server);
            }
            if (match.Success)
            {
                // The group holds only the host, without the tcp: or np: prefix, the port or the
                // instance name. The group appears twice in TcpServerName, but at most one of
                // those captures can take part in a match.
                server = match.Groups["ServerName"].Value;
            }
            if (IPAddress.TryParse(server, out IPAddress result))
            {
                return IsLocalIP(result);
            }
            else return server.ToLower() == Dns.GetHostName().ToLower() || LocalNames.Any(n => n == server);
        }

        public static bool IsLocalIP(IPAddress ipAddress)
        {
            if (IPAddress.Loopback.Equals(ipAddress))
            {
                return true;
            }
            string hostName = Dns.GetHostName();
            IPHostEntry host = Dns.GetHostEntry(hostName);
            // Compares against every IPv4 and IPv6 address that DNS resolves for this host's own
            // name.
            return host.AddressList.Where(n => n.AddressFamily == AddressFamily.InterNetwork || n.AddressFamily == AddressFamily.InterNetworkV6).Any(n => n.Equals(ipAddress));
        }

        /// <summary>
        /// Creates the database either at the server's default location or, when targetDir is
        /// given, with its data and log files in a DataBase folder under targetDir.
        /// </summary>
        public static void CreateDatabase(string databaseName, string targetDir, SqlConnection connection, SqlTransaction tr = null)
        {
            bool openFlag = connection.State != ConnectionState.Open;
            if (openFlag)
            {
                connection.Open();
            }
            try
            {
                // Doubling "]" keeps the name inside the bracketed identifier, so "a]b" becomes
                // [a]]b]. Doubling "'" does the same for the N'...' literals.
                string quotedName = (databaseName ?? "").Replace("]", "]]");
                string literalName = (databaseName ?? "").Replace("'", "''");
                string command;
                if (string.IsNullOrEmpty(targetDir))
                {
                    command = "CREATE DATABASE [" + quotedName + "];";
                }
                else
                {
                    // This process creates the folder on its own machine, while SQL Server
                    // resolves FILENAME on the server's machine.
                    Directory.CreateDirectory(targetDir + "\\DataBase");
                    string literalDir = targetDir.Replace("'", "''");
                    // The data file's logical name is always 'DeviceConsole', whatever the
                    // database is called. The files are named <name>.mdf and <name>_log.ldf.
                    command = "CREATE DATABASE [" + quotedName + "] ON PRIMARY ( NAME = N'DeviceConsole', FILENAME = N'" + literalDir + "\\DataBase\\" + literalName + ".mdf' , SIZE = 4288KB , MAXSIZE = UNLIMITED, FILEGROWTH = 1024KB ) LOG ON (NAME = N'" + literalName + "_log', FILENAME = N'" + literalDir + "\\DataBase\\" + literalName + "_log.ldf', SIZE = 1088KB, MAXSIZE = 2048GB, FILEGROWTH = 10 %)";
                }
                // The connection is already open at this point, so RunScript leaves it open. Its
                // errors are shown in a message box and then thrown on from here.
                RunScript(command, connection, tr);
            }
            finally
            {
                if (openFlag)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Requires a configuration root element, which CreateConfigDocument guarantees for a new
        /// document. It updates connectionString on the first add element whose name matches.
        /// Otherwise it appends a new add element with providerName System.Data.SqlClient. An
        /// existing element's providerName is left unchanged.
        /// </summary>
        public static void SetConnectionString(XmlDocument configDocument, string connectionStringName, string connectionString)
        {
            XmlElement configuration = configDocument["configuration"];
            XmlElement connectionStrings = GetOrCreateChildElement(configuration, "connectionStrings");
            XmlAttribute attribute = null;
            foreach (XmlElement child in connectionStrings.ChildNodes.OfType<XmlElement>())
            {
                if(child.Name != "add")
                {
                    continue;
                }
                attribute = child.Attributes["name"];
                // attribute is reset to null for each non-matching element, so a null after the
                // loop means that no entry was found.
                if (attribute?.Value != connectionStringName)
                {
                    attribute = null;
                    continue;
                }
                attribute = SetOrCreateAttribute(child, "connectionString", connectionString);
                break;
            }
            if (attribute is null)
            {
                XmlElement element = configDocument.CreateElement("add");
                connectionStrings.AppendChild(element);
                AppendAttribute(element, "name", connectionStringName);
                AppendAttribute(element, "providerName", "System.Data.SqlClient");
                attribute = AppendAttribute(element, "connectionString", "");
                attribute.Value = connectionString;
            }
        }

        /// <summary>
        /// Same find-or-append pattern as SetConnectionString, applied to appSettings add elements
        /// keyed by "key" and holding their text in "value".
        /// </summary>
        public static void SetAppSettings(XmlDocument configDocument, string settingName, string settingValue)
        {
            XmlElement configuration = configDocument["configuration"];
            XmlElement appSettingsElement = GetOrCreateChildElement(configuration, "appSettings");
            XmlAttribute attribute = null;
            foreach (XmlElement child in appSettingsElement.ChildNodes.OfType<XmlElement>())
            {
                if (child.Name != "add")
                {
                    continue;
                }
                attribute = child.Attributes["key"];
                if (attribute is null || attribute.Value != settingName)
                {
                    attribute = null;
                    continue;
                }
                attribute = SetOrCreateAttribute(child, "value", settingValue);
                break;
            }
            if (attribute is null)
            {
                XmlElement element = appSettingsElement.OwnerDocument.CreateElement("add");
                appSettingsElement.AppendChild(element);
                AppendAttribute(element, "key", settingName);
                AppendAttribute(element, "value", settingValue);
            }
        }

        /// <summary>
        /// Declares the section before writing the value, because the configuration system rejects
        /// an undeclared applicationSettings child. The applicationSettings sectionGroup and the
        /// first section found in it are reused and their attributes overwritten.
        /// </summary>
        public static void SetApplicationSettings(XmlDocument configDocument, string applicationSettingsMainElementName, string settingName, string settingValue, string serializeAs = "String")
        {
            XmlElement configuration = configDocument["configuration"];
            XmlElement configSections = GetOrCreateChildElement(configuration, "configSections");
            XmlElement mainApplicationSettingsElement = GetOrCreateChildElement(configSections, "sectionGroup", "applicationSettings");
            SetOrCreateAttribute(mainApplicationSettingsElement, "name", "applicationSettings");
            SetOrCreateAttribute(mainApplicationSettingsElement, "type", "System.Configuration.ApplicationSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            XmlElement applicationSettingsElement = GetOrCreateChildElement(mainApplicationSettingsElement, "section");
            SetOrCreateAttribute(applicationSettingsElement, "name", applicationSettingsMainElementName);
            SetOrCreateAttribute(applicationSettingsElement, "type", "System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            SetOrCreateAttribute(applicationSettingsElement, "requirePermission", "false");
            // The settings themselves go under
            // configuration/applicationSettings/<applicationSettingsMainElementName>, the element
            // that the section declared above names.
            XmlElement applicationSettings = GetOrCreateChildElement(configuration, "applicationSettings");
            XmlElement appNameAppSettingsElement = GetOrCreateChildElement(applicationSettings, applicationSettingsMainElementName);
            XmlElement appSettingsElement = null;
            foreach (XmlElement item in appNameAppSettingsElement.ChildNodes.OfType<XmlElement>())
            {
                if (item.Name != "setting")
                {
                    continue;
                }
                XmlAttribute attribute = item.Attributes["name"];
                if (attribute is null || attribute.Value != settingName)
                {
                    continue;
                }
                // An existing setting keeps its serializeAs attribute; only its value child
                // element is reused or created.
                appSettingsElement = GetOrCreateChildElement(item, "value");
                break;
            }
            if (appSettingsElement is null)
            {
                XmlElement element = appNameAppSettingsElement.OwnerDocument.CreateElement("setting");
                appNameAppSettingsElement.AppendChild(element);
                AppendAttribute(element, "name", settingName);
                AppendAttribute(element, "serializeAs", serializeAs);
                appSettingsElement = GetOrCreateChildElement(element, "value");
            }
            // InnerText escapes markup characters, so the value is stored as plain text. For
            // example, "a<b" is written as a&lt;b.
            appSettingsElement.InnerText = settingValue;
        }

        /// <summary>
        /// Returns the first child with that name (and, when given, that name attribute), creating
        /// and appending one only when none exists.
        /// </summary>
        private static XmlElement GetOrCreateChildElement(this XmlElement element, string childElementName, string name = null)
        {
            // The indexer returns the first child element with that name. GetAttribute returns ""
            // for a missing attribute, so elements without a name never match a non-null name.
            XmlElement childElement = name is null ? element[childElementName]
                : element.ChildNodes.OfType<XmlElement>().FirstOrDefault(n => n.Name == childElementName && n.GetAttribute("name") == name);
            if (childElement is null)
            {
                // The new element gets no name attribute; callers that pass a name set it
                // themselves, as SetApplicationSettings does.
                childElement = element.OwnerDocument.CreateElement(childElementName);
                element.AppendChild(childElement);
            }
            return childElement;
        }
        /// <summary>
        /// Overwrites the value when the attribute exists, and otherwise creates it and attaches it
        /// to the element first.
        /// </summary>
        private static XmlAttribute SetOrCreateAttribute(this XmlElement element, string attributeName, string attributeValue)
        {
            XmlAttribute attribute = element.Attributes[attributeName];
            if (attribute is null)
            {
                attribute = element.OwnerDocument.CreateAttribute(attributeName);
                element.SetAttributeNode(attribute);
            }
            attribute.Value = attributeValue;
            return attribute;
        }
        /// <summary>
        /// Always creates a new attribute node; SetAttributeNode replaces any attribute of the same
        /// name already on the element.
        /// </summary>
        private static XmlAttribute AppendAttribute(this XmlElement element, string attributeName, string attributeValue)
        {
            XmlAttribute attribute = element.OwnerDocument.CreateAttribute(attributeName);
            attribute.Value = attributeValue;
            element.SetAttributeNode(attribute);
            return attribute;
        }

        /// <summary>
        /// Installs the certificate, by default into the machine's trusted root store. Without a
        /// password the bytes are loaded as given. With a password they are loaded with key-storage
        /// flags: MachineKeySet for LocalMachine places the private key in the machine key store,
        /// and PersistKeySet keeps the key after the object is released.
        /// </summary>
        public static void AddCertificate(byte[] certificate, string password = "", StoreName storeName = StoreName.Root, StoreLocation storeLocation = StoreLocation.LocalMachine)
        {
            X509Certificate2 cert;
            if (string.IsNullOrEmpty(password))
            {
                cert = new X509Certificate2(certificate);
            }
            else
            {
                cert = new X509Certificate2(certificate, password, storeLocation == StoreLocation.LocalMachine ? X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet : X509KeyStorageFlags.PersistKeySet);
            }
            X509Store certificateStore = new X509Store(storeName, storeLocation);
            certificateStore.Open(OpenFlags.ReadWrite);
            certificateStore.Add(cert);
            certificateStore.Close();
        }

        /// <summary>
        /// Captures the host as a pattern-built name, an IPv4 address, "(local)", "localhost" or
        /// "." in a group named ServerName.
        /// </summary>
        private static readonly string ServerName = "(?<ServerName>" + CommonRegex.NetBiosName + "|" + CommonRegex.GeneralIpV4Address + "|\\(local\\)|localhost|\\.)";
        /// <summary>
        /// Anchored at both ends. It accepts either a host with an optional \instance, or tcp:
        /// followed by a host with an optional ,port or \instance.
        /// </summary>
        private static readonly Regex TcpServerName = new Regex("^(" + ServerName + "(\\\\" + CommonRegex.NetBiosName + ")?|tcp\\:" + ServerName + "(\\," + CommonRegex.UShortNumber + "|\\\\" + CommonRegex.NetBiosName + ")?)$");
        /// <summary>
        /// Matches named-pipe sources of the form np:\\host\pipe\name. It has no end anchor, so any
        /// text after the pipe name is allowed.
        /// </summary>
        private static readonly Regex NpServerName = new Regex("^np\\:\\\\\\\\" + ServerName + "\\\\pipe\\\\" + CommonRegex.NetBiosName);
        /// <summary>
        /// Compared with the extracted host, or with the whole string when neither pattern matched.
        /// </summary>
        private static readonly string[] LocalNames = new string[] { ".", "(local)", "localhost", "lpc:(local)" };

        /// <summary>
        /// Stores the version as a database-level extended property named "version". It adds the
        /// property when the lookup reports it absent and updates it on any other result.
        /// </summary>
        public static ErrorVersion SetDatabaseVersion(string version, SqlConnection connection, SqlTransaction tr = null)
        {
            // Set only after Open succeeds, so a failed Open returns TryOpenConnectionFail without
            // closing anything.
            bool openFlag = false;
            if (connection.State != ConnectionState.Open)
            {
                try
                {
                    connection.Open();
                    openFlag = true;

                }
                catch (Exception)
                {
                    return ErrorVersion.TryOpenConnectionFail;
                }
            }
            try
            {
                string currentVersion;

                SqlCommand sqlCommand;
                // Runs on the same connection and transaction. Because the connection is open by
                // then, GetDatabaseVersion leaves it open.
                if (GetDatabaseVersion(connection,out currentVersion, tr) == ErrorVersion.VersionPropartyNotFind)
                {
                    sqlCommand = new SqlCommand(AddExtendedProperty, connection, tr);
                }
                else
                {
                    sqlCommand = new SqlCommand(UpdateExtendedProperty, connection, tr);
                }

                sqlCommand.Parameters.Add(new SqlParameter("@Name", Version));
                sqlCommand.Parameters.Add(new SqlParameter("@Value", version));
                sqlCommand.CommandType = CommandType.StoredProcedure;
                int result = sqlCommand.ExecuteNonQuery();

                // A count of 0 is treated as failure. The server's major version, for example 15
                // from a ServerVersion of "15.00.2000", then picks between the two error codes.
                if(result == 0)
                {

                    version = null;
                    System.Version sqlVersion = System.Version.Parse(connection.ServerVersion);
                    if (sqlVersion.Major > 9)
                    {
                        return ErrorVersion.SqlVersionNotSupported;
                    }
                    else
                    {
                        return ErrorVersion.SetPropartyFail;
                    }
                }
            }
            catch (Exception)
            {
                // Every failure inside the try block, including a ServerVersion that Version.Parse
                // rejects, is reported as this code.
                return ErrorVersion.TryExecuteCommandFail;
            }
            finally
            {
                if (openFlag)
                {
                    connection.Close();
                }
            }
            return ErrorVersion.Success;
        }

        /// <summary>
        /// Reads the "version" extended property into version. It returns Success only when a value
        /// was found; on every other result version is null.
        /// </summary>
        public static ErrorVersion GetDatabaseVersion(SqlConnection connection,out string version, SqlTransaction tr = null)
        {
            bool openFlag = false;
            if (connection.State != ConnectionState.Open)
            {
                try
                {
                    connection.Open();
                    openFlag = true;

                }
                catch (Exception)
                {
                    version = null;
                    return ErrorVersion.TryOpenConnectionFail;
                }
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand(GetExtendedProperty,connection, tr);
                sqlCommand.Parameters.Add(new SqlParameter("@Name", Version));
                // ExecuteScalar gives null when no row matches, which is how a missing property is
                // detected.
                object result = sqlCommand.ExecuteScalar();
                if (!(result is null))
                {
                    // The cast expects the stored value to come back as a string; any other type
                    // throws and ends up as TryExecuteCommandFail.
                    version = (string)result;
                }
                else
                {
                    version = null;
                    System.Version sqlVersion = System.Version.Parse(connection.ServerVersion);
                    // A server whose major version is below 9 is reported as unsupported instead
                    // of as a missing property.
                    if (sqlVersion.Major < 9)
                    {
                        return ErrorVersion.SqlVersionNotSupported;
                    }
                    else
                    {
                        return ErrorVersion.VersionPropartyNotFind;
                    }                    
                }
            }
            catch (Exception)
            {
                version = null;
                return ErrorVersion.TryExecuteCommandFail;
            }
            finally
            {
                if (openFlag)
                {
                    connection.Close();
                }
            }
            return ErrorVersion.Success;
        }
    }
    /// <summary>
    /// Results of GetDatabaseVersion and SetDatabaseVersion. Only Success is 0; the other codes
    /// follow in declaration order from 1 to 5.
    /// </summary>
    public enum ErrorVersion
    {
        Success = 0,
        TryOpenConnectionFail,
        TryExecuteCommandFail,
        SqlVersionNotSupported,
        VersionPropartyNotFind,
        SetPropartyFail
    }
}
