/*
 * Runs the traffic import window: it loads the device list page by page, turns a chosen file into
 * rows with ConvertTraffic and the shared ImportTrafficFormatIni settings, and sends the selected
 * rows to the service. File parsing runs on a thread-pool thread and hands its rows back through
 * the Dispatcher. Service calls are asynchronous and are answered through completion events wired
 * in the constructor. While an import request is out, a one-second timer polls task progress into
 * the busy indicator, and the timer stops when the import completes.
 */
using Solmevel;
using Solmevel.Presentation;
using Minolin.Presentation.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ResourcePack = Minolin.DeviceConsole.Resource.Properties.Resources;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// IsButtonOpenEnable has no stored value and is computed from SelectedDevice; the attribute
    /// names the two properties together.
    /// </summary>
    [Dependency(nameof(ImportTrafficWindowViewModel.IsButtonOpenEnable), nameof(ImportTrafficWindowViewModel.SelectedDevice))]
    public class ImportTrafficWindowViewModel : SpecialDataEntity<ExtraTrafficDateView>
    {
        /// <summary>
        /// Devices starts empty because the device handler appends each page with AddRange;
        /// ByFormat starts true, and it must be true for uxImportProcess to act.
        /// </summary>
        public ImportTrafficWindowViewModel()
        {
            Devices = new List<ClientSocket.Device>();
            ByFormat = true;
        }

        public List<ClientSocket.Device> Devices
        {
            get { return GetValue<List<ClientSocket.Device>>(); }
            set { SetValue(value); }
        }

        public ClientSocket.Device SelectedDevice
        {
            get { return GetValue<ClientSocket.Device>(); }
            set { SetValue(value); }
        }

        public string FileAddress
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public bool IsButtonOpenEnable
        {
            get { return SelectedDevice != null; }
        }

        public int TotalRecord
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public bool ByFormat
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
    }

    /// <summary>
    /// One grid row: Original is the Traffic object sent to the service, and Description receives
    /// that row's result message after the import.
    /// </summary>
    public class ExtraTrafficDateView : TrafficDateView
    {
        public ClientSocket.Traffic Original
        {
            get;
            set;
        }

        public string Description
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
    }

    /// <summary>
    /// ImportTrafficWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ImportTrafficWindow
    {
        #region Field(s)

        private const int PartSize = 1048576;
        private ClientSocket.ClientSocketClass prvClientSocket;
        private ImportTrafficWindowViewModel prvViewModel;
        private string[] prvTrafficTypes;
        private System.Windows.Threading.DispatcherTimer prvTimer;

        #endregion

        #region Constructor
        /// <summary>
        /// The timer gets a one-second interval here but stays off; only uxTransferButton_Click
        /// turns it on.
        /// </summary>
        public ImportTrafficWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocket.ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvViewModel = new ImportTrafficWindowViewModel();
            prvViewModel.SubItems = new Solmevel.Presentation.ObservableCollection<ExtraTrafficDateView>();
            prvClientSocket.GetDevicesCompleted += PrvClientSocket_GetDevicesCompleted;
            prvClientSocket.ImportTrafficsCompleted += PrvClientSocket_ImportTrafficsCompleted;
            prvClientSocket.GetProgressTaskCompleted += PrvClientSocket_GetProgressTaskCompleted;
            // Handlers are attached before this first call so its completion is handled. Both
            // trailing arguments are 1, and the handler treats the last one as the page just
            // fetched (UserState).
            prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, 1, 1);
            uxBusyIndicator.Show();
            prvTrafficTypes = ResourcePack.TrafficTypes.Split('/');
            prvTimer = new System.Windows.Threading.DispatcherTimer();
            prvTimer.Tick += PrvTimer_Tick;
            prvTimer.Interval = new System.TimeSpan(0, 0, 1);
            DataContext = prvViewModel;
        }

        /// <summary>
        /// Pages are fetched in turn: if page 1 is neither marked last nor empty, page 2 is
        /// requested with UserState 2, and so on. Each returned page is appended, the last one
        /// included. An error or a non-Done result shows a message and ends the paging.
        /// </summary>
        private void PrvClientSocket_GetDevicesCompleted(object sender, ClientSocket.ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Done)
                {
                    if (!(e.IsLastPage || e.Devices.Count == 0))
                    {
                        prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, (int)e.UserState + 1, (int)e.UserState + 1);
                        uxBusyIndicator.Show();
                    }
                    prvViewModel.Devices.AddRange(e.Devices);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), ResourcePack.Error, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, ResourcePack.Err_ConnectinonError, ResourcePack.Error, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Errors and non-Done results are ignored, so a failed poll leaves the shown progress as
        /// it was until the next tick.
        /// </summary>
        private void PrvClientSocket_GetProgressTaskCompleted(object sender, ClientSocket.ClientSocketClass.ProgressTaskEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Done)
                {
                    if (e.Progress != null)
                    {
                        // Only the entry with MethodID 1401 is used; when none matches, progress
                        // shows 0.
                        ClientSocket.ProgressWork lvProgressWork = e.Progress.FirstOrDefault(n => n.MethodID == 1401);
                        uxBusyIndicator.Progress = (byte)(lvProgressWork?.Percent ?? 0);
                    }
                }
            }
        }

        private void PrvTimer_Tick(object sender, System.EventArgs e)
        {
            prvClientSocket.GetProgressTaskAsync(App.Token, null);
        }

        /// <summary>
        /// Results are matched to rows by position: the i-th result goes to the i-th selected row,
        /// the order in which uxTransferButton_Click sent them. This holds only if the selection
        /// does not change while the request is out.
        /// </summary>
        private void PrvClientSocket_ImportTrafficsCompleted(object sender, ClientSocket.ClientSocketClass.ImportTrafficsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Done)
                {
                    List<ExtraTrafficDateView> lvImports = prvViewModel.SubItems.Where(n => n.IsSelected).ToList();
                    // Bounded by both counts: with 5 selected rows and 3 results, rows 4 and 5
                    // keep their old Description, and any extra results are ignored.
                    for (int i = 0; i < lvImports.Count && i < e.Results.Count; i++)
                    {
                        lvImports[i].Description = Helper.GetMessage(e.Results[i]);
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), ResourcePack.Error, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, ResourcePack.Err_ConnectinonError, ResourcePack.Error, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
            }
            // Progress polling stops whatever the outcome.
            prvTimer.IsEnabled = false;
            uxBusyIndicator.Hide();
        }
        #endregion

        private void uxOpenFileLog(object sender, System.Windows.RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog lvFileDialog = new Microsoft.Win32.OpenFileDialog();
            lvFileDialog.RestoreDirectory = true;
            // A cancelled or closed dialog leaves the earlier FileAddress in place.
            if (lvFileDialog.ShowDialog() == true)
            {
                prvViewModel.FileAddress = lvFileDialog.FileName;
            }
        }

        private void uxTransferButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only the Traffic objects of the selected rows are sent, in grid order.
            List<ClientSocket.Traffic> lvList = prvViewModel.SubItems.Where(n => n.IsSelected).Select(n => n.Original).ToList();
            if (lvList.Count > 0)
            {
                prvClientSocket.ImportTrafficsAsync(App.Token, lvList, null);
                uxBusyIndicator.Show();
                // Polling starts with the request; PrvClientSocket_ImportTrafficsCompleted turns
                // it off.
                prvTimer.IsEnabled = true;
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, ResourcePack.Err_SelectOneItem);
            }
        }

        private void uxCancleButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog.
            DialogResult = false;
        }

        private void uxImportFormatOpen(object sender, System.Windows.RoutedEventArgs e)
        {
            new ImportTrafficFormatWindow().ShowDialog();
        }

        /// <summary>
        /// Does nothing when no file is chosen or ByFormat is false. Otherwise parsing runs off the
        /// UI thread, and the view model is only changed through Dispatcher.Invoke.
        /// </summary>
        private void uxImportProcess(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(prvViewModel.FileAddress))
            {
                if (prvViewModel.ByFormat)
                {
                    uxBusyIndicator.Show();
                    // The path is passed as the work item's state, so the worker uses the path as
                    // it was when the button was pressed.
                    System.Threading.ThreadPool.QueueUserWorkItem(n =>
                    {
                        try
                        {
                            ConvertTraffic lvConvert = new ConvertTraffic((string)n);
                            lvConvert.RecordSeparatorTypeItem = ImportTrafficFormatIni.Instance.RecordSeparatorTypeItem;
                            lvConvert.FieldSeparatorTypeItem = ImportTrafficFormatIni.Instance.FieldSeparatorTypeItem;
                            lvConvert.DateFormatItem = ImportTrafficFormatIni.Instance.DateFormatItem;
                            lvConvert.TimeFormatItem = ImportTrafficFormatIni.Instance.TimeFormatItem;
                            lvConvert.IsGregorian = ImportTrafficFormatIni.Instance.IsGregorian;
                            lvConvert.Fields = ImportTrafficFormatIni.Instance.Fields;
                            lvConvert.ImportIdentificationTypes = ImportTrafficFormatIni.Instance.ImportIdentificationTypes;
                            lvConvert.ImportTrafficTypes = ImportTrafficFormatIni.Instance.ImportTrafficTypes;
                            List<ExtraTrafficDateView> lvResult = lvConvert.Convert();
                            // Keeps the first row for each PersonnelCode, Date and Time triple.
                            // For example, three rows for one code at the same date and time leave
                            // one, while a row for that code at another time is kept. Each check
                            // scans the kept list, so the work grows with the square of the row
                            // count.
                            List<ExtraTrafficDateView> lvDubplex = new List<ExtraTrafficDateView>();
                            foreach (ExtraTrafficDateView item in lvResult)
                            {
                                if (!lvDubplex.Any(SP => SP.PersonnelCode == item.PersonnelCode && SP.Date == item.Date && SP.Time == item.Time))
                                {
                                    lvDubplex.Add(item);
                                }
                            }
                            // Each kept row and its Original get the selected device; with no
                            // device chosen, these values are null.
                            foreach (ExtraTrafficDateView item in lvDubplex)
                            {
                                item.DeviceID = prvViewModel.SelectedDevice?.ID;
                                item.DeviceName = prvViewModel.SelectedDevice?.Name;
                                item.Original.DeviceID = prvViewModel.SelectedDevice?.ID;
                            }
                            // SubItems is bound to the grid, so it is replaced on the UI thread.
                            // Clearing it first drops the rows of an earlier file, and setting
                            // Progress to null removes a value left over from an earlier import.
                            Dispatcher.Invoke(new System.Action(() =>
                            {
                                prvViewModel.SubItems.Clear();
                                prvViewModel.SubItems.AddRange(lvDubplex);
                                uxBusyIndicator.Progress = null;
                                uxBusyIndicator.Hide();
                            }));
                        }
                        catch (System.Exception ex)
                        {
                            // A parse failure empties the grid, so no rows of an earlier file
                            // stay to be imported, and is shown to the user.
                            Program.Logger.AddLog("File Open Exception", ex, LoggingLevel.Error);
                            Dispatcher.Invoke(new System.Action(() =>
                            {
                                prvViewModel.SubItems.Clear();
                                uxBusyIndicator.Hide();
                                ExMessageBoxWpf.ShowMessageBox(this, ResourcePack.Err_InvalidData, ResourcePack.Error, Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error);
                            }));
                        }
                    }, prvViewModel.FileAddress);
                }
            }
        }
    }
}
