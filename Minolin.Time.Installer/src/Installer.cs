/*
 * Custom setup actions for a Windows Installer package that provision either a database-backed
 * server install or a lighter mobile web front end, chosen by whether a "mobile" parameter is
 * present. Install builds a SQL Server connection string from the server, user and pass
 * parameters, and runs the embedded schema script against master when the application database is
 * not there yet. Commit then creates or reuses an IIS application pool and site, rewrites the web
 * and Windows service config files with this machine's IPv4 address and fixed ports, starts the
 * two Windows services, registers ASP.NET with IIS and widens folder permissions. Uninstall
 * removes the site and stops the services. InstallerHelper keeps the address and port values that
 * all of its methods read.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using System.Linq;
using System.Diagnostics;
using Minolin.Time.Installer.Properties;
using System.Threading;
using Microsoft.Web.Administration;
using System.Xml;
using System.ServiceProcess;
using System.Security.AccessControl;

namespace Minolin.Time.Installer
{
    /// <summary>
    /// The attribute lets the installer framework find this class and run it as a custom action.
    /// </summary>
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose; nothing is ever added to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region CONSTRACTORS

        public Installer()
        {
            InitializeComponent();
        }
        #endregion
        /// <summary>
        /// The base install runs first. For non-mobile setups the method then checks for the
        /// database and creates it only if it is absent. Mobile setups do nothing beyond the base
        /// step.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            var connectionString = new StringBuilder("Data Source=");
            string server = Context.Parameters["server"];
            // Only the presence of the key selects mobile mode; its value is never read.
            bool isMobile = Context.Parameters.ContainsKey("mobile");
            if (!isMobile)
            {
                if (!string.IsNullOrEmpty(server))
                {
                    // Collapses each doubled backslash into one, so a server passed as host\\inst
                    // reaches the connection string as host\inst.
                    server = server.Replace("\\\\", @"\");
                    connectionString.Append(server).Append(";Persist Security Info=True;");
                    string userId = Context.Parameters["user"];
                    string password = Context.Parameters["pass"];
                    // With no user given, Windows authentication of the account running setup is
                    // used. Otherwise a SQL login is built from user and pass, even when pass is
                    // empty.
                    if (string.IsNullOrEmpty(userId))
                    {
                        connectionString.Append("Integrated Security=True;");
                    }
                    else
                    {
                        connectionString.Append("User ID=").Append(userId).Append(";Password=")
                            .Append(password).Append(';');
                    }
                    // The builder holds no catalog yet. master is appended here because the target
                    // database may not exist.
                    var sqlConnection = new SqlConnection(connectionString + "Initial Catalog=master;");
                    // Looks the database up by name in sys.databases; any returned row means it
                    // already exists.
                    var command = new SqlCommand()
                    {
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT name FROM sys.databases WHERE name = N'MinolinTime'",
                        Connection = sqlConnection
                    };
                    bool isExist = false;
                    // The open happens outside the try, so a failed open propagates without
                    // reaching the finally.
                    sqlConnection.Open();
                    try
                    {

                        using (var reader = command.ExecuteReader())
                        {
                            // HasRows is read before the reader is disposed. When no row comes
                            // back, isExist stays false.
                            isExist = reader.HasRows;
                        }
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    if (!isExist)
                    {
                        // The script runs on its own connection to master. An existing database is
                        // never re-scripted, so a reinstall keeps its data.
                        InstallerHelper.RunScript(Resources.TimeSchema, connectionString + "Initial Catalog=master;");
                    }
                }
                else
                {
                    // A non-mobile setup cannot go on without a server, so an empty or missing
                    // value aborts the install.
                    throw new InvalidOperationException("Invalid Server Name");
                }
            }
        }
        /// <summary>
        /// Runs after the base commit. Any failure inside is rethrown as InvalidOperationException
        /// carrying the original message and stack trace, so the installer shows the underlying
        /// cause.
        /// </summary>
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
            try
            {
                var connectionString = new StringBuilder("Data Source=");
                // Later paths are built by plain concatenation, so targetdir must end with a
                // separator: C:\App\ plus Web gives C:\App\Web.
                var path = Context.Parameters["targetdir"].Replace("\\\\", @"\");
                bool isMobile = Context.Parameters.ContainsKey("mobile");
                if (isMobile)
                {
                    // In mobile mode the install folder itself becomes the site root. Its service
                    // client endpoints are pointed at the address given in timeaddress.
                    InstallerHelper.AddMobileWebSite(path);
                    var mobileAddress = Context.Parameters["timeaddress"];
                    InstallerHelper.ChangeMobileConfigFile(path, mobileAddress);
                }
                else
                {
                    string server = Context.Parameters["server"];
                    // Install has already thrown on an empty server in this mode, so the value is
                    // used directly here.
                    server = server.Replace("\\\\", @"\");
                    connectionString.Append(server).Append(";Persist Security Info=True;");
                    string userId = Context.Parameters["user"];
                    string password = Context.Parameters["pass"];
                    if (string.IsNullOrEmpty(userId))
                    {
                        connectionString.Append("Integrated Security=True;");
                    }
                    else
                    {
                        connectionString.Append("User ID=").Append(userId).Append(";Password=")
                            .Append(password).Append(';');
                    }
                    // Unlike in Install, the catalog here is the application database, which
                    // exists once Install has run.
                    connectionString.Append("Initial Catalog=MinolinTime;");                    
                    // The site and pool are set up before the config files are rewritten and the
                    // services started. The web root is the Web subfolder of the install
                    // directory.
                    InstallerHelper.AddWebSite(path + "Web");
                    InstallerHelper.ChangeConfigFiles(connectionString.ToString(), path);
                    // This step and the two after it swallow their own errors, so a failure in any
                    // of them does not abort the commit.
                    InstallerHelper.StartServices();
                    InstallerHelper.RegisterASPNETIIS();
                    InstallerHelper.SetRootFolderPermission(path);
                }
            }
            catch (Exception x)
            {
                throw new InvalidOperationException("Commit Exception :" + x.Message + "\r\n" + x.StackTrace);
            }
        }

        /// <summary>
        /// Adds nothing to the base rollback. IIS entries, config edits and a database created by
        /// Install are not undone here.
        /// </summary>
        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        /// <summary>
        /// Reads the same mobile switch as Install. The site removal and service stop both run
        /// before the base uninstall.
        /// </summary>
        public override void Uninstall(IDictionary savedState)
        {
            bool isMobile = Context.Parameters.ContainsKey("mobile");
            if (isMobile)
            {
                InstallerHelper.RemoveMobileSite();
            }
            else
            {
                InstallerHelper.RemoveSite();
                // Both helpers swallow their errors, so uninstall continues even when the site or
                // services are already gone.
                InstallerHelper.StopServices();
            }
            base.Uninstall(savedState);
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose, then defers to the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }

    /// <summary>
    /// Static helpers called by the installer steps. They share IPAddress, Port and MobilePort,
    /// which the static constructor sets once.
    /// </summary>
    public static class InstallerHelper
    {
        #region CONSTANTS

        /// <summary>
        /// Starts from localhost, with port 8888 for the main site and 8899 for mobile. It then
        /// replaces the host with the first IPv4 address that this machine's own name resolves to.
        /// If the lookup fails, or finds no IPv4 address so that First throws, the empty catch
        /// keeps localhost.
        /// </summary>
        static InstallerHelper()
        {
            IPAddress = null;
            IPAddress = "localhost";
            Port = 8888;
            MobilePort = 8899;
            try
            {
                IPAddress = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName())
                    .First(n => n.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    .ToString();
            }
            catch
            {
            }

        }

        #endregion
        #region METHODS

        /// <summary>
        /// Splits the script into batches on lines whose trimmed text is GO and runs each batch
        /// over one open connection. Blank lines are dropped, and text runs only when a GO line
        /// closes it. The first failing batch is logged to LogTime.txt in the temp folder and stops
        /// the run.
        /// </summary>
        public static void RunScript(string script, string connectionString)
        {
            using (var sr = new StringReader(script))
            {
                var sqlConnection = new SqlConnection(connectionString);
                var command = new SqlCommand()
                {
                    CommandType = System.Data.CommandType.Text,
                    Connection = sqlConnection
                };
                sqlConnection.Open();
                string commandText = null;
                string result = null;
                try
                {
                    do
                    {
                        // ReadLine returns null at the end of the text, and that null ends the
                        // loop after this pass.
                        result = sr.ReadLine();
                        if (!string.IsNullOrEmpty(result))
                        {
                            result = result.Trim();
                        }
                        // The comparison is case-sensitive and covers the whole trimmed line, so
                        // "go" or "GO -- note" stay in the batch as SQL.
                        if (result == "GO")
                        {
                            // In a batch that mentions PageFile, a fixed token string is swapped
                            // for a freshly encrypted record. Both its activation time and its
                            // last-update time are the moment of install.
                            if (commandText.Contains("PageFile"))
                            {
                                var encrypted = commandText.Replace("7fJh/qSNeYxeNYaRbO55wvP95q5LMcAzfVvCV7Ho/jQTrZrxr/+gjyG0GJkK+q7eCVz8d4PPgQlYgrkZwljnQlQ77urtwBS5Q7AvldDw3X6xX631/THAYnFr8wXS56JEhZ3ArrDnnCM=", TripleDESCrypto.Encrypt(new ExpireDate { ActivationDate = DateTime.Now, LastUpdate = DateTime.Now }));
                                commandText = encrypted;
                            }
                            command.CommandText = commandText;
                            try
                            {
                                command.ExecuteNonQuery();
                            }
                            catch (Exception x)
                            {
                                File.AppendAllText(Path.GetTempPath() + "LogTime.txt", x.GetType().ToString() + ":" + x.Message + "\r\n" + commandText + "\r\n");
                                // The original exception goes only to the log; the thrown message
                                // carries the batch text.
                                throw new Exception("cann't exeucte command " + commandText);
                            }
                            // Resetting to empty keeps the finished batch out of the next one.
                            commandText = "";
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(result))
                            {
                                // Each kept line is prefixed with CRLF, so a batch always starts
                                // with a line break.
                                commandText += "\r\n" + result;
                            }
                        }
                    }
                    while (result != null);
                }
                finally
                {
                    // The connection is closed whether the batches succeed or throw.
                    sqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Ensures an app pool with the v4.0 runtime, 32-bit apps enabled, LocalSystem identity and
        /// auto start, plus an http site bound to IPAddress and MobilePort. Existing ones of either
        /// are reused. It then assigns the pool to the site and commits.
        /// </summary>
        public static void AddMobileWebSite(string path)
        {
            // Opens the local IIS configuration by connecting to localhost.
            var manager = ServerManager.OpenRemote("localhost");
            try
            {
                bool poolIsExist = manager.ApplicationPools.FirstOrDefault(n => n.Name == "MinolinTimeMobileAppPool") != null;
                if (!poolIsExist)
                {
                    var pool = manager.ApplicationPools.Add("MinolinTimeMobileAppPool");
                    pool.AutoStart = true;
                    pool.ManagedRuntimeVersion = "v4.0";
                    pool.Enable32BitAppOnWin64 = true;
                    pool.ProcessModel.IdentityType = ProcessModelIdentityType.LocalSystem;
                    // The new pool is committed on its own before the site is touched.
                    manager.CommitChanges();
                }
            }
            catch (Exception x)
            {
                throw new InvalidOperationException("IIS Manager Exception :" + x.Message);
            }
            Site site;
            try
            {
                bool isExist = manager.Sites.FirstOrDefault(n => n.Name == "MinolinTimeMobileWebSite") != null;
                if (!isExist)
                {
                    site = manager.Sites.Add("MinolinTimeMobileWebSite", "http", IPAddress + ":" + MobilePort + ":", path ?? "");
                }
                else
                {
                    // An existing site keeps its current bindings and physical path; only its pool
                    // is assigned below.
                    site = manager.Sites.First(n => n.Name == "MinolinTimeMobileWebSite");
                }
            }
            catch
            {
                // When adding or finding the site threw, the site is fetched by name instead. Its
                // bindings are replaced by a single http binding and its root directory is
                // re-pointed. A failure here is reported as Binding Exception.
                try
                {
                    site = manager.Sites["MinolinTimeMobileWebSite"];
                    site.Bindings.Clear();

                    site.Applications["/"].VirtualDirectories["/"].PhysicalPath = path;

                    Microsoft.Web.Administration.Binding binding = site.Bindings.CreateElement();
                    binding.Protocol = "http";
                    binding.BindingInformation = string.Format("{0}:{1}:", IPAddress, MobilePort);
                    site.Bindings.Add(binding);
                }
                catch (Exception x)
                {
                    throw new InvalidOperationException("Binding Exception :" + x.Message);
                }
            }
            // Sets the pool through the site's application defaults, then commits the site changes
            // in a second commit.
            site.ApplicationDefaults.ApplicationPoolName = "MinolinTimeMobileAppPool";
            manager.CommitChanges();
        }

        /// <summary>
        /// Follows the same pool and site steps as AddMobileWebSite, using the main names and Port.
        /// It then adds MIME mappings for .xap, .xaml and .xbap to the site's staticContent section
        /// when they are missing.
        /// </summary>
        public static void AddWebSite(string path)
        {
            var manager = ServerManager.OpenRemote("localhost");
            try
            {
                bool poolIsExist = manager.ApplicationPools.FirstOrDefault(n => n.Name == "MinolinTimeAppPool") != null;
                if (!poolIsExist)
                {
                    var pool = manager.ApplicationPools.Add("MinolinTimeAppPool");
                    pool.AutoStart = true;
                    pool.ManagedRuntimeVersion = "v4.0";
                    pool.Enable32BitAppOnWin64 = true;
                    pool.ProcessModel.IdentityType = ProcessModelIdentityType.LocalSystem;
                    manager.CommitChanges();
                }
            }
            catch (Exception x)
            {
                throw new InvalidOperationException("IIS Manager Exception :" + x.Message);
            }
            Site site;
            try
            {
                bool isExist = manager.Sites.FirstOrDefault(n => n.Name == "MinolinTimeWebSite") != null;
                if (!isExist)
                {
                    site = manager.Sites.Add("MinolinTimeWebSite", "http", IPAddress + ":" + Port + ":", path ?? "");
                }
                else
                {
                    site = manager.Sites.First(n => n.Name == "MinolinTimeWebSite");
                }
            }
            catch
            {
                try
                {
                    site = manager.Sites["MinolinTimeWebSite"];
                    site.Bindings.Clear();

                    site.Applications["/"].VirtualDirectories["/"].PhysicalPath = path;

                    Microsoft.Web.Administration.Binding binding = site.Bindings.CreateElement();
                    binding.Protocol = "http";
                    binding.BindingInformation = string.Format("{0}:{1}:", IPAddress, Port);
                    site.Bindings.Add(binding);
                }
                catch (Exception x)
                {
                    throw new InvalidOperationException("Binding Exception :" + x.Message);
                }
            }
            site.ApplicationDefaults.ApplicationPoolName = "MinolinTimeAppPool";
            manager.CommitChanges();
            try
            {
                // Each extension is added only when no existing mimeMap has that fileExtension, so
                // repeated commits do not duplicate entries.
                var element = site.GetWebConfiguration().GetSection("system.webServer/staticContent").GetCollection();
                if (element.FirstOrDefault(n => n.GetAttributeValue("fileExtension").ToString() == ".xap") == null)
                {
                    var newElement = element.CreateElement("mimeMap");
                    newElement["fileExtension"] = @".xap";
                    newElement["mimeType"] = @"application/x-silverlight-app";
                    element.Add(newElement);                    
                }
                if (element.FirstOrDefault(n => n.GetAttributeValue("fileExtension").ToString() == ".xaml") == null)
                {
                    var newElement = element.CreateElement("mimeMap");
                    newElement["fileExtension"] = @".xaml";
                    newElement["mimeType"] = @"application/xaml+xml";
                    element.Add(newElement);
                }
                if (element.FirstOrDefault(n => n.GetAttributeValue("fileExtension").ToString() == ".xbap") == null)
                {
                    var newElement = element.CreateElement("mimeMap");
                    newElement["fileExtension"] = @".xbap";
                    newElement["mimeType"] = @"application/x-ms-xbap";
                    element.Add(newElement);
                }                
                // A third commit saves the MIME changes; any failure in this block is reported as
                // MIME Type Exception.
                manager.CommitChanges();
            }
            catch (Exception x)
            {
                throw new InvalidOperationException("MIME Type Exception :" + x.Message);
            }
        }

        /// <summary>
        /// Deletes the main site and its pool in one commit. Any error, including a missing site or
        /// pool, is swallowed.
        /// </summary>
        public static void RemoveSite()
        {
            try
            {
                using (var manager = new ServerManager())
                {
                    var site = manager.Sites["MinolinTimeWebSite"];
                    var pool = manager.ApplicationPools["MinolinTimeAppPool"];
                    manager.Sites.Remove(site);
                    manager.ApplicationPools.Remove(pool);
                    manager.CommitChanges();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does the same as RemoveSite, for the mobile site and pool.
        /// </summary>
        public static void RemoveMobileSite()
        {
            try
            {
                using (var manager = new ServerManager())
                {
                    var site = manager.Sites["MinolinTimeMobileWebSite"];
                    var pool = manager.ApplicationPools["MinolinTimeMobileAppPool"];                   
                    manager.Sites.Remove(site);
                    manager.ApplicationPools.Remove(pool);
                    manager.CommitChanges();
                }
            }
            catch
            {
            }
        }

        public static void ChangeConfigFiles(string connectionString, string target)
        {
            try
            {
                var doc = new XmlDocument();
                doc.Load(target + @"Web\Web.config");
                // Only the first connectionStrings element is used, and every child of it needs a
                // connectionString attribute.
                var nodeConn = doc.GetElementsByTagName("connectionStrings")[0];
                foreach (XmlNode node in nodeConn.ChildNodes)
                {
                    // Every connection entry gets the same string, whatever its name.
                    node.Attributes["connectionString"].InnerText = connectionString;
                }
                nodeConn = doc.GetElementsByTagName("appSettings")[0];
                foreach (XmlNode node in nodeConn.ChildNodes)
                {
                    // Each appSettings child's name, value and attribute count are written to
                    // LogTime.txt before its key is read.
                    File.AppendAllText(Path.GetTempPath() + "LogTime.txt", "Child nodes: " + node.Name + "\r\n");
                    File.AppendAllText(Path.GetTempPath() + "LogTime.txt", "Child nodes: " + node.Value + "\r\n");
                    File.AppendAllText(Path.GetTempPath() + "LogTime.txt", "Child nodes: " + node.Attributes.Count + "\r\n");
                    // Every child needs a key attribute. Keys other than the two below are left
                    // unchanged.
                    var key = node.Attributes["key"].Value;                        
                    if (key == "WinServiceAddress")                        
                    {                            
                        node.Attributes["value"].InnerText = "http://" + IPAddress + ":" + Port + "/hellopaliz";                        
                    }
                    else if (key == "CommanderServiceAddress")
                    {
                        node.Attributes["value"].InnerText = "http://" + IPAddress + ":" + Port + "/hellocommander";
                    }                    
                }
                doc.Save(target + @"Web\Web.config");

                doc = new XmlDocument();
                doc.Load(target + @"Win Services\Device Service\Minolin.Time.Device.Service.exe.config");
                nodeConn = doc.GetElementsByTagName("appSettings")[0];
                // Entries are chosen by position, not by key: the second appSettings child gets
                // the service-target URL and the first gets the hellopaliz URL. The order of
                // entries in the file must match.
                var chNode = nodeConn.ChildNodes[1];
                chNode.Attributes["value"].InnerText = "http://" + IPAddress + ":" + Port + "/Web%20Services/WinServiceTargetService.svc";
                chNode = nodeConn.ChildNodes[0];
                chNode.Attributes["value"].InnerText = "http://" + IPAddress + ":" + Port + "/hellopaliz";
                doc.Save(target + @"Win Services\Device Service\Minolin.Time.Device.Service.exe.config");

                doc = new XmlDocument();
                doc.Load(target + @"Win Services\Commander Service\Minolin.Time.Commander.Service.exe.config");
                nodeConn = doc.GetElementsByTagName("appSettings")[0];
                // Here the third child gets the control-service URL and the second gets the
                // hellocommander URL; the first child is left alone.
                chNode = nodeConn.ChildNodes[2];
                chNode.Attributes["value"].InnerText = "http://" + IPAddress + ":" + Port + "/Web%20Services/CommanderControlService.svc";
                chNode = nodeConn.ChildNodes[1];
                chNode.Attributes["value"].InnerText = "http://" + IPAddress + ":" + Port + "/hellocommander";
                doc.Save(target + @"Win Services\Commander Service\Minolin.Time.Commander.Service.exe.config");
            }
            catch (Exception x)
            {
                // The full stack trace goes to the log; the rethrown exception carries only the
                // message.
                File.AppendAllText(Path.GetTempPath() + "LogTime.txt", "Configure xml Exception:" + x.Message + "\r\n" + x.StackTrace + "\r\n");
                throw new InvalidOperationException("Configure xml Exception :" + x.Message);
            }
        }

        public static void ChangeMobileConfigFile(string target, string timeAddress)
        {
            try
            {
                var doc = new XmlDocument();
                doc.Load(target + @"Web.config");
                var node = doc.GetElementsByTagName("client")[0];
                node.ChildNodes[0].Attributes["address"].InnerText = string.Format("{0}/Web%20Services/GeneralService.svc", timeAddress);
                node.ChildNodes[1].Attributes["address"].InnerText = string.Format("{0}/Web%20Services/OrganizationService.svc", timeAddress);
                node.ChildNodes[2].Attributes["address"].InnerText = string.Format("{0}/Web%20Services/RequestService.svc", timeAddress);
                node.ChildNodes[3].Attributes["address"].InnerText = string.Format("{0}/Web%20Services/TrafficService.svc", timeAddress);
                node.ChildNodes[4].Attributes["address"].InnerText = string.Format("{0}/Web%20Services/UserService.svc", timeAddress);
                node.ChildNodes[5].Attributes["address"].InnerText = string.Format("{0}/Web%20Services/WorkGroupService.svc", timeAddress);             
                doc.Save(target + @"Web.config");
            }
            catch (Exception x)
            {
                File.AppendAllText(Path.GetTempPath() + "LogTime.txt", "Configure xml Exception:" + x.Message + "\r\n" + x.StackTrace + "\r\n");
                throw new InvalidOperationException("Configure xml Exception :" + x.Message);
            }
        }

        /// <summary>
        /// Starts the device service and then the commander service, each only when it is stopped.
        /// Start does not wait for the service to run. Any error, such as a service not being
        /// installed, is swallowed, and an error with the first service also skips the second.
        /// </summary>
        public static void StartServices()
        {
            try
            {
                var deviceService = new ServiceController("MinolinTimeDeviceService");
                if (deviceService.Status == ServiceControllerStatus.Stopped)
                {
                    deviceService.Start();
                }
                deviceService = new ServiceController("MinolinTimeCommanderService");
                if (deviceService.Status == ServiceControllerStatus.Stopped)
                {
                    deviceService.Start();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stops the commander service first, then the device service. For each one that is
        /// running, it kills the first process with the service's executable name if one is found;
        /// otherwise it asks the service controller to stop the service. An error with the
        /// commander service is swallowed locally so the device service is still handled. An error
        /// with the device service ends in the outer catch.
        /// </summary>
        public static void StopServices()
        {
            try
            {
                var deviceService = new ServiceController("MinolinTimeCommanderService");
                if (deviceService.Status == ServiceControllerStatus.Running)
                {
                    try
                    {
                        var processes = Process.GetProcessesByName("Minolin.Time.Commander.Service");
                        if (processes != null && processes.Length > 0)
                        {
                            processes[0].Kill();
                        }
                        else
                        {
                            deviceService.Stop();
                        }
                    }
                    catch
                    {
                    }
                }
                deviceService = new ServiceController("MinolinTimeDeviceService");
                if (deviceService.Status == ServiceControllerStatus.Running)
                {
                    var processes = Process.GetProcessesByName("Minolin.Time.Device.Service");
                    if (processes!= null && processes.Length > 0)
                    {
                        processes[0].Kill();
                    }
                    else
                    {
                        deviceService.Stop();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shared endpoint settings, set by the static constructor and read by the site bindings
        /// and the config URLs.
        /// </summary>
        static string IPAddress;
        static int Port;
        static int MobilePort;
        /// <summary>
        /// Runs aspnet_regiis -i from the v4.0.30319 folder of the 32-bit Framework under windir,
        /// hidden, and waits for it to exit. The exit code is not checked, and errors, including a
        /// missing executable, are swallowed.
        /// </summary>
        public static void RegisterASPNETIIS()
        {
            try
            {
                var process = new Process();
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.Arguments = " -i";
                process.StartInfo.FileName = Environment.GetEnvironmentVariable("windir") + @"\Microsoft.NET\Framework\v4.0.30319\aspnet_regiis.exe";
                process.Start();
                process.WaitForExit();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds an allow rule granting the everyone group full control, inherited by subfolders and
        /// files. InheritOnly makes the rule apply to those children but not to the folder itself.
        /// Errors are swallowed.
        /// </summary>
        public static void SetRootFolderPermission(string target)
        {
            try
            {
                var directory = new DirectoryInfo(target);
                var security = directory.GetAccessControl();
                security.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule("everyone", FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));
                directory.SetAccessControl(security);
            }
            catch
            {                
            }
        }
        /// <summary>
        /// Repeats Install's database check and schema run against a fixed local named instance
        /// with a SQL login.
        /// </summary>
        public static void Test()
        {
            var connectionString = new StringBuilder("Data Source=");
            connectionString.Append(@".\sql2018").Append(";Persist Security Info=True;");
            string userId = "sa";
            string password = "<password>";
            connectionString.Append("User ID=").Append(userId).Append(";Password=")
                .Append(password).Append(';');
            var sqlConnection = new SqlConnection(connectionString + "Initial Catalog=master;");
            var command = new SqlCommand()
            {
                CommandType = System.Data.CommandType.Text,
                CommandText = "SELECT name FROM sys.databases WHERE name = N'MinolinTime'",
                Connection = sqlConnection
            };
            bool isExist = false;
            sqlConnection.Open();
            try
            {

                using (var reader = command.ExecuteReader())
                {
                    isExist = reader.HasRows;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            if (!isExist)
            {
                RunScript(Resources.TimeSchema, connectionString + "Initial Catalog=master;");
            }
        }
        #endregion
    }
}
