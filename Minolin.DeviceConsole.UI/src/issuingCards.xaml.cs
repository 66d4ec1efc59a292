/*
 * Lets an operator write employees' fingerprint templates onto smart cards through locally loaded
 * card-writer plug-ins. The window asks a socket service for the card pattern, whose sector keys
 * are kept for writing, and then for each employee in turn. Once both an employee and a plug-in
 * are set, the ViewModel extracts that employee's templates into ten Finger slots and lists the
 * plug-in's devices. The operator toggles slots that hold a template, and the chosen templates are
 * written on a worker thread with the outcome shown back on the UI thread. Next steps through the
 * filtered employee list one request at a time.
 */
namespace Minolin.DeviceConsole.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using ClientSocket;
    using Solmevel.Presentation;
    using Solmevel.PlugInManagement;
    using Solmevel.Presentation.Controls;
    using PlugIn;
    using Minolin.Presentation.Controls;

    /// <summary>
    /// Interaction logic for issuingCards.xaml
    /// </summary>
    public partial class IssuingCards : Window
    {
        /// <summary>
        /// Bound as DataContext; it holds the employee list, finger slots, keys and the plug-in and
        /// device choices that every handler reads.
        /// </summary>
        private  ViewModel prvViewModel;
        /// <summary>
        /// Service client whose completion events drive the card pattern and employee loading; one
        /// instance serves the whole window.
        /// </summary>
        private readonly ClientSocketClass prvClientSocket;
        private LocalWriteCardFingerPlugInFactory prvFactory;
        /// <summary>
        /// Set when any loaded plug-in reports at least one attached device; Loaded closes the
        /// window when it stays false.
        /// </summary>
        private bool prvFindDevice;

        /// <summary>
        /// Handlers are attached before the request starts, so the card pattern reply is caught;
        /// the busy indicator stays up until that reply hides it.
        /// </summary>
        public IssuingCards()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocket.ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvViewModel = new ViewModel();
            DataContext = prvViewModel;
            prvClientSocket.GetCardPatternCompleted += PrvClientSocket_GetCardPatternCompleted;
            prvClientSocket.GetEmployeeCompleted += PrvClientSocket_GetEmployeeCompleted;
            prvClientSocket.GetCardPatternAsync(App.Token);
            uxBusyIndicator.Show();
        }

        /// <summary>
        /// Stores the card pattern's sector keys, which WriteCard later needs, and hides the busy
        /// indicator on every path; a service-level failure shows its mapped message, a transport
        /// error shows a connection error.
        /// </summary>
        private void PrvClientSocket_GetCardPatternCompleted(object sender, ClientSocket.ClientSocketClass.GetCardPatternCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Succeed)
                {
                    // Each sector becomes one SmartCardKey carrying its key type and value, in
                    // sector order.
                    prvViewModel.Keys = e.CardPattern.Sectors.Select(n => new PlugIn.SmartCardKey () { KeyType = n.KeyType, Value =n.KeyValue}).ToList();
                    uxBusyIndicator.Hide();
                }
                else
                {
                    uxBusyIndicator.Hide();
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Used with an employee list: it runs the parameterless constructor first, so the
        /// ViewModel and socket exist before they are filled here.
        /// </summary>
        public IssuingCards(List<Employee> employees): this()
        {
            // Only employees with at least one fingerprint identification are kept; a null
            // IdentificationInfos drops the employee rather than failing.
            prvViewModel.Employees = employees.Where(n => n.IdentificationInfos != null && n.IdentificationInfos.Any(s => s.IdentificationTypeID == DeviceIdentificationType.Fingerprint)).ToList();
            prvFactory = new LocalWriteCardFingerPlugInFactory(AppDomain.CurrentDomain.BaseDirectory + "PlugIn");
            // Plug-ins are queried before GetPlugIns returns them; each is then instantiated,
            // listed by its description and asked for its devices.
            prvFactory.QueryPlugIns();
            var plugIns = prvFactory.GetPlugIns();
            foreach (var item in plugIns)
            {
                var plugIn = prvFactory.CreatePlugInInstance(item);
                prvViewModel.PlugIns.Add(new PlugInViewModel () { PlugInName = plugIn.Description, PlugIn = plugIn });
                List<LocalDeviceKey> localDeviceKeys;
                plugIn.QueryDevices(out localDeviceKeys);
                if (localDeviceKeys.Count > 0)
                {
                    prvFindDevice = true;
                }
            }

            // Checks that may close the window wait for Loaded.
            this.Loaded += IssuingCards_Loaded;
        }

        /// <summary>
        /// Closes at once when no employee has a fingerprint or no device was found; otherwise asks
        /// the service for the first employee, whose reply sets Employee.
        /// </summary>
        private void IssuingCards_Loaded(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.Employees.Count == 0)
            {
                this.Close();
                return;
            }

            prvViewModel.IsNextEnable = true;
            if (!prvFindDevice)
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_DeviceNotConnected);
                Close();
            }
            else
            {
                prvClientSocket.GetEmployeeAsync(App.Token, prvViewModel.Employees.First().ID);
                uxBusyIndicator.Show();
                // A sole plug-in is chosen automatically, so the ViewModel fills the finger slots
                // once the employee reply arrives, whichever of the two is set last.
                if (prvViewModel.PlugIns.Count == 1)
                {
                    prvViewModel.SelectedPlugIn = prvViewModel.PlugIns.First();
                }
            }
        }

        /// <summary>
        /// Setting Employee here, together with a selected plug-in, is what makes the ViewModel
        /// reload finger slots and devices; the busy indicator is hidden whatever the outcome.
        /// </summary>
        private void PrvClientSocket_GetEmployeeCompleted(object sender, ClientSocket.ClientSocketClass.GetEmployeeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Succeed)
                {
                    prvViewModel.Employee = e.Employee;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }

            uxBusyIndicator.Hide();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var border = (Border)sender;
            // Clicks do nothing to the slots until a device is chosen; without one, the user is
            // told to select a device first.
            if (border != null && border.Tag != null && prvViewModel.SelectedDevice != null)
            {
                // Tag holds a 1-based finger number: a Tag of 3 addresses Fingers[2].
                byte index = Convert.ToByte(border.Tag);
                // Only slots holding a template can be toggled between selected and not selected.
                if (prvViewModel.Fingers[index - 1].Template != null)
                {
                    if (prvViewModel.Fingers[index - 1].Selected == Visibility.Collapsed)
                    {
                        prvViewModel.Fingers[index - 1].Selected = Visibility.Visible;
                    }
                    else
                    {
                        prvViewModel.Fingers[index - 1].Selected = Visibility.Collapsed;
                    }
                }

                // Recounts enabled slots whose Selected equals this window's own Visibility value.
                prvViewModel.NumberOfSelected = prvViewModel.Fingers.Where(s => s.IsEnable && s.Selected == this.Visibility).Count();
            }
            else
            {
                if (prvViewModel.SelectedDevice == null)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectDevice, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                }
            }
        }

        /// <summary>
        /// Gathers the templates of the selected slots in slot order; with slots 1 and 4 selected,
        /// templates holds two arrays, the one from Fingers[0] first.
        /// </summary>
        private void uxIssuingCards_Click(object sender, RoutedEventArgs e)
        {
            var fingers = prvViewModel.Fingers.Where(n => n.Selected == Visibility.Visible).ToList();
            var templates = new byte[fingers.Count][];
            int i = 0;
            foreach (var item in fingers)
            {
                templates[i] = item.Template;
                i++;
            }
            uxBusyIndicator.Show();
            // WriteCard runs on a pool thread so the window keeps responding; the message and
            // hiding the busy indicator go through the Dispatcher because WPF elements can only be
            // touched on their own thread.
            ThreadPool.QueueUserWorkItem(n =>
            {
                // The card is written with the selected plug-in and device, the employee's Code,
                // the card pattern keys and the gathered templates.
                var result = prvViewModel.SelectedPlugIn.PlugIn.WriteCard(prvViewModel.SelectedDevice.LocalDevice, (int)prvViewModel.Employee.Code, prvViewModel.Keys, templates);
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (result == PlugIn.Result.Succeed)
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_Succeed);
                    }
                    else
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_Failed);
                    }

                    uxBusyIndicator.Hide();
                }));
            });
        }

        /// <summary>
        /// Locates the current employee by ID and requests the next one; the reply replaces
        /// Employee and so reloads the slots.
        /// </summary>
        private void uxNext_click(object sender, RoutedEventArgs e)
        {
            var currentEmployee = prvViewModel.Employees.Where(n => n.ID == prvViewModel.Employee.ID).First();
            int index = prvViewModel.Employees.IndexOf(currentEmployee);
            if (index + 1 < prvViewModel.Employees.Count)
            {
                prvClientSocket.GetEmployeeAsync(App.Token, prvViewModel.Employees[index + 1].ID);
                // Disables Next when the employee just requested is the last: with three employees
                // and the current at index 1, index 2 is requested and 1 + 2 equals 3. With a
                // single employee Next stays enabled but finds no next one.
                if (index + 2 == prvViewModel.Employees.Count)
                {
                    prvViewModel.IsNextEnable = false;
                }
            }
        }

        private void UxCancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }

    /// <summary>
    /// The Dependency attributes pair each computed enable flag with the collection it is derived
    /// from.
    /// </summary>
    [Dependency(nameof(ViewModel.IsPlugInEnable), nameof(ViewModel.PlugIns))]
    [Dependency(nameof(ViewModel.IsDeviceEnable), nameof(ViewModel.Devices))]
    public class ViewModel : PresentationEntity
    {
        /// <summary>
        /// Ten fixed finger slots: slot j receives template j from ExtractFinger and is clicked
        /// through a Border whose Tag is j + 1.
        /// </summary>
        public ViewModel()
        {
            PlugIns = new ObservableCollection<PlugInViewModel>();
            Devices = new ObservableCollection<PlugInDevice>();
            Fingers = new List<Finger>();
            Fingers.Add(new Finger());
            Fingers.Add(new Finger());
            Fingers.Add(new Finger());
            Fingers.Add(new Finger());
            Fingers.Add(new Finger());
            Fingers.Add(new Finger());
            Fingers.Add(new Finger());
            Fingers.Add(new Finger());
            Fingers.Add(new Finger());
            Fingers.Add(new Finger());
        }

        /// <summary>
        /// Sector keys from the card pattern, passed unchanged to WriteCard.
        /// </summary>
        public List<PlugIn.SmartCardKey> Keys { get; set; }
        public List<Employee> Employees { get; set; }

        public Employee Employee
        {
            get { return GetValue<Employee>(); }
            set { SetValue(value); }
        }

        public string EmployeeFullName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Number of slots that received a template for the current employee.
        /// </summary>
        public int MaximumSelectable
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public int NumberOfSelected
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public List<Finger> Fingers
        {
            get { return GetValue<List<Finger>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<PlugInViewModel> PlugIns
        {
            get { return GetValue<ObservableCollection<PlugInViewModel>>(); }
            set { SetValue(value); }

        }

        public ObservableCollection<PlugInDevice> Devices
        {
            get { return GetValue<ObservableCollection<PlugInDevice>>(); }
            set { SetValue(value); }
        }

        public bool IsPlugInEnable
        {
            get
            {
                // A choice is only offered with more than one plug-in; a single one is selected
                // automatically by the window.
                return PlugIns.Count > 1;
            }
        }
        public bool IsDeviceEnable
        {
            get
            {
                // Likewise for devices; a sole device is selected in OnPropertyChanged.
                return Devices.Count > 1;
            }
        }

        public bool IsNextEnable
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public PlugInViewModel SelectedPlugIn
        {
            get { return GetValue<PlugInViewModel>(); }
            set { SetValue(value); }
        }

        public PlugInDevice SelectedDevice
        {
            get { return GetValue<PlugInDevice>(); }
            set { SetValue(value); }
        }



        /// <summary>
        /// Rebuilds slots and device list whenever SelectedPlugIn or Employee changes and both are
        /// set. Properties set inside, such as EmployeeFullName or SelectedDevice, re-enter this
        /// method with other names and so trigger no second rebuild.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == nameof(SelectedPlugIn) || arg.PropertyName == nameof(Employee))
            {
                if (SelectedPlugIn != null && Employee != null)
                {
                    this.EmployeeFullName = this.Employee.FullName;
                    List<LocalDeviceKey> localDeviceKeys;
                    // Devices are queried again from the selected plug-in on every rebuild.
                    SelectedPlugIn.PlugIn.QueryDevices(out localDeviceKeys);
                    // Only the first fingerprint identification is used, converted to the
                    // plug-in's type; it is null when the employee has none, which leaves every
                    // slot empty.
                    var identification = Employee.IdentificationInfos.Where(n => n.IdentificationTypeID == DeviceIdentificationType.Fingerprint).Select(n => new PlugIn.IdentificationInfo() { IdentificationType = PlugIn.IdentificationType.Fingerprint, IdentificationData = n.IdentificationData }).FirstOrDefault();
                    // Every slot is emptied first, so no template or selection of the previous
                    // employee stays when this one has fewer fingers or none can be read.
                    Fingers.ForEach(n => { n.Template = null; n.Selected = Visibility.Collapsed; });
                    // Both counters start at zero, so a failed extraction or a missing fingerprint
                    // shows nothing selectable.
                    MaximumSelectable = NumberOfSelected = 0;
                    if (identification != null)
                    {
                        byte[][] fingerString;
                        // ExtractFinger returns one array per slot, and a null entry is a slot
                        // without a finger. For {t0, null, t2}, slots 0 and 2 get templates and
                        // MaximumSelectable becomes 2; on failure i stays 0.
                        var result = SelectedPlugIn.PlugIn.ExtractFinger(identification, (int)Employee.Code, out fingerString);
                        int i = 0;
                        if (result == PlugIn.Result.Succeed)
                        {
                            for (int j = 0; j < fingerString.Length; j++)
                            {
                                Fingers[j].Template = fingerString[j];
                                Fingers[j].Selected = Visibility.Collapsed;
                                if (fingerString[j] != null)
                                {
                                    i++;
                                }
                            }
                        }
                        MaximumSelectable = i;
                    }

                    // The device list is rebuilt each time, and a sole device is selected
                    // automatically.
                    Devices.Clear();
                    Devices.AddRange(localDeviceKeys.Select(n => new PlugInDevice() { DeviceName = n.DeviceName, LocalDevice = n }));
                    if(localDeviceKeys.Count == 1)
                    {
                        SelectedDevice = Devices.First();
                    }
                }
            }

            // The base call comes last, so listeners get this change after the dependent values
            // are updated.
            base.OnPropertyChanged(arg);
        }
    }

    /// <summary>
    /// Brush, Color, IsEnable and Selected are all derived from Template and paired with it here.
    /// </summary>
    [Dependency(nameof(Finger.Brush), nameof(Finger.Template))]
    [Dependency(nameof(Finger.Color), nameof(Finger.Template))]
    [Dependency(nameof(Finger.IsEnable), nameof(Finger.Template))]
    [Dependency(nameof(Finger.Selected), nameof(Finger.Template))]
    public class Finger : PresentationEntity
    {
        public byte[] Template
        {
            get { return GetValue<byte[]>(); }
            set { SetValue(value); }
        }

        public Brush Brush
        {
            get
            {
                // A new brush is built from Color on each read.
                return new SolidColorBrush (Color);
            }
        }

        public Color Color
        {
            get
            {
                // Grey for an empty slot, dark blue for one with a template.
                return Template == null ? Color.FromArgb(255, 130, 130, 130) : Color.FromArgb(255, 35, 49, 97);
            }
        }

        public bool IsEnable
        {
            get
            {
                return Template != null;
            }
        }

        public Visibility Selected
        {
            get
            {
                // An empty slot always reads as Collapsed, whatever was stored, so clearing
                // Template also clears its selection.
                return IsEnable ? GetValue<Visibility>() : Visibility.Collapsed;
            }

            set
            {
                SetValue(value);
            }
        }
    }

    /// <summary>
    /// Pairs a plug-in's display name with the instance that extracts templates and writes cards.
    /// </summary>
    public class PlugInViewModel : PresentationEntity
    {
        public string PlugInName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public ILocalWriteCardFinger PlugIn { get; set; }
    }

    /// <summary>
    /// Pairs a device name with the LocalDeviceKey handed to WriteCard.
    /// </summary>
    public class PlugInDevice : PresentationEntity
    {
        public string DeviceName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public LocalDeviceKey LocalDevice { get; set; }
    }
}
