/*
 * A WPF window that edits the service's database connection string and HTTP binding address in
 * this program's configuration file, then restarts the Windows service. On load it makes sure the
 * file exists and reads its values into the bound ViewModel. If reading fails, it rewrites the
 * file from the embedded template and reads it again. The server lookup, the database lookup and
 * the connection test run on thread-pool threads and report back through Dispatcher.BeginInvoke.
 * SetToWaiting and SetToNormal lock and unlock the UI around that work, and prvCurrentAsyncParam
 * lets the cancel button flag the current lookup. OK validates the input, writes the file, and on
 * success restarts the service on a worker thread, which then closes the window.
 */
using Solmevel;
using Microsoft.Win32;
using Minolin.Activation.Helper;
using Minolin.DeviceConsole.Service.Properties;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace Minolin.DeviceConsole.Service
{
    /// <summary>
    /// Interaction logic for Configuration.xaml
    /// </summary>
    public partial class Configuration : Window
    {
        /// <summary>
        /// Matched against ServiceController.ServiceName in RestartService to find the service to
        /// stop and start.
        /// </summary>
        private static readonly string ServiceName = "MinolinDeviceConsoleService";
        /// <summary>
        /// Token of the lookup in progress. The worker gets this same instance as its state
        /// argument, so setting Canceled here is seen there. It is reset to null on the UI thread
        /// when a lookup ends. The connection test does not use it.
        /// </summary>
        private AsyncParam prvCurrentAsyncParam = null;
        /// <summary>
        /// Filled by Validate and shown by ShowError. It is the ItemsSource of uxErrorContainer, so
        /// Clear and Add update the list on screen.
        /// </summary>
        ObservableCollection<ErrorItem> prvErrors = null;
        ViewModel prvViewModel;
        private static readonly Solmevel.Logger Logger = new Solmevel.Logger("Configuration");

        public Configuration()
        {
            InitializeComponent();
            // Resources.Direction must name a FlowDirection member such as LeftToRight or
            // RightToLeft, or Enum.Parse throws.
            this.FlowDirection = (FlowDirection)Enum.Parse(typeof(FlowDirection), Minolin.DeviceConsole.Service.Properties.Resources.Direction);
            // Message boxes shown through ExMessageBoxWpf then use the same direction as this
            // window.
            ExMessageBoxWpf.FlowDirection = this.FlowDirection;
            // The "g" resource holds the compiled WPF resources. The icon is read from it as a
            // stream and turned into a Bitmap for the message box window.
            System.Resources.ResourceManager prvRm = new System.Resources.ResourceManager("Minolin.DeviceConsole.Service.g", this.GetType().Assembly);
            using (UnmanagedMemoryStream iconStream = prvRm.GetStream("images/deviceconsole.ico"))
            {
                ExMessageBoxWpf.IconWindow = new System.Drawing.Bitmap(iconStream);
            }
            prvErrors = new ObservableCollection<ErrorItem>();
            uxErrorContainer.ItemsSource = prvErrors;
            bool[] Abilities = null;
            byte[] Limitation = null;
            // hasSerial is true only when the activation call returns HResult.Succeed. The
            // ViewModel exposes it as IPAddressEnabled.
            bool hasSerial= ActivationHelper.GetAbilitiesLimitations(65795, (byte)Properties.Settings.Default.AbilityLimitationLength, out Abilities, out Limitation, Program.Logger) == HResult.Succeed;

            prvViewModel = new ViewModel( hasSerial);
            this.DataContext = prvViewModel;
        }

        /// <summary>
        /// Reads the existing file first. Only when reading fails is the file replaced by the
        /// template and read once more, so valid settings are kept and a broken file is replaced.
        /// Every call here is synchronous, so the busy indicator is hidden at the end on every
        /// path.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show();
            // With overwrite false this only creates the file when it is missing, and returns true
            // when it already exists.
            if (CreateConfigFile(false))
            {
                if (!ConfigFile(false))
                {
                    // Second attempt: overwrite the file with the embedded template, discarding
                    // its content, then read it again.
                    if (CreateConfigFile(true))
                    {
                        if (!ConfigFile(false))
                        {
                            MessageBox.Show(Minolin.DeviceConsole.Service.Properties.Resources.CannotOpenConfigurationFile);
                        }
                    }
                    else
                        MessageBox.Show(Minolin.DeviceConsole.Service.Properties.Resources.CannotCreateConfigurationFile);

                }
            }
            else
                MessageBox.Show(Minolin.DeviceConsole.Service.Properties.Resources.CannotCreateConfigurationFile);
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Disables the buttons and tabs so no second action starts while a worker runs, and shows
        /// the cancel button. SetToNormal undoes each of these four changes.
        /// </summary>
        private void SetToWaiting(string labelText)
        {
            uxButtonStackPanel.IsEnabled = false;
            uxTabControl.IsEnabled = false;
            uxStatusBarLabel.Text = labelText;
            uxCancelOperationButton.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Lists SQL Server instances visible on the network, on a pool thread. If Canceled was set
        /// in the meantime, the result or the error is dropped without touching the UI, because the
        /// cancel handler already restored it.
        /// </summary>
        private void uxQuerySqlServers_Click(object sender, RoutedEventArgs e)
        {
            this.SetToWaiting(Minolin.DeviceConsole.Service.Properties.Resources.SearchingExistingServers);
            // A new token for each lookup. A worker keeps the token it was given, so a later
            // cancel flags only the current lookup.
            prvCurrentAsyncParam = new AsyncParam();
            ThreadPool.QueueUserWorkItem(o =>
            {
                AsyncParam p = (AsyncParam)o;
                System.Data.DataTable prvDt;
                try
                {
                    // GetDataSources returns a table with ServerName, InstanceName and Version
                    // columns, which the success path below reads by name.
                    prvDt = SqlDataSourceEnumerator.Instance.GetDataSources();
                }
                catch (Exception ex)
                {
                    Logger.AddLog("Getting server list error", ex, LoggingLevel.Verbose);
                    if (!p.Canceled)
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // Cleared before SetToNormal hides the cancel button, so no finished
                            // lookup can be flagged.
                            prvCurrentAsyncParam = null;
                            SetToNormal(Minolin.DeviceConsole.Service.Properties.Resources.CannotRetriveInformationFromServer);
                        }));
                    }
                    return;
                }
                if (!p.Canceled)
                {
                    this.Dispatcher.BeginInvoke(new Action<System.Data.DataTable>(t =>
                    {
                        prvCurrentAsyncParam = null;

                        // An InstanceName of DBNull becomes null, so ToString gives just the
                        // machine name. Example: a row (SRV1, SQLEXPRESS, 12.0) gives ToString
                        // "SRV1\SQLEXPRESS" and FullText "SRV1.SQLEXPRESS(12.0)".
                        prvViewModel.Servers = (from m in t.Rows.Cast<DataRow>()
                                                select new DatabaseServer()
                                                {
                                                    MachineName = m["ServerName"].ToString(),
                                                    InstanceName = Convert.IsDBNull(m["InstanceName"]) ? null : m["InstanceName"].ToString(),
                                                    Version = m["Version"].ToString()
                                                }).ToList();
                        this.SetToNormal();
                    }), prvDt);
                }
            }, prvCurrentAsyncParam);
        }

        /// <summary>
        /// Reverses SetToWaiting. The message defaults to empty, which clears the status text.
        /// </summary>
        private void SetToNormal(string message = "")
        {
            uxButtonStackPanel.IsEnabled = true;
            uxTabControl.IsEnabled = true;
            uxStatusBarLabel.Text = message;
            uxCancelOperationButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Rebuilds prvErrors from the current ViewModel values. Callers then call ShowError to
        /// display the errors and decide whether to go on. isDBCheck skips the IP and port checks.
        /// queryCheck also skips the database name, since listing databases connects without one.
        /// </summary>
        private void Validate(bool isDBCheck, bool queryCheck = false)
        {
            prvErrors.Clear();
            // PasswordBox.Password cannot be data-bound in WPF, so it is copied into the ViewModel
            // before GetConnectionString reads DatabasePassword.
            prvViewModel.DatabasePassword = uxPasswordBox.Password;
            if (string.IsNullOrEmpty(prvViewModel.ServerName))
            {
                prvErrors.Add(new ErrorItem() { Title = Minolin.DeviceConsole.Service.Properties.Resources.ServerName, Description = Minolin.DeviceConsole.Service.Properties.Resources.InvalidServerName });
            }

            // This nested if covers only the database name check. The later checks run whatever
            // queryCheck is.
            if (!queryCheck)
            if (string.IsNullOrEmpty(prvViewModel.DatabaseName))
            {
                prvErrors.Add(new ErrorItem() { Title = Minolin.DeviceConsole.Service.Properties.Resources.DatabaseName, Description = Minolin.DeviceConsole.Service.Properties.Resources.InvalidvDatabaseName });
            }
            // A user name is required only for SQL authentication; the password may be empty.
            if (!prvViewModel.IsWindowsAuthentication)
            {
                if (string.IsNullOrEmpty(prvViewModel.UserName))
                {
                    prvErrors.Add(new ErrorItem() { Title = Minolin.DeviceConsole.Service.Properties.Resources.UserName, Description = Minolin.DeviceConsole.Service.Properties.Resources.InvalidUserName });
                }
            }
            if (!isDBCheck)
            {
                // Fails when no address is set or when IsMulticast is true for the chosen address.
                if (!prvViewModel.IPAddress.HasValue || prvViewModel.IPAddress.Value.IsMulticast)
                {
                    prvErrors.Add(new ErrorItem() { Title = Minolin.DeviceConsole.Service.Properties.Resources.IPAddress, Description = Minolin.DeviceConsole.Service.Properties.Resources.InvalidIpAddress });
                }

                if (string.IsNullOrEmpty(prvViewModel.Port))
                {
                    prvErrors.Add(new ErrorItem() { Title = Minolin.DeviceConsole.Service.Properties.Resources.Port, Description = Minolin.DeviceConsole.Service.Properties.Resources.InvalidPortNumber });
                }
                else
                {
                    int port = 0;
                    // Only checks that Port parses as an int: "8889" passes, "88a" fails.
                    if (!int.TryParse(prvViewModel.Port, out port))
                    {
                        prvErrors.Add(new ErrorItem() { Title = Minolin.DeviceConsole.Service.Properties.Resources.Port, Description = Minolin.DeviceConsole.Service.Properties.Resources.InvalidPortNumber });
                    }
                }
            }
        }

        /// <summary>
        /// Connects without an Initial Catalog and calls the sp_databases system procedure to fill
        /// ViewModel.Databases for the database picker.
        /// </summary>
        private void uxQueryDatabasesButton_Click(object sender, RoutedEventArgs e)
        {
            this.Validate(true, true);
            if (!ShowError())
            {

                SetToWaiting(Minolin.DeviceConsole.Service.Properties.Resources.SearchingExistingDatabases);
                prvCurrentAsyncParam = new AsyncParam();
                ThreadPool.QueueUserWorkItem(o =>
                {
                    AsyncParam p = (AsyncParam)o;
                    // forMetadata true leaves out the database name, so the connection only needs
                    // the server and the login to be valid.
                    SqlConnection prvSqlConnection = new SqlConnection(prvViewModel.GetConnectionString(true));

                    try
                    {
                        prvSqlConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        // This error path restores the UI without checking p.Canceled.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            prvCurrentAsyncParam = null;
                            SetToNormal(Minolin.DeviceConsole.Service.Properties.Resources.CannotConnectServer);
                        }));
                        Program.Logger.AddLog("Fail to connect to database (" + prvSqlConnection.DataSource + ")", ex, LoggingLevel.Normal);
                        return;
                    }

                    List<string> prvDatabases = new List<string>();
                    // Open either succeeds or throws into the handler above, which returns, so the
                    // state is Open whenever this line is reached.
                    if (prvSqlConnection.State == ConnectionState.Open)
                    {
                        SqlCommand prvSqlCommand = new SqlCommand("sp_databases", prvSqlConnection);
                        prvSqlCommand.CommandType = CommandType.StoredProcedure;
                        try
                        {
                            // sp_databases returns one row per database, with the name in the
                            // DATABASE_NAME column.
                            using (SqlDataReader prvReader = prvSqlCommand.ExecuteReader())
                            {
                                while (prvReader.Read())
                                {
                                    prvDatabases.Add(prvReader["DATABASE_NAME"].ToString());
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                prvCurrentAsyncParam = null;
                                SetToNormal(Minolin.DeviceConsole.Service.Properties.Resources.CannotRetriveInformationFromServer);
                            }));
                            Logger.AddLog("Getting Database list error", ex, LoggingLevel.Verbose);
                            return;
                        }
                        finally
                        {
                            // The finally block closes the connection on the error return above as
                            // well.
                            prvSqlConnection.Close();
                        }
                    }

                    if (!p.Canceled)
                    {
                        this.Dispatcher.BeginInvoke(new Action<List<string>>(t =>
                        {
                            prvCurrentAsyncParam = null;

                            // Converted to an array because the ViewModel property is a string[].
                            prvViewModel.Databases = t.ToArray();
                            this.SetToNormal();
                        }), prvDatabases);
                    }
                }, prvCurrentAsyncParam);
            }
        }

        /// <summary>
        /// Only flags the token and restores the UI. The worker thread keeps running, and its
        /// result is dropped when it checks Canceled.
        /// </summary>
        private void uxCancelOperationButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvCurrentAsyncParam != null)
            {
                prvCurrentAsyncParam.Canceled = true;
                this.SetToNormal();
            }
        }

        /// <summary>
        /// Uses the full connection string, including Initial Catalog, so a successful open also
        /// shows that the named database can be opened with the given login. No token is created,
        /// so cancel does not drop this result.
        /// </summary>
        private void uxDatabaseConnectionTestButton_Click(object sender, RoutedEventArgs e)
        {
            Validate(true);
            if (!ShowError())
            {
                this.SetToWaiting(Minolin.DeviceConsole.Service.Properties.Resources.TryingConnectDatabase);
                ThreadPool.QueueUserWorkItem(o =>
                {
                    bool result;
                    // GetConnectionString reads the ViewModel from this pool thread; Validate
                    // copied the password into it just before.
                    SqlConnection prvSqlConnection = new SqlConnection(prvViewModel.GetConnectionString(false));
                    try
                    {
                        prvSqlConnection.Open();

                        result = true;
                    }
                    catch(Exception ex)
                    {
                        result = false;
                        Program.Logger.AddLog("Faild to connect to database (" + prvSqlConnection.DataSource + ")", ex, LoggingLevel.Normal);
                    }
                    finally
                    {
                        // Close in finally also runs after a failed Open.
                        prvSqlConnection.Close();
                    }
                    // The result is passed as the delegate argument, and the UI thread uses it to
                    // pick the status text.
                    this.Dispatcher.BeginInvoke(new Action<bool>(m =>
                    {
                        if (m)
                        {
                            this.SetToNormal(Minolin.DeviceConsole.Service.Properties.Resources.ConnectedDatabase);
                        }
                        else
                        {
                            this.SetToNormal(Minolin.DeviceConsole.Service.Properties.Resources.ConnotConnectedDatabase);
                        }
                    }), result);
                });
            }
        }

        /// <summary>
        /// Shows or hides the error list and its border to match prvErrors. It returns true when
        /// there are errors, so callers stop.
        /// </summary>
        private bool ShowError()
        {
            if (prvErrors.Count > 0)
            {
                uxDummyBorder.Visibility = Visibility.Visible;
                uxErrorContainer.Visibility = Visibility.Visible;
            }
            else
            {
                uxDummyBorder.Visibility = Visibility.Collapsed;
                uxErrorContainer.Visibility = Visibility.Collapsed;
            }
            return prvErrors.Count > 0;
        }

        /// <summary>
        /// Same create, read and overwrite sequence as Window_Loaded, but with write true, so the
        /// ViewModel values are saved into the file. On success, RestartService later hides the
        /// busy indicator and closes the window from its worker, so this method hides the indicator
        /// only on failure or validation errors.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show();
            Validate(false, false);
            if (!ShowError())
            {
                if (CreateConfigFile(false))
                {
                    // Writing fails when the file lacks the expected connection string entry or
                    // BindingAddress setting. The template then restores that layout for a second
                    // try.
                    if (!ConfigFile(true))
                    {
                        if (CreateConfigFile(true))
                        {
                            if (!ConfigFile(true))
                            {
                                MessageBox.Show(Minolin.DeviceConsole.Service.Properties.Resources.ConnotSaveSettings);
                                uxBusyIndicator.Hide();
                                
                            }
                            else
                            {
                                this.RestartService();
                            }
                        }
                        else
                        {
                            MessageBox.Show(Minolin.DeviceConsole.Service.Properties.Resources.ConnotSaveSettings);
                            uxBusyIndicator.Hide();

                        }

                    }
                    else
                    {
                        this.RestartService();
                    }
                }
                else
                {
                    MessageBox.Show(Minolin.DeviceConsole.Service.Properties.Resources.ConnotSaveSettings);
                    uxBusyIndicator.Hide();

                }
            }
            else
            {
                uxBusyIndicator.Hide();
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns true when the file already exists and overwrite is false, or when the template
        /// text in Resources.app was written. Any IO error is logged and returns false.
        /// SetupInformation.ConfigurationFile is the path of this program's .config file.
        /// </summary>
        private bool CreateConfigFile(bool overwrite)
        {
            try
            {
                if (!File.Exists(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile))
                {
                    Logger.AddLog("File Config Not exist in :" + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, LoggingLevel.Verbose);

                    using (StreamWriter prvWriter = new StreamWriter(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile))
                    {
                        prvWriter.Write(Minolin.DeviceConsole.Service.Properties.Resources.app);
                    }
                }
                else if (overwrite)
                {
                    File.Delete(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                    Logger.AddLog("File Config overwrite in :" + AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, LoggingLevel.Verbose);

                    using (StreamWriter prvWriter = new StreamWriter(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile))
                    {
                        prvWriter.Write(Minolin.DeviceConsole.Service.Properties.Resources.app);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.AddLog("Create configuration file", ex, LoggingLevel.Iformation);
                return false;
            }
        }

        /// <summary>
        /// Reads (write false) or writes (write true) two values in the config XML: the
        /// connectionString attribute of the first child of connectionStrings, and the
        /// BindingAddress setting in the first group under applicationSettings. Returns false when
        /// either is missing or wrongly named, or on any exception. The file is saved only when
        /// both values were found and write is true.
        /// </summary>
        private bool ConfigFile(bool write)
        {
            bool result = true;
            try
            {
                XmlDocument prvConfigFile = new XmlDocument();
                prvConfigFile.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

                // Only the first connectionStrings element is used. If there is none, the indexer
                // yields null and the next line throws into the catch, giving false.
                var connectionStrings = prvConfigFile.GetElementsByTagName("connectionStrings")[0];
                if (connectionStrings.HasChildNodes)
                {

                    // Only the first child is examined, since every path through the body ends in
                    // break. Its name attribute must equal the settings key exactly.
                    foreach (XmlNode node in connectionStrings.ChildNodes)
                    {
                        XmlNode conName = node.Attributes.GetNamedItem("name");
                        if (conName == null || conName.Value != "Minolin.DeviceConsole.Service.Properties.Settings.DeviceConsoleConnectionString")
                        {
                            result = false;
                            break;
                        }
                        conName = node.Attributes.GetNamedItem("connectionString");
                        if (conName == null)
                        {
                            result = false;
                            break;
                        }
                        if (write)
                            conName.Value = prvViewModel.GetConnectionString(false);
                        else
                        {
                            // Splits the stored string on ';' and then '='. Example: "Data
                            // Source=SRV1\SQLEXPRESS;Initial Catalog=Db1;Integrated Security=True"
                            // sets ServerName to SRV1\SQLEXPRESS, DatabaseName to Db1 and Windows
                            // authentication to true.
                            string[] prvConParamList = conName.Value.Split(';');
                            foreach (string strItem in prvConParamList)
                            {
                                if (strItem.Contains("Data Source"))
                                    prvViewModel.ServerName = strItem.Split('=')[1];
                                if (strItem.Contains("Initial Catalog"))
                                    prvViewModel.DatabaseName = strItem.Split('=')[1];
                                if (strItem.Contains("Integrated Security"))
                                {
                                    if (strItem.Split('=')[1].ToLower() == "true")
                                    {
                                        prvViewModel.IsWindowsAuthentication = true;
                                    }
                                    else
                                    {
                                        prvViewModel.IsWindowsAuthentication = false;
                                    }
                                }
                                else
                                {
                                    // Reached for every part except the Integrated Security one,
                                    // so a user ID or password in the string is picked up.
                                    if (strItem.Contains("User ID"))
                                        prvViewModel.UserName = strItem.Split('=')[1];
                                    // The password is also put into the PasswordBox, which has no
                                    // binding.
                                    if (strItem.Contains("Password"))
                                        prvViewModel.DatabasePassword = uxPasswordBox.Password = strItem.Split('=')[1];
                                }
                            }
                        }
                        break;
                    }
                }
                else
                {
                    result = false;
                }
                // The settings section is read only when the connection string step succeeded.
                if (result)
                {
                    var settings = prvConfigFile.GetElementsByTagName("applicationSettings")[0];

                    // ChildNodes[0] is the first settings group, and its setting elements are
                    // scanned until BindingAddress is found. result is reset to false for each
                    // node, so it stays false when the setting is absent or a node has no name
                    // attribute.
                    foreach (XmlNode node in settings.ChildNodes[0].ChildNodes)
                    {
                        XmlNode name = node.Attributes.GetNamedItem("name");
                        result = false;
                        if (name == null) break;
                        if (name.Value == "BindingAddress")
                        {
                            if (write)
                            {
                                node.ChildNodes[0].InnerText = prvViewModel.GetBindingAddress();
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(node.ChildNodes[0].InnerText))
                                {
                                    string[] prvNodeValue = node.ChildNodes[0].InnerText.Split(':');
                                    if (node.ChildNodes[0].InnerText.ToLower().Contains("http") || node.ChildNodes[0].InnerText.ToLower().Contains("https"))
                                    {
                                        prvViewModel.IPAddress = Solmevel.IPv4.Parse(prvNodeValue[1].Remove(0, 2));
                                        prvViewModel.Port = prvNodeValue[2];
                                    }
                                    else
                                    {
                                        prvViewModel.IPAddress = Solmevel.IPv4.Parse(prvNodeValue[0]);
                                        prvViewModel.Port = prvNodeValue[1];
                                    }
                                }
                                else
                                {
                                    prvViewModel.IPAddress = new Solmevel.IPv4(127, 0, 0, 1);
                                    prvViewModel.Port = "8889";
                                }
                            }
                            result = true;
                            break;
                        }
                    }
                }

                if (result && write)
                {
                    prvConfigFile.Save(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                }
            }
            catch (Exception ex)
            {
                Logger.AddLog("config file", ex, LoggingLevel.Iformation);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Runs on a pool thread. It finds the service by name and stops it if it is running,
        /// waiting up to 10 seconds. If stopping times out, or the service is in any state other
        /// than Running or Stopped, it kills other processes with this program's executable name.
        /// It then starts the service if it reports Stopped. Every early return first hides the
        /// busy indicator on the UI thread. All other paths, including a missing service and a
        /// failed start, end by hiding it and closing the window.
        /// </summary>
        private void RestartService()
        {
            ThreadPool.QueueUserWorkItem(o =>
            {

                // FirstOrDefault yields null when no installed service has ServiceName.
                var prvServices = ServiceController.GetServices();
                var prvService = prvServices.FirstOrDefault(n => n.ServiceName == ServiceName);

                if (prvService == null)
                {
                    MessageBox.Show(Minolin.DeviceConsole.Service.Properties.Resources.ServiceNotFound);
                }
                else
                {
                    bool prvKill = false;
                    if (prvService.Status == ServiceControllerStatus.Running)
                    {
                        try
                        {
                            prvService.Stop();
                            // WaitForStatus throws System.ServiceProcess.TimeoutException after 10
                            // seconds, which switches to killing the process.
                            prvService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 10));
                        }
                        catch (System.ServiceProcess.TimeoutException)
                        {
                            prvKill = true;
                        }
                        catch (Exception ex)
                        {
                            Logger.AddLog("stop service", ex, LoggingLevel.Iformation);
                            MessageBox.Show(Minolin.DeviceConsole.Service.Properties.Resources.CannotStopService);
                            this.Dispatcher.BeginInvoke(new Action(() => uxBusyIndicator.Hide()));
                            return;
                        }
                    }
                    else if(prvService.Status != ServiceControllerStatus.Stopped)
                    {
                        // Pending and paused states also lead to killing the process rather than
                        // calling Stop.
                        prvKill = true;
                    }
                    

                    if (prvKill)
                    {
                        try
                        {
                            // Targets processes whose name matches this program's executable,
                            // taken from FriendlyName, and skips the current process.
                            System.Diagnostics.Process[] prvPro = System.Diagnostics.Process.GetProcessesByName(Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName));
                            foreach (var item in prvPro)
                            {
                                if (item.Id != System.Diagnostics.Process.GetCurrentProcess().Id)
                                {
                                    item.Kill();
                                    // Waits up to 5 seconds for each killed process. The first one
                                    // that does not exit ends the restart with an error.
                                    if (!item.WaitForExit(5000))
                                    {
                                        this.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            MessageBox.Show(Minolin.DeviceConsole.Service.Properties.Resources.CannotStopService);
                                            uxBusyIndicator.Hide();
                                        }));
                                        return;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.AddLog("stop service", ex, LoggingLevel.Iformation);
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                MessageBox.Show(Minolin.DeviceConsole.Service.Properties.Resources.CannotStopService);
                                uxBusyIndicator.Hide();
                            }));
                            return;
                        } 
                    }

                    // Status is refreshed after Stop or kill, so the start depends on the current
                    // value.
                    prvService.Refresh();
                    if (prvService.Status == ServiceControllerStatus.Stopped)
                    {
                        try
                        {
                            // Start returns without waiting for the Running state.
                            prvService.Start();
                        }
                        catch (Exception ex)
                        {
                            Logger.AddLog("start service", ex, LoggingLevel.Iformation);
                            MessageBox.Show(Minolin.DeviceConsole.Service.Properties.Resources.CannotStartService);
                        }
                    }
                }
                // Reached after a start attempt, a failed start or a missing service. It hides the
                // indicator and closes the window on the UI thread.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    uxBusyIndicator.Hide();
                    this.Close();
                }));
            });
        }
    }
}
