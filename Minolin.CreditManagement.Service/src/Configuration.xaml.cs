/*
 * Provides a WPF window that edits the service's database connection string and HTTP binding
 * address in this application's configuration file, then restarts the Windows service. Server and
 * database lists are fetched on thread-pool threads. Each query gets its own AsyncParam, whose
 * Canceled flag the cancel button sets, and results go back through the Dispatcher only when that
 * flag is not set. On load and on OK, the file is created from an embedded template if it is
 * missing and then read or written by ConfigFile. If that fails, the template is rewritten once
 * and the step is tried again. ViewModel holds the bound values and builds the strings that
 * ConfigFile writes and parses back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Xml;
using Solmevel;
using Minolin.CreditManagement.Service.Properties;
using Minolin.Framework;

namespace Minolin.CreditManagement.Service
{
	/// <summary>
	/// Interaction logic for Configuration.xaml
	/// </summary>
	public partial class Configuration : Window
	{
		#region Private Constants
		/// <summary>
		/// Name that RestartService matches against the installed Windows services.
		/// </summary>
		private static readonly string ServiceName = "MinolinCreditManagementService";
		#endregion

		#region Private Variables
		/// <summary>
		/// State of the server or database query in progress, or null when none is running; only
		/// those two queries set it, and the cancel handler acts only when it is non-null.
		/// </summary>
		private AsyncParam prvCurrentAsyncParam;
		private ObservableCollection<ErrorItem> prvErrors;
		private ViewModel prvViewModel;
		private static readonly Solmevel.Logger Logger = new Solmevel.Logger("Configuration");
		#endregion

		#region Ctor
		public Configuration()
		{
			InitializeComponent();
			this.prvErrors = new ObservableCollection<ErrorItem>();
			this.uxErrorContainer.ItemsSource = prvErrors;

			this.prvViewModel = new ViewModel();
			FlowDirection FlowDirection;
			// When the resource text is not a FlowDirection name, the view model keeps its default
			// value.
			if (Enum.TryParse(Minolin.CreditManagement.Service.Properties.Resources.FlowDirection, out FlowDirection))
			{
				this.prvViewModel.FlowDirection = FlowDirection;
			 }
			this.DataContext = prvViewModel;
		}
		#endregion

		#region  Event Handlers
		#region  1- Database Settings
		private void uxQuerySqlServers_Click(object sender, RoutedEventArgs e)
		{
			this.SetToWaiting(Minolin.CreditManagement.Service.Properties.Resources.SearchingExistingServers);

			// The worker receives this instance as its parameter and checks that, so replacing the
			// field later does not change which flag an earlier worker reads.
			prvCurrentAsyncParam = new AsyncParam();
			System.Threading.ThreadPool.QueueUserWorkItem(delegate(object parameter)
			{
				var _param = (AsyncParam)parameter;
				System.Data.DataTable data;
				try
				{
					// Enumerating network SQL Server instances can block for a while, which is why
					// this runs off the UI thread.
					data = SqlDataSourceEnumerator.Instance.GetDataSources();
				}
				catch (Exception _err)
				{
					// If the user cancelled, the cancel handler has already reset the UI, so
					// nothing is posted; the error is logged either way.
					if (!_param.Canceled)
					{
						this.Dispatcher.BeginInvoke(new Action(delegate()
						{
							this.prvCurrentAsyncParam = null;
							this.SetToNormal(Minolin.CreditManagement.Service.Properties.Resources.CannotRetriveInformationFromServer);
						}));
					}
					Logger.AddLog("Getting server list error", _err, LoggingLevel.Warning);
					return;
				}
				if (!_param.Canceled)
				{
					this.Dispatcher.BeginInvoke(new Action<System.Data.DataTable>(delegate(System.Data.DataTable t)
					{
						this.prvCurrentAsyncParam = null;
						// A DBNull InstanceName becomes null, so DatabaseServer.ToString yields
						// just the machine name for a default instance.
						this.prvViewModel.Servers = t.Rows.Cast<System.Data.DataRow>().Select(m => new DatabaseServer()
						{
							MachineName = m["ServerName"].ToString(),
							InstanceName = (Convert.IsDBNull(m["InstanceName"]) ? null : m["InstanceName"].ToString()),
							Version = m["Version"].ToString()
						}).ToList();
						this.SetToNormal();
					}), data);
				}
			}, prvCurrentAsyncParam);
		}

		private void SetToWaiting(string labelText)
		{
			// Disabling the buttons and tabs keeps a second operation from starting while one is
			// running.
			this.uxButtonStackPanel.IsEnabled = false;
			this.uxTabControl.IsEnabled = false;
			this.uxStatusBarLabel.Text = labelText;
			this.uxCancelOperationButton.Visibility = Visibility.Visible;
		}

		private void SetToNormal(string message = "")
		{
			this.uxButtonStackPanel.IsEnabled = true;
			this.uxTabControl.IsEnabled = true;
			this.uxStatusBarLabel.Text = message;
			this.uxCancelOperationButton.Visibility = Visibility.Hidden;
		}

		private void Validate(bool isDBCheck)
		{
			this.prvErrors.Clear();
			// PasswordBox.Password cannot be data-bound, so it is copied into the view model
			// before it is checked or used.
			this.prvViewModel.DatabasePassword = this.uxPasswordBox.Password;

			if(string.IsNullOrEmpty(this.prvViewModel.ServerName))
			{
				this.prvErrors.Add(new ErrorItem() { Title=Minolin.CreditManagement.Service.Properties.Resources.ServerName, Description=Minolin.CreditManagement.Service.Properties.Resources.InvalidServerName});
			}
			if (string.IsNullOrEmpty(this.prvViewModel.DatabaseName))
			{
				this.prvErrors.Add(new ErrorItem() { Title=Minolin.CreditManagement.Service.Properties.Resources.DatabaseName, Description=Minolin.CreditManagement.Service.Properties.Resources.InvalidvDatabaseName});
			}
			// A user name is required only for SQL authentication.
			if (!this.prvViewModel.IsWindowsAuthentication && string.IsNullOrEmpty(this.prvViewModel.UserName))
			{
				this.prvErrors.Add(new ErrorItem() { Title=Minolin.CreditManagement.Service.Properties.Resources.UserName, Description=Minolin.CreditManagement.Service.Properties.Resources.InvalidUserName});
			}
			// A database check skips the listening IP and port, which only the OK path needs.
			if (!isDBCheck)
			{
				if (string.IsNullOrEmpty(this.prvViewModel.IPAddress))
				{
					this.prvErrors.Add(new ErrorItem() { Title=Minolin.CreditManagement.Service.Properties.Resources.IPAddress, Description=Minolin.CreditManagement.Service.Properties.Resources.InvalidIpAddress});
				}
				if (string.IsNullOrEmpty(this.prvViewModel.Port))
				{
					this.prvErrors.Add(new ErrorItem() { Title=Minolin.CreditManagement.Service.Properties.Resources.Port, Description=Minolin.CreditManagement.Service.Properties.Resources.InvalidPortNumber});
				}
				else
				{
					int portNumber = 0;
					// Only a whole-number parse is checked: "80a" is rejected, but "99999" or "-1"
					// passes because the range is not tested.
					if(!int.TryParse(this.prvViewModel.Port, out portNumber))
					{
						this.prvErrors.Add(new ErrorItem() { Title=Minolin.CreditManagement.Service.Properties.Resources.Port, Description=Minolin.CreditManagement.Service.Properties.Resources.InvalidPortNumber});
					}
				}
			}
		}

		private void uxQueryDatabasesButton_Click(object sender, RoutedEventArgs e)
		{
			this.SetToWaiting(Minolin.CreditManagement.Service.Properties.Resources.SearchingExistingDatabases);
			this.prvViewModel.DatabasePassword = this.uxPasswordBox.Password;

			prvCurrentAsyncParam = new AsyncParam();
			System.Threading.ThreadPool.QueueUserWorkItem(delegate(object parameter)
			{
				var _param = (AsyncParam)parameter;
				// forMetadata true leaves out Initial Catalog, so databases can be listed before
				// one is chosen.
				var _conn = new SqlConnection(this.prvViewModel.GetConnectionString(forMetadata: true));
				#region Open Connection
				try
				{
					_conn.Open();
				}
				catch
				{
					/* MESSAGE */
					this.Dispatcher.BeginInvoke(new Action(delegate()
					{
						// A failed open resets the UI even after a cancel, because this branch
						// does not check the flag.
						this.prvCurrentAsyncParam = null;
						this.SetToNormal(Minolin.CreditManagement.Service.Properties.Resources.CannotConnectServer);
					}));
					return;
					/* END MESSAGE */
				}
				#endregion

				var _databases = new System.Collections.Generic.List<string>();
				#region Retrive Databases
				if(_conn.State == ConnectionState.Open)
				{
					// sp_databases returns one row per database, with the name in the
					// DATABASE_NAME column.
					var _command = new SqlCommand("sp_databases", _conn);
					_command.CommandType = CommandType.StoredProcedure;
					#region Retrive information and store
					try
					{
						using (var _reader = _command.ExecuteReader())
						{
							while (_reader.Read())
							{
								_databases.Add(_reader["DATABASE_NAME"].ToString());
							}
						}
					}
					catch (Exception _err)
					{
						/* MESSAGE */
						this.Dispatcher.BeginInvoke(new Action(delegate()
						{
							this.prvCurrentAsyncParam = null;
							this.SetToNormal(Minolin.CreditManagement.Service.Properties.Resources.CannotRetriveInformationFromServer);
						}));
						/* END MESSAGE */
						Logger.AddLog("Getting Database list error", _err, LoggingLevel.Warning);
						return;
					}
					#endregion
					finally
					{
						// Runs on success and also before the return in the catch, so the
						// connection is always closed once it has been opened.
						_conn.Close();
					}
				}
				#endregion

				#region Retrive Call back
				// A cancelled query drops its results; the UI was already reset by the cancel
				// handler.
				if (!_param.Canceled)
				{
					this.Dispatcher.BeginInvoke(new Action<List<string>>(delegate(List<string> t)
					{
						this.prvCurrentAsyncParam = null;
						this.prvViewModel.Databases = t.ToArray();
						this.SetToNormal();
					}), _databases);
				}
				#endregion
			}, prvCurrentAsyncParam);
		}

		private void uxCancelOperationButton_Click(object sender, RoutedEventArgs e)
		{
			if (prvCurrentAsyncParam != null)
			{
				prvCurrentAsyncParam.Canceled = true;
				this.SetToNormal();
			}
		}

		private void uxDatabaseConnectionTestButton_Click(object sender, RoutedEventArgs e)
		{
			this.Validate(isDBCheck: true);
			if (!this.ShowError())
			{
				/* MESSAGE **/
				this.SetToWaiting(Minolin.CreditManagement.Service.Properties.Resources.TryingConnectDatabase);
				// Passes no AsyncParam, so this test cannot be cancelled and its result is always
				// posted.
				System.Threading.ThreadPool.QueueUserWorkItem(delegate(object parameter)
				{
					bool _result;
					// Includes Initial Catalog, so the test also fails when the chosen database
					// cannot be opened.
					var _conn = new SqlConnection(this.prvViewModel.GetConnectionString(forMetadata: false));
					try
					{
						_conn.Open();
						_result = true;
					}
					catch
					{
						_result = false;
					}
					finally
					{
						_conn.Close();
					}

					this.Dispatcher.BeginInvoke(new Action<bool>(m =>
					{
						if (m)
						{
							this.SetToNormal(Minolin.CreditManagement.Service.Properties.Resources.ConnectedDatabase);
						}
						else
						{
							this.SetToNormal(Minolin.CreditManagement.Service.Properties.Resources.ConnotConnectedDatabase);
						}
					}), _result);
				}, null);
				/* END MESSAGE **/
			}
		}

		private bool ShowError()
		{
			// Returns true when errors exist, showing the error list; callers go ahead only on
			// false.
			if (this.prvErrors.Count > 0)
			{
				this.uxDummyBorder.Visibility = Visibility.Visible;
				this.uxErrorContainer.Visibility = Visibility.Visible;
			}
			else
			{
				this.uxDummyBorder.Visibility = Visibility.Collapsed;
				this.uxErrorContainer.Visibility = Visibility.Collapsed;
			}
			return this.prvErrors.Count > 0;
		}
		#endregion

		#region Common Button
		private void uxOKButton_Click(object sender, RoutedEventArgs e)
		{
			// RestartService hides the indicator and closes the window itself, so the indicator is
			// hidden here only on paths that do not reach it.
			this.uxBusyIndicator.Show();
			/* Check Errors **/
			this.Validate(isDBCheck: false);
			if (!this.ShowError())
			{
				/* Write configurations **/
				if(this.CreateConfigFile(overwrite: false))
				{
					// A write can fail on an existing but malformed file, so the template is
					// written over it and the write is tried exactly once more.
					if(!this.ConfigFile(write: true))
					{
						if(this.CreateConfigFile(overwrite: true))
						{
							if(!this.ConfigFile(write: true))
							{
								System.Windows.MessageBox.Show(Minolin.CreditManagement.Service.Properties.Resources.ConnotSaveSettings);
								this.uxBusyIndicator.Hide();
							}
							else
							{
								this.RestartService();
							}
						}
						else
						{
							System.Windows.MessageBox.Show(Minolin.CreditManagement.Service.Properties.Resources.ConnotSaveSettings);
							this.uxBusyIndicator.Hide();
						}
					}
					else
					{
						this.RestartService();
					}
				}
				else
				{
					System.Windows.MessageBox.Show(Minolin.CreditManagement.Service.Properties.Resources.ConnotSaveSettings);
					this.uxBusyIndicator.Hide();
				}
			}
			else
			{
				this.uxBusyIndicator.Hide();
			}
		}

		private void uxCancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
		#endregion

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.uxBusyIndicator.Show();

			/* Configure File **/
			if(this.CreateConfigFile(overwrite: false))
			{
				// Reading fills the view model from the file; a file that cannot be read is
				// replaced by the template and read once more, so the defaults appear.
				if(!this.ConfigFile(write: false)) 
				{
					if(this.CreateConfigFile(overwrite: true))
					{
						if(!this.ConfigFile(write: false))
						{
							System.Windows.MessageBox.Show(Minolin.CreditManagement.Service.Properties.Resources.CannotOpenConfigurationFile);
						}
					}
					else
					{
						System.Windows.MessageBox.Show(Minolin.CreditManagement.Service.Properties.Resources.CannotCreateConfigurationFile);
					}
				}
			}
			else
			{
				System.Windows.MessageBox.Show(Minolin.CreditManagement.Service.Properties.Resources.CannotCreateConfigurationFile);
			}

			this.uxBusyIndicator.Hide();
		}

		private bool CreateConfigFile(bool overwrite)
		{
			// Writes the embedded template text to this application's configuration file path.
			// When overwrite is false, an existing file is left as it is. Returns false only when
			// an exception occurs, after logging it.
			try
			{
				if(overwrite || !System.IO.File.Exists(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile))
				{
					using (var _swr = new System.IO.StreamWriter(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile))
					{
						_swr.Write(Minolin.CreditManagement.Service.Properties.Resources.app);
					}
				}
                return true;
			}
			catch(Exception _err)
			{
				Logger.AddLog("Create configuration file", _err, LoggingLevel.Error);
				return false;
			}
		}

		#region Configuration File
		private bool ConfigFile(bool write)
		{

			// Reads into or writes from the view model. It returns false when connectionStrings
			// has no children, or its first child lacks the expected name or a connectionString
			// attribute. It also returns false when no BindingAddress setting is found, or when
			// any exception occurs, such as a missing element leading to a null reference. The
			// file is saved only on a fully successful write.
			var _return = true;
			try
			{
				var _doc = new XmlDocument();
				_doc.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

				#region Database Settings
                // connectionStrings
				var _cstrNode = _doc.GetElementsByTagName("connectionStrings")[0];
				if(!_cstrNode.HasChildNodes)
				{
					_return = false;
				}
				else
				{
					foreach (XmlNode _cstrSubNode in _cstrNode.ChildNodes)
					{
						var _attrib = _cstrSubNode.Attributes.GetNamedItem("name");
						// Only the first child is examined; if it is not this exact entry, the
						// whole file counts as invalid.
						if (_attrib == null || _attrib.Value != "Minolin.CreditManagement.Service.Properties.Settings.MinolinCreditManagementConnectionString")
						{
							_return = false;
							break;
						}

						_attrib = _cstrSubNode.Attributes.GetNamedItem("connectionString");
						if(_attrib == null)
						{
							_return = false;
							break;
						}
						else
						{
							if(write)
							{
								_attrib.Value = this.prvViewModel.GetConnectionString(false);
							}
							else
							{
								// For example, "Data Source=SRV\SQL;Initial
								// Catalog=Credit;Integrated Security=True" splits on ';' and then
								// '=' into ServerName "SRV\SQL", DatabaseName "Credit" and Windows
								// authentication.
								var _cstr = _attrib.Value.Split(';');
								foreach (var _cstrItem in _cstr)
								{
									if (_cstrItem.Contains("Data Source"))
									{
										this.prvViewModel.ServerName = _cstrItem.Split('=')[1];
									}
									if (_cstrItem.Contains("Initial Catalog"))
									{
										this.prvViewModel.DatabaseName = _cstrItem.Split('=')[1];
									}
									if (_cstrItem.Contains("Integrated Security"))
									{
										if (_cstrItem.Split('=')[1].ToLower() == "true")
										{
											this.prvViewModel.IsWindowsAuthentication = true;
										}
										else
										{
											this.prvViewModel.IsWindowsAuthentication = false;
										}
									}
									else
									{
										// User ID and Password are looked for only in items that
										// are not Integrated Security; the password goes straight
										// to the PasswordBox.
										if (_cstrItem.Contains("User ID"))
										{
											this.prvViewModel.UserName = _cstrItem.Split('=')[1];
										}
										if (_cstrItem.Contains("Password"))
										{
											this.uxPasswordBox.Password = _cstrItem.Split('=')[1];
										}
									}
								}
							}
						}
						// Find exactly one item
						break;
					}
				}
				#endregion
				#region Listening IP
				if(_return)
				{
					// applicationSettings
					var _asNode = _doc.GetElementsByTagName("applicationSettings")[0];
					// Only the first child of applicationSettings, the settings section, is
					// scanned.
					foreach(XmlNode _asSetting in _asNode.ChildNodes[0].ChildNodes)
					{
						var _nameAttrib = _asSetting.Attributes.GetNamedItem("name");
						// Reset for each setting, so the result stays false unless a
						// BindingAddress entry is reached before any setting without a name.
						_return = false;
						if(_nameAttrib == null)
						{
							break;
						}
						else
						{
							if(_nameAttrib.Value == "BindingAddress")
							{
								if(write)
								{
									_asSetting.ChildNodes[0].InnerText = this.prvViewModel.GetBindingAddress();
								}
								else
								{
									string[] _address = _asSetting.ChildNodes[0].InnerText.Split(':');
									this.prvViewModel.IPAddress = _address[1].Remove(0, 2);
									this.prvViewModel.Port = _address[2];
								}
								_return = true;
								break;
							}
						}
					}
				}
				#endregion

				// Saving only when both sections succeeded keeps a partly updated document off
				// disk.
				if(_return && write) _doc.Save(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			}
			catch(Exception _err)
			{
				Logger.AddLog("config file", _err, LoggingLevel.Error);
				_return = false;
			}

			return _return;
		}
		#endregion

		#region Service Controll
		/// <summary>
		/// Runs on a thread-pool thread. It finds the service by name and stops it, waiting up to
		/// 10 seconds. If the wait times out, or the service is in any state other than Running or
		/// Stopped, it kills other processes that share this executable's name. It then refreshes
		/// the status, starts the service if it is stopped, and closes the window.
		/// </summary>
		private void RestartService()
		{
			/* Restart Service **/
			ThreadPool.QueueUserWorkItem(o =>
			{
                var _services = ServiceController.GetServices();
                var _service = _services.FirstOrDefault(n => n.ServiceName == ServiceName);
                if(_service == null)
				{
                    var message = Minolin.CreditManagement.Service.Properties.Resources.ServiceNotFound;
                    // Shown directly from the worker thread; only the indicator and the window are
                    // touched through the Dispatcher.
                    System.Windows.MessageBox.Show(message);
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        this.uxBusyIndicator.Hide();
                        this.Close();
                    }));
                    return;
				}

                #region Stop the service
                var itStopped = false;
                if (_service.Status == ServiceControllerStatus.Running)
				{
					try
					{
						_service.Stop();
						_service.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 10));
					}
					catch (System.ServiceProcess.TimeoutException)
					{
                        // A stop that does not finish within 10 seconds falls through to killing
                        // the process.
                        itStopped = true;
					}
					catch(Exception error)
					{
						Logger.AddLog("stop service", error, LoggingLevel.Error);
                        var message = Minolin.CreditManagement.Service.Properties.Resources.CannotStopService;
                        System.Windows.MessageBox.Show(message);
                        this.Dispatcher.BeginInvoke((Action)(() => this.uxBusyIndicator.Hide()));
						return;
					}
				}
                else if (_service.Status != ServiceControllerStatus.Stopped)
                {
                    itStopped = true;
                }
                #endregion

                #region Kill Process
                if (itStopped)
				{
					try
					{
                        // Matches processes by this executable's file name without its extension
                        // and skips the current process, so this window is never killed.
                        var _process = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName));
						foreach (var _p in _process)
						{
							if (_p.Id != Process.GetCurrentProcess().Id)
							{
                                _p.Kill();
								// Each process gets 5 seconds to exit; one that is still alive
								// ends the restart with an error and leaves the window open.
								if (!_p.WaitForExit(5000))
								{
                                    var message = Minolin.CreditManagement.Service.Properties.Resources.CannotStopService;
                                    this.Dispatcher.BeginInvoke((Action)(() =>
									{
                                        System.Windows.MessageBox.Show(message);
                                        this.uxBusyIndicator.Hide();
									}));
									return;
								}
							}
						}
					}
					catch(Exception _err)
					{
						Logger.AddLog("stop service", _err, LoggingLevel.Error);
                        var message = Minolin.CreditManagement.Service.Properties.Resources.CannotStopService;
                        this.Dispatcher.BeginInvoke((Action)(() =>
						{
                            System.Windows.MessageBox.Show(message);
                            this.uxBusyIndicator.Hide();
						}));
						return;
					}
				}
                #endregion

                #region Start the service
                // Status is refreshed from the ServiceController first, so the start runs only if
                // the current value shows Stopped.
                _service.Refresh();
                // If the service is still not stopped, for example StopPending, the start is
                // skipped, yet the window still closes below.
                if (_service.Status == ServiceControllerStatus.Stopped)
				{
                    // Start service
                    try
					{
						_service.Start();
					}
					catch (Exception _err)
					{
						Logger.AddLog("start service", _err, LoggingLevel.Error);
						System.Windows.MessageBox.Show(Minolin.CreditManagement.Service.Properties.Resources.CannotStartService);
					}
				}
                #endregion

                // Hide Indicator
                this.Dispatcher.BeginInvoke((Action)(() =>
				{
					this.uxBusyIndicator.Hide();
					this.Close();
				}));
				return;
			});
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// Bound form state; each property is stored and read by name through DataEntity.GetValue and
	/// SetValue.
	/// </summary>
	public class ViewModel : DataEntity
	{
		#region Public Properties
		/* database setting **/
		public System.Collections.Generic.List<DatabaseServer> Servers
		{
			get { return GetValue<System.Collections.Generic.List<DatabaseServer>>("Servers"); }
			set { SetValue<System.Collections.Generic.List<DatabaseServer>>("Servers", value); }
		}

		public string ServerName
		{
			get { return GetValue<string>("ServerName"); }
			set { SetValue<string>("ServerName", value); }
		}

		public string[] Databases
		{
			get { return GetValue<string[]>("Databases"); }
			set { SetValue<string[]>("Databases", value); }
		}

		public string DatabaseName
		{
			get { return GetValue<string>("DatabaseName"); }
			set { SetValue<string>("DatabaseName", value); }
		}

		public bool IsWindowsAuthentication
		{
			get { return GetValue<bool>("IsWindowsAuthentication"); }
			set { SetValue<bool>("IsWindowsAuthentication", value); }
		}

		public string UserName
		{
			get { return GetValue<string>("UserName"); }
			set { SetValue<string>("UserName", value); }
		}

		public string DatabasePassword
		{
			get { return GetValue<string>("DatabasePassword"); }
			set { SetValue<string>("DatabasePassword", value); }
		}
        /* database setting **/

        /* Listening IP Properties **/
		public string Port
		{
			get { return GetValue<string>("Port"); }
			set { SetValue<string>("Port", value); }
		}

        public string IPAddress
		{
			get { return GetValue<string>("IPAddress"); }
			set { SetValue<string>("IPAddress", value); }
		}
        /* Listening IP Properties **/
		#endregion

		#region Non-data Property
		public string GetConnectionString(bool forMetadata)
		{
			// For example, server "SRV\SQL", database "Credit" and SQL authentication as "u1" with
			// password "p" give "Data Source=SRV\SQL;Initial Catalog=Credit;User
			// ID=u1;Password=p". There is no trailing semicolon, and this is the form that
			// ConfigFile's read parses back.
			var _value = "Data Source=" + this.ServerName + ";";
			if (!forMetadata)
			{
				_value += "Initial Catalog=" + this.DatabaseName + ";";
			}
			if (this.IsWindowsAuthentication)
			{
				_value += "Integrated Security=True";
			}
			else
			{
				_value += "User ID=" + this.UserName + ";Password=" + this.DatabasePassword;
			}
			return _value;
		}

		public string GetBindingAddress()
		{
			return string.Format("http://{0}:{1}", this.IPAddress, this.Port);
		}

		public System.Windows.FlowDirection FlowDirection {
			get { return GetValue<System.Windows.FlowDirection>("FlowDirection"); }
			set { SetValue<System.Windows.FlowDirection>("FlowDirection", value); }
		}
		#endregion
	}

	public class DatabaseServer : DataEntity
	{
		#region Public Properties
		public string MachineName
		{
			get { return GetValue<string>("MachineName"); }
			set { SetValue<string>("MachineName", value); }
		}

		public string InstanceName
		{
			get { return GetValue<string>("InstanceName"); }
			set { SetValue<string>("InstanceName", value); }
		}

		public string Version
		{
			get { return GetValue<string>("Version"); }
			set { SetValue<string>("Version", value); }
		}
		#endregion

		#region Non-Data Property
		/// <summary>
		/// For example, machine "SRV", instance "SQL" and version "15.0" give "SRV.SQL(15.0)".
		/// ToString leaves out the version and puts a backslash before the instance, as a server name needs.
		/// </summary>
		public string FullText
		{
			get
			{
				var _return = this.MachineName;
				if (!string.IsNullOrEmpty(this.InstanceName))
				{
					_return += "." + this.InstanceName;
				}
				_return += "(" + this.Version + ")";
				return _return;
			}
		}
		#endregion

		#region Object Overrides
		public override string ToString()
		{
			var _return = this.MachineName;
			if (!string.IsNullOrEmpty(this.InstanceName))
			{
				_return += "\\" + this.InstanceName;
			}
			return _return;
		}
		#endregion

		#region DataEntity Ovverride
		protected override DataEntity  CreateInstance()
		{
 			return new DatabaseServer() ;
		}
		#endregion
	}

	/// <summary>
	/// One entry in the list bound to uxErrorContainer, which Validate clears and refills on each
	/// check.
	/// </summary>
	public class ErrorItem
	{
		#region Public Properties
		/// <summary>
		/// Gets and sets the Title property
		/// </summary>
		public string Title { get; set; }
		/// <summary>
		/// Gets and sets the Description 
		/// </summary>
		public string Description { get; set; }
		#endregion
	}

	/// <summary>
	/// Shared by the UI thread, which sets Canceled, and one background query, which reads it
	/// before posting results.
	/// </summary>
	public class AsyncParam
	{
		public bool Canceled { get; set; }
	}
}
