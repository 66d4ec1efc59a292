/*
 * Lets the user build or edit a template that maps columns of a chosen SQL Server table to log
 * columns and picks the devices it covers, handing the result back in TemplateTransffer when the
 * dialog closes with true. On load, devices are fetched page by page through the client socket,
 * then groups are fetched, and each device is hung under its group in a tree topped by an All
 * node. Server, database, table and column lists come from thread-pool work that opens its own
 * SqlConnection and hands results back through the Dispatcher, with IsNotInProcess and the busy
 * indicator marking each step in progress. In edit mode the constructor starts the chain
 * QueryDatabase(true), then QuaryTable(true), then QueryTableNames(true), each started from the
 * previous step's dispatcher callback, so the saved fields and devices are restored once the lists
 * arrive. Save copies the view model back into a new TransfferTemplate.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Controls;
using Minolin.Presentation.Markup;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for AddEditTransferTemplateWindow.xaml
    /// </summary>
    public partial class AddEditTransferTemplateWindow : Window
    {
        //---------------------------------------------------------------------------------------
        #region Fields
        private ClientSocketClass prvClientSocket = null;
        /// <summary>
        /// Window data context, set in the Loaded handler; every query and callback reads and
        /// writes the SQL settings through its SqlControleViewModel, so it is created in the
        /// constructor before any handler can run.
        /// </summary>
        private AddEditTransferTemplateWindowViewModel prvViewModel = null;

        /// <summary>
        /// Name-ID pairs built from the resource entries picked by the "ColumnLog" prefix; the same
        /// list instance is handed to every column row as its choices, and on save a chosen pair's
        /// ID is cast to ColumnLog, with an ID of zero or below meaning the column stays unmapped.
        /// </summary>
        private List<NameIDPair> prvColumnNames = null;
        #endregion
        //---------------------------------------------------------------------------------------
        #region Properties
        public TransfferTemplate TemplateTransffer { get; set; }

        #endregion
        //---------------------------------------------------------------------------------------
        #region Constructor
        public AddEditTransferTemplateWindow()
        {

            // Must run first so uxPasswordBox and uxBusyIndicator exist before the edit
            // constructor or any handler touches them.
            InitializeComponent();

            prvViewModel = new AddEditTransferTemplateWindowViewModel();

            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);

            // Handlers are attached here, before Loaded sends the first device request, so no
            // completion event can arrive without a handler.
            Loaded += AddEditTransferTemplateWindow_Loaded;

            prvClientSocket.GetGroupCompleted += PrvClientSocket_GetGroupCompleted;
            prvClientSocket.GetDevicesCompleted += PrvClientSocket_GetDevicesCompleted;
            // Only a TableName change is acted on; in new mode, picking a table is what loads its
            // columns.
            prvViewModel.SqlControleViewModel.PropertyChanged += SqlControleViewModel_PropertyChanged;

            this.prvColumnNames = ResourceUtility.CreateNameIDPair(typeof(Resources), "ColumnLog");
            // Hidden in new mode; the edit constructor turns it on after the saved settings are in
            // place.
            prvViewModel.IsAddRemoveRowVisible = false;
            prvViewModel.WindowCaption = Minolin.DeviceConsole.Resource.Properties.Resources.AddTransferTemplate;
        }

        /// <summary>
        /// Runs the plain constructor first, then fills the SQL settings from the saved template
        /// and starts the database, table and column chain that restores the saved field mappings.
        /// </summary>
        public AddEditTransferTemplateWindow(TransfferTemplate tt) : this()
        {

            // Paired with EnablePropertyChanged, which this file calls only when the chain ends in
            // QueryTableNames(true) or on one of the failure paths.
            prvViewModel.SqlControleViewModel.DisablePropertyChanged();
            prvViewModel.SqlControleViewModel.ServerName = tt.ServerName;
            prvViewModel.SqlControleViewModel.DatabaseName = tt.DataBaseName;
            prvViewModel.SqlControleViewModel.IsWindowsAuthentication = tt.IsAuthenticate;
            prvViewModel.SqlControleViewModel.UserName = tt.UserName;
            prvViewModel.SqlControleViewModel.DatabasePassword = tt.Password;
            prvViewModel.AllTraffics = tt.AllTraffics;
            prvViewModel.TemplateName = tt.TempalateName;

            // Validate copies uxPasswordBox.Password into DatabasePassword before every query, so
            // the box must hold the saved password first or the stored one would be overwritten
            // with an empty value.
            uxPasswordBox.Password = tt.Password;

            // QueryDatabase returns after queuing background work, so the lines below run before
            // its dispatcher callback; TableName and TemplateTransffer are therefore in place when
            // the table and column steps later read them.
            QueryDatabase(true);
            prvViewModel.SqlControleViewModel.TableName = tt.TableName;

            // Kept so the column step can restore each saved field mapping and the group step can
            // preselect the saved devices.
            TemplateTransffer = tt;
            prvViewModel.IsAddRemoveRowVisible = true;

            prvViewModel.WindowCaption = Minolin.DeviceConsole.Resource.Properties.Resources.EditTransferTemplate;
        }

        private void SqlControleViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(prvViewModel.SqlControleViewModel.TableName))
            {
                // false leaves the property-change state untouched when the column query succeeds;
                // only the edit chain passes true.
                QueryTableNames(false);
            }
        }

        /// <summary>
        /// UserState carries (reset list, page number): Loaded sends page 1 with (true, 1) so any
        /// old list is cleared, and each later request sends (false, n + 1) so its devices are
        /// appended. Example: with three pages, page 1 clears and fills, pages 2 and 3 append, and
        /// page 3 reports IsLastPage, which triggers the group request.
        /// </summary>
        private void PrvClientSocket_GetDevicesCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                //Set error code is Ok or not
                if (e.Result == Result.Ok)
                {
                    // The cast holds because every GetDevicesAsync call made by this window passes
                    // a Tuple<bool, int>, in Loaded and in the paging below.
                    Tuple<bool, int> userState = (Tuple<bool, int>)e.UserState;

                    if (userState.Item1)
                    {
                        // Created on first use; clearing and refilling keeps one list instance
                        // across reloads.
                        if (prvViewModel.Devices == null)
                            prvViewModel.Devices = new System.Collections.Generic.List<Device>();
                        prvViewModel.Devices.Clear();
                        prvViewModel.Devices.AddRange(e.Devices);
                    }
                    else
                    {
                        // Appending relies on the list that the first page created.
                        prvViewModel.Devices.AddRange(e.Devices);
                    }


                    // Groups are requested only once every device page is in, because the group
                    // callback attaches prvViewModel.Devices under the group nodes.
                    if (e.IsLastPage)
                    {
                        prvClientSocket.GetGroupAsync(App.Token, null, null, null, true);
                    }
                    else
                    {
                        // Asks for the next page with the other filters left null, tagging it
                        // (false, n + 1) so the next callback appends rather than clears.
                        prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, userState.Item2 + 1, new Tuple<bool, int>(false, userState.Item2 + 1));
                    }
                }
                else
                {
                    //Show error
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
            }
            else
            {
                //drop error
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
            // Runs after every page, including pages that are followed by another request.
            uxBusyIndicator.Hide();
        }

        //---------------------------------------------------------------------------------------
        private void PrvClientSocket_GetGroupCompleted(object sender, ClientSocketClass.GetGroupCompletedEventArgs e)
        {
            // Builds the selection tree once both devices and groups are loaded: an All root, the
            // group hierarchy beneath it, and each device as a leaf under its group.
            if (e.Error == null)
            {
                //Set error code is Ok or not
                if (e.ReturnedValue == Result.Ok)
                {
                    // A root labelled All sits above the converted group tree; its callback pushes
                    // its selection onto every device node.
                    ItemTreeEntity Tree = new ItemTreeEntity();
                    Tree.NameNode = Minolin.DeviceConsole.Resource.Properties.Resources.All;
                    Tree.CallFunctionWhenSeletedChange = AllDeviceSelectionChange;
                    // Converts the returned groups into nodes, following each group's SubGroups to
                    // build the nesting.
                    ObservableCollection<ItemTreeEntity> t = ItemTreeEntity.ConvertToItemTree(null, e.Groups, "SubGroups");
                    Tree.Childnode = t;

                    // Flat list of the same node objects, so the IDs that InitializeGroup fills in
                    // on the next line are visible to the device lookup below even though the list
                    // is built first.
                    ObservableCollection<ItemTreeEntity> treeList = ItemTreeEntity.GetTreeToList(t);
                    // Fills ID and name of each group node and sets its edit flag to Collapsed;
                    // that value is what later tells group nodes from device nodes, which get
                    // Visible.
                    ItemTreeEntity.ScanningItemTree(t, InitializeGroup);


                    foreach (Device device in prvViewModel.Devices)
                    {
                        // A device whose GroupID matches no group node is left out of the tree and
                        // so can neither be selected nor saved.
                        ItemTreeEntity parentGoup = treeList.FirstOrDefault(n => n.ObjectID == device.GroupID);
                        if (parentGoup != null)
                        {
                            if (parentGoup.Childnode == null)
                                parentGoup.Childnode = new ObservableCollection<ItemTreeEntity>();
                            ItemTreeEntity itemDevice = new ItemTreeEntity()
                            {
                                ObjectID = (int?)device.ID,
                                NameNode = device.Name,
                                ObjectTree = device,
                                Parentnode = parentGoup,
                                IsEditVisibel = Visibility.Visible
                            };

                            // In edit mode, devices whose ID is in the saved DeviceIDs start
                            // selected; in new mode every device starts with its default
                            // selection.
                            if (TemplateTransffer != null)
                            {
                                if (TemplateTransffer.DeviceIDs != null)
                                {
                                    if (TemplateTransffer.DeviceIDs.Any(n => n == itemDevice.ObjectID))
                                    {
                                        itemDevice.IsSelected = true;
                                    }
                                }
                            }
                            parentGoup.Childnode.Add(itemDevice);
                        }
                    }

                    // Groups is replaced with a collection holding only the All root, so its first
                    // item is that root, which the save handler reads to collect device IDs.
                    prvViewModel.Groups = new Solmevel.Presentation.ObservableCollection<ItemTreeEntity>();
                    prvViewModel.Groups.Add(Tree);

                }
                else
                {
                    //Show error
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.ReturnedValue), Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
            }
            else
            {
                //drop error
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
            uxBusyIndicator.Hide();
        }

        //---------------------------------------------------------------------------------------
        /// <summary>
        ///  windows load event
        /// </summary>
        /// <param name="sender">
        /// An object reference
        /// </param>
        /// <param name="e">
        /// An EventArgs class
        /// </param>
        private void AddEditTransferTemplateWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts device paging with page 1 tagged (true, 1), so the completion handler clears
            // any old list before adding.
            DataContext = prvViewModel;

            prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, 1,
                            new Tuple<bool, int>(true, 1));
        }
        #endregion
        //---------------------------------------------------------------------------------------
        #region Events Handlers
        //---------------------------------------------------------------------------------------
        /// <summary>
        ///  query sql servers
        /// </summary>
        /// <param name="sender">
        /// An object reference
        /// </param>
        /// <param name="e">
        /// An EventArgs class
        /// </param>
        private void uxQuerySqlServers_Click(object sender, RoutedEventArgs e)
        {
            // IsNotInProcess false plus the busy indicator mark a query in progress; both exits of
            // the queued work restore them on the UI thread.
            prvViewModel.SqlControleViewModel.IsNotInProcess = false;
            uxBusyIndicator.Show();

            ThreadPool.QueueUserWorkItem((n) =>
            {
                DataTable dataement;
                try
                {
                    // Network enumeration of SQL Server instances, run off the UI thread because
                    // the call blocks until the search finishes.
                    dataement = System.Data.Sql.SqlDataSourceEnumerator.Instance.GetDataSources();
                }
                catch (Exception)
                {
                    // A failed enumeration only restores the controls; no message is shown and the
                    // server list keeps its previous value.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        prvViewModel.SqlControleViewModel.IsNotInProcess = true;
                        uxBusyIndicator.Hide();
                    }));
                    return;
                }
                Dispatcher.BeginInvoke(new Action<DataTable>((t) =>
                {
                    // Each result row becomes one server entry; a DBNull instance name becomes
                    // null rather than an empty string.
                    prvViewModel.SqlControleViewModel.Servers = t.Rows.Cast<DataRow>().Select(m => new DatabaseServer
                    {
                        MachineName = m["ServerName"].ToString(),
                        InstanceName = Convert.IsDBNull(m["InstanceName"]) ? null : m["InstanceName"].ToString(),
                        Version = m["Version"].ToString(),
                    }).ToList();

                    prvViewModel.SqlControleViewModel.IsNotInProcess = true;
                    uxBusyIndicator.Hide();
                }), dataement);
            });
        }

        /// <summary>
        /// Copies the password box into the view model and shows one message per missing value:
        /// server, database, and user name when SQL authentication is chosen. It returns nothing,
        /// so each caller goes on with its query once the messages are dismissed, and several
        /// messages can appear in turn.
        /// </summary>
        private void Validate()
        {
            // PasswordBox.Password is not a bindable dependency property in WPF, so it is copied
            // across by hand here.
            prvViewModel.SqlControleViewModel.DatabasePassword = uxPasswordBox.Password;

            if (string.IsNullOrEmpty(prvViewModel.SqlControleViewModel.ServerName))
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_InvalidServerName);
            }

            if (string.IsNullOrEmpty(prvViewModel.SqlControleViewModel.DatabaseName))
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_InvalidDatabaseName);
            }

            if (!prvViewModel.SqlControleViewModel.IsWindowsAuthentication)
            {
                if (string.IsNullOrEmpty(prvViewModel.SqlControleViewModel.UserName))
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_InvalidUserName);
                }
            }
        }

        /// <summary>
        /// Rebuilds the connection string without its Password entry, for the connection-failure
        /// log lines in the three query methods.
        /// </summary>
        private static string GetConnectionStringForLog(SqlConnection connection)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connection.ConnectionString);
            builder.Remove("Password");
            return builder.ConnectionString;
        }

        /// <summary>
        ///  query databases
        /// </summary>
        /// <param name="sender">
        /// An object reference
        /// </param>
        /// <param name="e">
        /// An EventArgs class
        /// </param>
        private void uxQueryDatabasesButton_Click(object sender, RoutedEventArgs e)
        {
            // false stops after the database list; only the edit constructor passes true to go on
            // to tables.
            QueryDatabase(false);
        }
        //---------------------------------------------------------------------------------------
        /// <summary>
        ///  test database connection
        /// </summary>
        /// <param name="sender">
        /// An object reference
        /// </param>
        /// <param name="e">
        /// An EventArgs class
        /// </param>
        private void uxDatabaseConnectionTestButton_Click(object sender, RoutedEventArgs e)
        {
            // Validate runs on the UI thread first; its messages do not stop the connection
            // attempt below.
            Validate();

            ThreadPool.QueueUserWorkItem((n) =>
            {
                // Read on the worker thread, after Validate has copied the current password into
                // the view model.
                string conectionString = prvViewModel.SqlControleViewModel.GetConnectionString(false);
                SqlConnection connection = new SqlConnection(conectionString);
                try
                {
                    connection.Open();
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.ConnectedDatabase);
                    }), null);
                }
                catch
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.ConnotConnectedDatabase);
                    }), null);
                }
                finally
                {
                    // Close in finally releases the connection whether Open succeeded or threw.
                    connection.Close();
                }
            });
        }
        //---------------------------------------------------------------------------------------
        /// <summary>
        ///  query sql server tables
        /// </summary>
        /// <param name="sender">
        /// An object reference
        /// </param>
        /// <param name="e">
        /// An EventArgs class
        /// </param>
        private void uxQueryTablesButton_Click(object sender, RoutedEventArgs e)
        {
            // false leaves column loading to the TableName change handler instead of calling it
            // here.
            QuaryTable(false);
        }
        //---------------------------------------------------------------------------------------
        private void QueryTableNames(bool isQueryName)
        {
            // Despite its name, this loads the columns of the selected table; with no table
            // selected nothing is queued and the busy state is left as it was.
            Validate();
            if (!string.IsNullOrEmpty(prvViewModel.SqlControleViewModel.TableName))
            {
                prvViewModel.SqlControleViewModel.IsNotInProcess = false;
                uxBusyIndicator.Show();

                System.Threading.ThreadPool.QueueUserWorkItem((n) =>
                {
                    string conectionString = prvViewModel.SqlControleViewModel.GetConnectionString(false);
                    SqlConnection connection = new SqlConnection(conectionString);

                    try
                    {
                        connection.Open();
                    }
                    catch (Exception exp)
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            uxBusyIndicator.Hide();
                            ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.ConnotConnectedDatabase);
                            prvViewModel.SqlControleViewModel.IsNotInProcess = true;
                            prvViewModel.SqlControleViewModel.EnablePropertyChanged();
                        }));
                        // Logged on the worker thread after the UI reset has been queued; the
                        // logged connection string has its password removed.
                        Program.Logger.AddLog("Fail to connect to database (" + GetConnectionStringForLog(connection) + ") ", exp);
                        return;
                    }

                    List<Tuple<string, string>> tableNames = new List<Tuple<string, string>>();

                    if (connection.State == System.Data.ConnectionState.Open)
                    {
                        // Reads INFORMATION_SCHEMA.COLUMNS of the database the connection points
                        // at, with the table name passed as a parameter rather than spliced into
                        // the SQL text. Tables of that name in several schemas all contribute
                        // their columns.
                        SqlCommand cnn = new SqlCommand("select COLUMN_NAME,DATA_TYPE from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = @tableName", connection);
                        cnn.CommandType = CommandType.Text;
                        // TableName is read again on the worker thread and may have changed since
                        // the check above; an empty string stands in for null and matches no
                        // table.
                        cnn.Parameters.AddWithValue("@tableName", prvViewModel.SqlControleViewModel.TableName ?? string.Empty);
                        try
                        {
                            using (SqlDataReader dr = cnn.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    // Item1 is the column name and Item2 its type name as text,
                                    // for example ("Amount", "decimal").
                                    tableNames.Add(new Tuple<string, string>(dr["COLUMN_NAME"].ToString(), dr["DATA_TYPE"].ToString()));
                                }
                            }
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                uxBusyIndicator.Hide();

                                // A new collection replaces the old rows, so changing the table
                                // drops any mappings made for the previous one.
                                prvViewModel.TransferTemplates = new Solmevel.Presentation.ObservableCollection<AddEditTransferTemplateWindowDataView>();

                                foreach (Tuple<string, string> t in tableNames)
                                {
                                    // Each row gets its own copy of the date-time formats but
                                    // shares the single prvColumnNames list as its choices.
                                    prvViewModel.TransferTemplates.Add(new AddEditTransferTemplateWindowDataView()
                                    {
                                        FieldType = t.Item2,
                                        DestinationField = t.Item1,
                                        TheDesiredData = prvColumnNames,
                                        ConversionType = GlobalData.DateTimeFormatings.ToList()
                                    });
                                }

                                // A template exists to restore from in edit mode, or after a save
                                // attempt that failed its field check.
                                if (TemplateTransffer != null)
                                {
                                    try
                                    {
                                        foreach (FieldTransffer item in TemplateTransffer.TransferFields)
                                        {
                                            // A saved field that no longer exists in the table is
                                            // skipped, and the remaining saved fields are still
                                            // applied.
                                            AddEditTransferTemplateWindowDataView newItem = prvViewModel.TransferTemplates.FirstOrDefault(k => k.DestinationField == item.FieldName);
                                            if (newItem == null)
                                                continue;

                                            // Picks the choice whose ID equals the saved ColumnLog
                                            // value; when none matches, the row stays unmapped.
                                            newItem.SelectedDesiredData = newItem.TheDesiredData.FirstOrDefault(k => k.ID == (int)item.Data);

                                            if (!string.IsNullOrEmpty(item.Format))
                                            {
                                                newItem.ConvertTypeText = item.Format;
                                                // Brackets are added whenever the list holds at
                                                // least one entry other than the saved format; only
                                                // a null or empty list, or one whose every entry
                                                // equals the format, keeps it bare. Example: formats
                                                // {"yyyy/MM/dd", "HH:mm"} with saved "HH:mm" give
                                                // "[HH:mm]"; save strips the brackets again.
                                                if (newItem.ConversionType?.Any(ct => ct != item.Format) == true)
                                                {
                                                    newItem.ConvertTypeText = "[" + item.Format + "]";
                                                }
                                            }

                                            // Saved Direction true shows as 0 and false as 1; save
                                            // maps 0 back to true and any other value to false.
                                            newItem.DirectionOfFill = (byte)(item.Direction ? 0 : 1);

                                            newItem.CharacterFiller = item.FullChar;
                                            newItem.ConstData = item.ConstData;
                                            // A saved count of 0 shows as no value; save writes an
                                            // empty count back as 0, so the round trip is stable.
                                            newItem.NumberOfFixedcharacters = item.FullCharCount != 0 ? (byte?)item.FullCharCount : default;

                                            // Traffic and identification codes are stored once on
                                            // the template and shown on the row mapped to that log
                                            // column; if several rows map to it, each gets the
                                            // same codes.
                                            if (item.Data == ColumnLog.TrafficType)
                                            {
                                                newItem.TrafficTypeCodes = TemplateTransffer.TrafficTypeCodes;
                                            }

                                            if (item.Data == ColumnLog.IdentificationType)
                                            {
                                                newItem.IdentificationTypeCodes = TemplateTransffer.IdentificationTypeCodes;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // An exception here stops restoring the remaining fields,
                                        // but the column rows already built stay and the busy
                                        // state below is still reset.
                                        Program.Logger.AddLog("TemplateTransffer", ex);
                                    }
                                }

                                prvViewModel.SqlControleViewModel.IsNotInProcess = true;
                                // Only the end of the edit chain re-enables property change here;
                                // a plain table selection leaves it as it was.
                                if (isQueryName)
                                {
                                    prvViewModel.SqlControleViewModel.EnablePropertyChanged();
                                }
                            }));
                        }
                        catch (Exception ex)
                        {
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                uxBusyIndicator.Hide();
                                prvViewModel.SqlControleViewModel.IsNotInProcess = true;
                                // Every failure path re-enables property change, so the
                                // DisablePropertyChanged call in the edit constructor is matched
                                // even when the chain breaks off.
                                prvViewModel.SqlControleViewModel.EnablePropertyChanged();
                            }));
                            Program.Logger.AddLog("Getting Database list error", ex);
                            return;
                        }
                        finally
                        {
                            // Runs after both the success and the failure branch, closing the
                            // connection the worker opened.
                            connection.Close();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Loads the server's database list; with IsQueryTables true it goes on to QuaryTable(true)
        /// once the list is in, which is how the edit chain continues.
        /// </summary>
        private void QueryDatabase(bool IsQueryTables)
        {
            Validate();

            prvViewModel.SqlControleViewModel.IsNotInProcess = false;
            uxBusyIndicator.Show();

            System.Threading.ThreadPool.QueueUserWorkItem((n) =>
            {
                string conectionString = prvViewModel.SqlControleViewModel.GetConnectionString(true);
                SqlConnection connection = new SqlConnection(conectionString);

                try
                {
                    connection.Open();
                }
                catch (Exception exp)
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        uxBusyIndicator.Hide();
                        ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.ConnotConnectedDatabase);
                        prvViewModel.SqlControleViewModel.IsNotInProcess = true;
                        prvViewModel.SqlControleViewModel.EnablePropertyChanged();
                    }));
                    Program.Logger.AddLog("Fail to connect to database (" + GetConnectionStringForLog(connection) + ") ", exp);
                    return;
                }

                List<string> databases = new List<string>();

                if (connection.State == System.Data.ConnectionState.Open)
                {
                    // sp_databases returns one row per database with a DATABASE_NAME column, read
                    // below into a plain list of names.
                    SqlCommand cnn = new SqlCommand("sp_databases", connection);
                    cnn.CommandType = CommandType.StoredProcedure;
                    try
                    {
                        using (SqlDataReader dr = cnn.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                databases.Add(dr["DATABASE_NAME"].ToString());
                            }
                        }
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            uxBusyIndicator.Hide();

                            prvViewModel.SqlControleViewModel.Databases = databases.ToArray();
                            // reset selcted database to invoke table quary
                            string dbName = prvViewModel.SqlControleViewModel.DatabaseName;
                            prvViewModel.SqlControleViewModel.DatabaseName = null;
                            prvViewModel.SqlControleViewModel.DatabaseName = dbName;

                            prvViewModel.SqlControleViewModel.IsNotInProcess = true;

                            // Tables are loaded automatically only in the edit chain; the Query
                            // Databases button leaves that to the user.
                            if (IsQueryTables)
                            {
                                QuaryTable(true);
                            }
                        }));
                    }
                    catch (Exception ex)
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            uxBusyIndicator.Hide();
                            prvViewModel.SqlControleViewModel.IsNotInProcess = true;
                            prvViewModel.SqlControleViewModel.EnablePropertyChanged();
                        }));
                        Program.Logger.AddLog("Getting Database list error", ex);
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            });
        }
        /// <summary>
        /// Lists the tables of the selected database from its sys.tables; with IsQuaryTableName
        /// true it then calls QueryTableNames(true) to load the selected table's columns and end
        /// the edit chain. With no database selected it only resets the busy state and property
        /// change.
        /// </summary>
        private void QuaryTable(bool IsQuaryTableName)
        {
            Validate();

            prvViewModel.SqlControleViewModel.IsNotInProcess = false;
            uxBusyIndicator.Show();

            if (!string.IsNullOrEmpty(prvViewModel.SqlControleViewModel.DatabaseName))
            {
                System.Threading.ThreadPool.QueueUserWorkItem((n) =>
                {
                    string conectionString = prvViewModel.SqlControleViewModel.GetConnectionString(true);
                    SqlConnection connection = new SqlConnection(conectionString);

                    try
                    {
                        connection.Open();
                    }
                    catch (Exception exp)
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            uxBusyIndicator.Hide();
                            ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.ConnotConnectedDatabase);
                            prvViewModel.SqlControleViewModel.IsNotInProcess = true;
                            prvViewModel.SqlControleViewModel.EnablePropertyChanged();
                        }));
                        Program.Logger.AddLog("Fail to connect to database (" + GetConnectionStringForLog(connection) + ") ", exp);
                        return;
                    }

                    List<string> tableNames = new List<string>();

                    if (connection.State == System.Data.ConnectionState.Open)
                    {
                        // A database name cannot be a query parameter, so it is bracket-quoted
                        // with each ] doubled; for example "Sales]Db" becomes
                        // [Sales]]Db].sys.Tables, keeping the whole name one identifier. Only bare
                        // names are read, so same-named tables in two schemas appear twice.
                        SqlCommand cnn = new SqlCommand("SELECT name FROM [" + (prvViewModel.SqlControleViewModel.DatabaseName ?? string.Empty).Replace("]", "]]") + "].sys.Tables;", connection);
                        cnn.CommandType = CommandType.Text;
                        try
                        {
                            using (SqlDataReader dr = cnn.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    tableNames.Add(dr["name"].ToString());
                                }
                            }
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                uxBusyIndicator.Hide();

                                prvViewModel.SqlControleViewModel.TableNames = tableNames.ToArray();
                                // reset selected table to invoke column query
                                string dbName = prvViewModel.SqlControleViewModel.TableName;
                                prvViewModel.SqlControleViewModel.TableName = null;
                                prvViewModel.SqlControleViewModel.TableName = dbName;

                                prvViewModel.SqlControleViewModel.IsNotInProcess = true;

                                // In the edit chain the columns are loaded directly rather than
                                // through the TableName change handler.
                                if (IsQuaryTableName)
                                {
                                    QueryTableNames(true);
                                }
                            }));
                        }
                        catch (Exception ex)
                        {
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                uxBusyIndicator.Hide();
                                prvViewModel.SqlControleViewModel.IsNotInProcess = true;
                                prvViewModel.SqlControleViewModel.EnablePropertyChanged();
                            }));
                            Program.Logger.AddLog("Getting Database list error", ex);
                            return;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                });
            }
            else
            {
                // Re-enabling property change here too means an edit template without a database
                // name still ends the chain cleanly.
                uxBusyIndicator.Hide();
                prvViewModel.SqlControleViewModel.IsNotInProcess = true;
                prvViewModel.SqlControleViewModel.EnablePropertyChanged();
            }
        }

        /// <summary>
        /// Maps a DATA_TYPE name from the column query to the SqlDbType saved with each field. Most
        /// names match an enum member ignoring case, e.g. "nvarchar" gives NVarChar and "datetime2"
        /// gives DateTime2; three names that differ are mapped by hand, and anything else, null
        /// included, falls back to Udt, e.g. "geography".
        /// </summary>
        private static SqlDbType GetSqlDbType(string fieldType)
        {
            // Enum.TryParse also accepts numeric text, so a type name made only of digits would
            // map to the member with that value.
            if (Enum.TryParse(fieldType, true, out SqlDbType type))
                return type;
            switch (fieldType?.ToLowerInvariant())
            {
                case "numeric": return SqlDbType.Decimal;
                case "sql_variant": return SqlDbType.Variant;
                case "rowversion": return SqlDbType.Timestamp;
                default: return SqlDbType.Udt;
            }
        }
        /// <summary>
        /// Init Group Data view
        /// </summary>
        /// <param name="objectvalue">Object value</param>
        /// <param name="item">View item</param>
        private void InitializeGroup(object objectvalue, ItemTreeEntity item)
        {
            // ScanningItemTree passes each group's object here, and the cast assumes it is a
            // Group. Collapsed marks the node as a group, which keeps it out of the All toggle and
            // out of the saved device IDs.
            Group dvalue = (Group)objectvalue;
            item.ObjectID = dvalue.ID;
            item.NameNode = dvalue.Name;
            item.IsEditVisibel = Visibility.Collapsed;
        }

        /// <summary>
        /// Called through the root node's CallFunctionWhenSeletedChange with item as the All node;
        /// it flattens the whole tree and copies the root's IsSelected, null included, onto every
        /// device node while leaving group nodes alone.
        /// </summary>
        private void AllDeviceSelectionChange(object objectvalue, ItemTreeEntity item)
        {
            ObservableCollection<ItemTreeEntity> treeList = ItemTreeEntity.GetTreeToList(prvViewModel.Groups);

            foreach (ItemTreeEntity it in treeList)
            {
                if (it.IsEditVisibel == Visibility.Visible)
                {
                    it.IsSelected = item.IsSelected;
                }
            }
        }
        //------------------------------------------------------------------------------------------
        /// <summary>
        /// save device transfer profile template
        /// </summary>
        /// <param name="sender">
        /// An object reference
        /// </param>
        /// <param name="e">
        /// An EventArgs class
        /// </param>
        private void uxSaveButton_Click(object sender, RoutedEventArgs e)
        {
            // TransferTemplates stays null until a table's columns have been loaded, so saving
            // before that only shows Err_CompleteData.
            if (prvViewModel.TransferTemplates != null)
            {
                // create transfer device profiles template
                TemplateTransffer = new TransfferTemplate();
                // The property now holds a fresh object even in edit mode, set before the field
                // check below, so a failed save leaves this partial template in place for the next
                // column load to restore from.
                TemplateTransffer.TempalateName = prvViewModel.TemplateName;
                TemplateTransffer.ServerName = prvViewModel.SqlControleViewModel.ServerName;
                TemplateTransffer.DataBaseName = prvViewModel.SqlControleViewModel.DatabaseName;
                TemplateTransffer.TableName = prvViewModel.SqlControleViewModel.TableName;
                TemplateTransffer.UserName = prvViewModel.SqlControleViewModel.UserName;
                // DatabasePassword is refreshed from the password box only by Validate, which runs
                // at the start of each query or connection test.
                TemplateTransffer.Password = prvViewModel.SqlControleViewModel.DatabasePassword;
                TemplateTransffer.IsAuthenticate = prvViewModel.SqlControleViewModel.IsWindowsAuthentication;
                TemplateTransffer.AllTraffics = prvViewModel.AllTraffics;
                // Codes come from the first row that has any, whichever log column that row is
                // mapped to; with none, the template gets null.
                var identificationTransferFieldTransfer = prvViewModel.TransferTemplates.FirstOrDefault(n => n.IdentificationTypeCodes != null);
                TemplateTransffer.IdentificationTypeCodes = identificationTransferFieldTransfer != null ? identificationTransferFieldTransfer.IdentificationTypeCodes : default;
                var trafficTypeTransferFieldTransfer = prvViewModel.TransferTemplates.FirstOrDefault(n => n.TrafficTypeCodes != null);
                TemplateTransffer.TrafficTypeCodes = trafficTypeTransferFieldTransfer != null ? trafficTypeTransferFieldTransfer.TrafficTypeCodes : default;
                // Only rows with a chosen pair whose ID is above zero become saved fields. Format
                // prefers a picked conversion type; otherwise the typed text has its brackets
                // turned to spaces and is trimmed, e.g. "[HH:mm]" becomes "HH:mm".
                TemplateTransffer.TransferFields = prvViewModel.TransferTemplates.Where(n => n.SelectedDesiredData != null && n.SelectedDesiredData.ID > 0).Select(n =>
                new FieldTransffer
                {
                    Data = (ColumnLog)n.SelectedDesiredData.ID,
                    Direction = n.DirectionOfFill == 0,
                    FieldName = n.DestinationField,
                    FullChar = n.CharacterFiller,
                    FullCharCount = n.NumberOfFixedcharacters.HasValue ? n.NumberOfFixedcharacters.Value : (byte)0,
                    Format = n.SelectedConvertType != null ? n.SelectedConvertType : n.ConvertTypeText?.Replace('[', ' ').Replace(']', ' ').Trim(),
                    ConstData = n.ConstData,
                    Type = GetSqlDbType(n.FieldType)
                }
                ).ToList();
                // At least one mapped field is required; otherwise Err_SelectJustOneItem is shown
                // and the dialog stays open.
                if (TemplateTransffer.TransferFields.Count > 0)
                {
                    //find selected devices
                    ObservableCollection<ItemTreeEntity> treeList = ItemTreeEntity.GetTreeToList(prvViewModel.Groups.First().Childnode);

                    // Every device node in the list whose IsSelected is true adds its ObjectID; an
                    // unset (null) state counts as not selected.
                    TemplateTransffer.DeviceIDs = treeList.Where(n => n.IsEditVisibel == Visibility.Visible && n.IsSelected.HasValue && n.IsSelected.Value).Select(n => n.ObjectID.Value).ToList();

                    // Device IDs are collected from the children of the All root, the first item
                    // of Groups, before this point. Setting DialogResult closes a window shown
                    // with ShowDialog, which then returns true so the caller can read
                    // TemplateTransffer.
                    DialogResult = true;
                }
                else
                {
                    Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectJustOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
            }
            else
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_CompleteData, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }
        //------------------------------------------------------------------------------------------
        /// <summary>
        /// close windows
        /// </summary>
        /// <param name="sender">
        /// An object reference
        /// </param>
        /// <param name="e">
        /// An EventArgs class
        /// </param>
        private void uxCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes the dialog with false; TemplateTransffer keeps whatever it last held, which
            // in edit mode is the passed template unless a save attempt replaced it.
            DialogResult = false;
        }

        #endregion
        //---------------------------------------------------------------------------------------
    }
}
