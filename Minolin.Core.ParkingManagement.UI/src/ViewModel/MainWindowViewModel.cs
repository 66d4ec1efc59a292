/*
 * Serves as the view model behind the main window. On construction it loads device types, plug-in
 * parameters, parkings with floors and tariffs into the shared Global lists, opens the home tab,
 * starts a self-rearming last-login heartbeat and a clock aligned to whole minutes, and copies the
 * current user's name, national code and image into bound properties. Menu commands either show
 * modal windows or manage the Tabs collection. Tabs are identified only by their header string, so
 * opening a section that is already open reselects it. Each tab's close callback removes the tab
 * with that same header.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.View;
using Minolin.Core.ParkingManagement.UI.View.Windows;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Win32;
using Minolin.Core.ParkingManagement.UI.View.UserControls;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Minolin.Core.ParkingManagement.UI.ViewModel
{
    public partial class MainWindowViewModel : ObservableObject
    {
        /// <summary>
        /// One-shot thread-pool timer used as the last-login heartbeat; it has no period, and
        /// UpdateLastLogin rearms it after every call.
        /// </summary>
        private System.Threading.Timer _timer;
        /// <summary>
        /// Repeating one-minute clock timer, created by StartMainTimer only after the clock has
        /// been aligned to second zero.
        /// </summary>
        private DispatcherTimer _clocktimer;
        /// <summary>
        /// Holds the most recent camera window; each OpenCameraWindow call replaces it with a new
        /// instance.
        /// </summary>
        private CameraWindow _cameraWindow;
        /// <summary>
        /// Used only to position the camera window next to the main window.
        /// </summary>
        private MainWindow _mainWindow;
        #region Properties

        /// <summary>
        /// The generator turns each underscored field into a public property that raises change
        /// notifications; FirstName ends up holding the first and last name joined by a space.
        /// </summary>
        [ObservableProperty]
        private string _FirstName;

        [ObservableProperty]
        string _NationalCode;

        [ObservableProperty]
        byte[] _Profile;

        /// <summary>
        /// Rewritten on the UI thread by the clock timers, so bindings show the current minute.
        /// </summary>
        [ObservableProperty]
        DateTime? _TodayDate;

        #endregion Properties

        #region Constructor

        public MainWindowViewModel(MainWindow mainWindow)
        {
            _mainWindow = mainWindow;
            // Runs the loaders on the thread pool and blocks the constructor until all four
            // requests finish, so the Global lists are filled before any tab content is created.
            Task.Run(() => UpdateLists()).Wait();
            Tabs = new ObservableCollection<Tab>();
            // The collection was just created and is empty, so this check is false here and the
            // home tab is always added and selected.
            bool isExist = Tabs.Any(tab => tab.Header == "پارکینگ");
            if (!isExist)
            {
                // The home tab is added with Visible set to Hidden, and its close callback does
                // nothing.
                Tabs.Add(new Tab(CloseHomeUserControl)
                {
                    Header = "صفحه اصلی",
                    Content = new HomeUserControl(),
                    IsSelected = true,
                    Visible = Visibility.Hidden

                });
            }
            else
            {
                Tab existingTab = Tabs.FirstOrDefault((Tab n) => n.Header == "صفحه اصلی");
                if (existingTab != null)
                {
                    existingTab.IsSelected = true;
                }
            }
            // First heartbeat fires one second after construction; Timeout.Infinite as the period
            // makes the timer fire once until it is rearmed.
            _timer = new System.Threading.Timer(UpdateLastLogin, null, 1000, System.Threading.Timeout.Infinite);
            // Without a current user, the name, code and image stay null and TodayDate waits for
            // UpdateTime, but the clock still starts.
            if (Global.CurrentUser != null)
            {
                FirstName = Global.CurrentUser.FirstName + " " + Global.CurrentUser.LastName;
                NationalCode = Global.CurrentUser.NationalCode;
                Profile = Global.CurrentUser.Image;
                TodayDate = DateTime.Now;
            }
            StartAccurateClock();
        }
        private void StartAccurateClock()
        {
            // Shows the time immediately rather than waiting up to a minute for the first aligned
            // tick.
            UpdateTime();  // اولین آپدیت

            // Milliseconds left until the next whole minute; at 12:00:45.300 this is
            // (60-45)*1000-300 = 14700, so the first tick lands at 12:01:00.000.
            int secondsToNextMinute = (60 - DateTime.Now.Second) * 1000 - DateTime.Now.Millisecond;

            var startTimer = new DispatcherTimer();
            startTimer.Interval = TimeSpan.FromMilliseconds(secondsToNextMinute);
            // The alignment timer stops itself on its first tick, so it fires once and then hands
            // over to the one-minute timer.
            startTimer.Tick += (s, e) =>
            {
                startTimer.Stop();
                UpdateTime();       // آپدیت در لحظه ۰ ثانیه
                StartMainTimer();   // شروع تایمر اصلی
            };
            startTimer.Start();
        }

        private void StartMainTimer()
        {
            _clocktimer = new DispatcherTimer();
            // Because the timer starts at second zero, each tick falls near the start of a minute
            // and the displayed minute changes on time.
            _clocktimer.Interval = TimeSpan.FromMinutes(1);
            _clocktimer.Tick += (s, e) => UpdateTime();
            _clocktimer.Start();
        }

        private void UpdateTime()
        {
            TodayDate = DateTime.Now;
        }
        /// <summary>
        /// The timer is rearmed only after the PUT completes, so heartbeat calls never overlap and
        /// each starts four seconds after the previous one ended. The response is not inspected.
        /// </summary>
        private async void UpdateLastLogin(object? state)
        {
            var res = await Global.PutAsync(null, "User/EditLastLogInCheck");
            _timer?.Change(4000, System.Threading.Timeout.Infinite);
        }
        /// <summary>
        /// The requests run one after another. A Global list is replaced only when its response
        /// Value is non-null, so a fetch with no value keeps the list already there. The parking
        /// query asks the server to include floors.
        /// </summary>
        private async Task UpdateLists()
        {
            var re = await Global.GetAsync<ObservableCollection<DeviceType>>("DeviceType");
            if (re.Value != null) Global.DeviceTypes = re.Value;

            var res = await Global.GetAsync<ObservableCollection<PlugInParameter>>("PlugInParameter");
            if (res.Value != null) Global.PlugInParameters = res.Value;

            var result = await Global.GetAsync<ObservableCollection<Parking>>("Parking?hasFloors=true");
            if (result.Value != null) Global.Parkings = result.Value;

            var resultTariff = await Global.GetAsync<ObservableCollection<Tariff>>("Tariff");
            if (resultTariff.Value != null) Global.Tariffs = resultTariff.Value;
        }
        /// <summary>
        /// Bound to the window's tab control; each Tab's header string is the key that the open and
        /// close methods below look up.
        /// </summary>
        public ObservableCollection<Tab> Tabs { get; set; }

        /// <summary>
        /// Passed as the home tab's close callback; its empty body means the callback changes
        /// nothing.
        /// </summary>
        private void CloseHomeUserControl()
        {
        }

        #endregion Constructor

        /// <summary>
        /// ShowDialog blocks this command until the settings window is closed.
        /// </summary>
        [RelayCommand]
        private void OpenUserSettings()
        {
            UserSettingsWindow window = new();
            window.ShowDialog();
        }

        /// <summary>
        /// Open-or-focus pattern shared by the section commands: a tab is added only when no tab
        /// carries this header, so the command never creates a duplicate, and the new or existing
        /// tab is selected.
        /// </summary>
        [RelayCommand]
        private void OpenBlackListUserControl()
        {

            bool isExist = Tabs.Any(tab => tab.Header == "لیست سیاه");
            if (!isExist)
            {
                Tabs.Add(new Tab(this.CloseBlackListUserControl)
                {
                    Header = "لیست سیاه",
                    Content = new BlackListUserControl(),
                    IsSelected = true,
                });
            }
            else
            {
                Tab existingTab = Tabs.FirstOrDefault((Tab n) => n.Header == "لیست سیاه");
                if (existingTab != null)
                {
                    existingTab.IsSelected = true;
                }
            }
        }
        /// <summary>
        /// Uses First, so it expects a tab with this header to be present; the string must match
        /// the one used when the tab was added.
        /// </summary>
        private void CloseBlackListUserControl()
        {
            var item = Tabs.First(tab => tab.Header == "لیست سیاه");
            Tabs.Remove(item);
        }

        /// <summary>
        /// Same open-or-focus pattern, keyed by the parking header.
        /// </summary>
        [RelayCommand]
        private void OpenParkingsUserControl()
        {

            bool isExist = Tabs.Any(tab => tab.Header == "پارکینگ");
            if (!isExist)
            {
                Tabs.Add(new Tab(this.CloseParkingsUserControl)
                {
                    Header = "پارکینگ",
                    Content = new ParkingUserControl(),
                    IsSelected = true,
                });
            }
            else
            {
                Tab existingTab = Tabs.FirstOrDefault((Tab n) => n.Header == "پارکینگ");
                if (existingTab != null)
                {
                    existingTab.IsSelected = true;
                }
            }
        }
        /// <summary>
        /// The header must match the one in OpenParkingsUserControl, or First finds no tab.
        /// </summary>
        private void CloseParkingsUserControl()
        {
            var item = Tabs.First(tab => tab.Header == "پارکینگ");
            Tabs.Remove(item);
        }
        /// <summary>
        /// Same open-or-focus pattern for the operators section.
        /// </summary>
        [RelayCommand]
        private void OpenUsersUserControl()
        {

            bool isExist = Tabs.Any(tab => tab.Header == "اپراتور");
            if (!isExist)
            {
                Tabs.Add(new Tab(this.CloseUsersUserControl)
                {
                    Header = "اپراتور",
                    Content = new UserUserControl(),
                    IsSelected = true,
                });
            }
            else
            {
                Tab existingTab = Tabs.FirstOrDefault((Tab n) => n.Header == "اپراتور");
                if (existingTab != null)
                {
                    existingTab.IsSelected = true;
                }
            }
        }
        private void CloseUsersUserControl()
        {
            var item = Tabs.First(tab => tab.Header == "اپراتور");
            Tabs.Remove(item);
        }

        /// <summary>
        /// Same open-or-focus pattern for the tariffs section.
        /// </summary>
        [RelayCommand]
        private void OpenTariffsUserControl()
        {

            bool isExist = Tabs.Any(tab => tab.Header == "تعرفه");
            if (!isExist)
            {
                Tabs.Add(new Tab(this.CloseTariffsUserControl)
                {
                    Header = "تعرفه",
                    Content = new TariffsUserControl(),
                    IsSelected = true,
                });
            }
            else
            {
                Tab existingTab = Tabs.FirstOrDefault((Tab n) => n.Header == "تعرفه");
                if (existingTab != null)
                {
                    existingTab.IsSelected = true;
                }
            }
        }
        private void CloseTariffsUserControl()
        {
            var item = Tabs.First(tab => tab.Header == "تعرفه");
            Tabs.Remove(item);
        }

        [RelayCommand]
        private void OpenSettingsUserControl()
        {
            // Opens settings only when the current user's NationalCode equals the literal "admin";
            // a null user makes the comparison false and shows the denial message.
            if(Global.CurrentUser?.NationalCode == "admin")
            {
                SettingsWindow window = new();
                window.ShowDialog();
            }
            else
            {
                MessageBox.Show("دسترسی مجاز نیست");
            }

        }

        /// <summary>
        /// Same open-or-focus pattern for the devices section.
        /// </summary>
        [RelayCommand]
        private void OpenDevicesUserControl()
        {

            bool isExist = Tabs.Any(tab => tab.Header == "دستگاه ها");
            if (!isExist)
            {
                Tabs.Add(new Tab(this.CloseDevicesUserControl)
                {
                    Header = "دستگاه ها",
                    Content = new DevicesUserControl(),
                    IsSelected = true,
                });
            }
            else
            {
                Tab existingTab = Tabs.FirstOrDefault((Tab n) => n.Header == "دستگاه ها");
                if (existingTab != null)
                {
                    existingTab.IsSelected = true;
                }
            }
        }
        private void CloseDevicesUserControl()
        {
            var item = Tabs.First(tab => tab.Header == "دستگاه ها");
            Tabs.Remove(item);
        }
        /// <summary>
        /// Same open-or-focus pattern for the reservations section.
        /// </summary>
        [RelayCommand]
        private void OpenReservesUserControl()
        {

            bool isExist = Tabs.Any(tab => tab.Header == "رزرو");
            if (!isExist)
            {
                Tabs.Add(new Tab(this.CloseReservesUserControl)
                {
                    Header = "رزرو",
                    Content = new ReservesUserControl(),
                    IsSelected = true,
                });
            }
            else
            {
                Tab existingTab = Tabs.FirstOrDefault((Tab n) => n.Header == "رزرو");
                if (existingTab != null)
                {
                    existingTab.IsSelected = true;
                }
            }
        }
        private void CloseReservesUserControl()
        {
            var item = Tabs.First(tab => tab.Header == "رزرو");
            Tabs.Remove(item);
        }

        /// <summary>
        /// The three report commands open modal windows, not tabs, so several can be opened in turn
        /// but none stays open beside the others.
        /// </summary>
        [RelayCommand]
        private void OpenTrafficLogReportWindow()
        {
            TrafficLogReportWindow window = new();
            window.ShowDialog();
        }

        [RelayCommand]
        private void OpenFinancialReportWindow()
        {
            FinancialReportWindow window = new();
            window.ShowDialog();
        }

        [RelayCommand]
        private void OpenCreditReportWindow()
        {
            CreditReportWindow window = new();
            window.ShowDialog();
        }

        /// <summary>
        /// Same open-or-focus pattern for the customers section.
        /// </summary>
        [RelayCommand]
        private void OpenCustomersUserControl()
        {

            bool isExist = Tabs.Any(tab => tab.Header == "مشتریان");
            if (!isExist)
            {
                Tabs.Add(new Tab(this.CloseCustomersUserControl)
                {
                    Header = "مشتریان",
                    Content = new CustomersUserControl(),
                    IsSelected = true,
                });
            }
            else
            {
                Tab existingTab = Tabs.FirstOrDefault((Tab n) => n.Header == "مشتریان");
                if (existingTab != null)
                {
                    existingTab.IsSelected = true;
                }
            }
        }
        private void CloseCustomersUserControl()
        {
            var item = Tabs.First(tab => tab.Header == "مشتریان");
            Tabs.Remove(item);
        }

        /// <summary>
        /// Same open-or-focus pattern for the credits section.
        /// </summary>
        [RelayCommand]
        private void OpenCreditsUserControl()
        {

            bool isExist = Tabs.Any(tab => tab.Header == "اعتبار");
            if (!isExist)
            {
                Tabs.Add(new Tab(this.CloseCreditsUserControl)
                {
                    Header = "اعتبار",
                    Content = new CreditsUserControl(),
                    IsSelected = true,
                });
            }
            else
            {
                Tab existingTab = Tabs.FirstOrDefault((Tab n) => n.Header == "اعتبار");
                if (existingTab != null)
                {
                    existingTab.IsSelected = true;
                }
            }
        }
        private void CloseCreditsUserControl()
        {
            var item = Tabs.First(tab => tab.Header == "اعتبار");
            Tabs.Remove(item);
        }

        /// <summary>
        /// Modal like the report windows; nothing is read back from it after it closes.
        /// </summary>
        [RelayCommand]
        private void OpenCredit()
        {
            CreditWindow window = new();
            window.ShowDialog();
        }

        /// <summary>
        /// Places the camera window so its right edge touches the main window's left edge, with the
        /// tops aligned; Show is modeless, so both windows stay usable.
        /// </summary>
        [RelayCommand]
        private void OpenCameraWindow()
        {
            _cameraWindow = new();
            _cameraWindow.Left = _mainWindow.Left - _cameraWindow.Width;
            _cameraWindow.Top = _mainWindow.Top;
            _cameraWindow.Show();
        }
    }

}
