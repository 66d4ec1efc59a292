/*
 * Settings dialog whose view model copies scheduling, port and connection values from
 * Program.InternalData into bindable properties, edits them, and writes them back only after
 * validation succeeds. A one-second DispatcherTimer polls the installed Windows services so the
 * service button text always reflects whether the service is present. That text then drives
 * ChangeServiceState, which runs an install or uninstall command and re-enables the button from
 * the callback. OK validates, saves and closes with a true DialogResult, while Cancel closes with
 * false and leaves Program.InternalData untouched.
 */
using Solmevel;
using Solmevel.Presentation;
using Minolin.Presentation.Controls;
using Minolin.Talrilia.Fingerprint.IPC;
using Minolin.Talrilia.Fingerprint.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Threading;
using static Solmevel.ProgramHelper;
using Solmevel.ServiceProcess;

namespace Minolin.Talrilia.Fingerprint {
	public partial class SettingsWindow : Window {
		public SettingsWindow() {
			InitializeComponent();
			DataContext = new SettingsWindowViewModel(this);
		}
	}

	/// <summary>
	/// Declares ErrorVisibility as depending on ErrorItems, and ThirdRadioButton on the two
	/// scheduling flags, matching how those computed properties are calculated below.
	/// </summary>
	[Dependency(nameof(ErrorVisibility), nameof(ErrorItems))]
	[Dependency(nameof(ThirdRadioButton), nameof(IsTimesOfDay), nameof(IsSchedulingDisabled))]
	public class SettingsWindowViewModel : PresentationEntity {
		private SettingsWindow prvSettingsWindow;
		private DispatcherTimer prvTimer;

		/// <summary>
		/// Works on copies: TimesOfDay becomes a new collection of editable rows, so nothing
		/// reaches Program.InternalData until OK.
		/// </summary>
		public SettingsWindowViewModel(SettingsWindow settingsWindow) {
			ServiceStateButtonEnabled = true;
			prvSettingsWindow = settingsWindow;
			TimesOfDay = new ObservableCollection<TimeItemViewModel>();
			TimesOfDay.AddRange(Program.InternalData.TimesOfDay.Select(n => new TimeItemViewModel() {
				Time = n
			}));
			IsTimesOfDay = Program.InternalData.IsTimesOfDay;
			IsSchedulingDisabled = Program.InternalData.IsSchedulingDisabled;
			Periode = Program.InternalData.Periode;
			ConnectionString = Program.InternalData.ConnectionString;
			ServicePort = Program.InternalData.ServicePort;

			prvTimer = new DispatcherTimer();
			prvTimer.Tick += PrvTimer_Tick;
			prvTimer.Interval = new TimeSpan(0, 0, 1);
			prvTimer.Start();
			// Stops polling once the window closes, so the timer does not keep querying services
			// for a dead dialog.
			settingsWindow.Closed += (s, e) => prvTimer.Stop();
		}

		/// <summary>
		/// The timer is stopped during the service query and restarted after it, so the next check
		/// comes a full interval after this one finishes.
		/// </summary>
		private void PrvTimer_Tick(object sender, System.EventArgs e) {
			prvTimer.Stop();
			var svcs = ServiceController.GetServices();
			// A present service makes the button offer deactivation and an absent one offers
			// activation; ChangeServiceState compares against this same resource text to pick its
			// command.
			if (svcs.Any(n => n.ServiceName == "MinolinTFingerDeviceService")) {
				ServiceStatus = Resources.ServiceDeactivate;
			} else {
				ServiceStatus = Resources.ServiceActivate;
			}
			prvTimer.Start();
		}

		public ObservableCollection<TimeItemViewModel> TimesOfDay { get => GetValue<ObservableCollection<TimeItemViewModel>>(); set => SetValue(value); }
		public TimeSpan? Periode { get => GetValue<TimeSpan?>(); set => SetValue(value); }
		public bool IsTimesOfDay { get => GetValue<bool>(); set => SetValue(value); }
		public string ConnectionString { get => GetValue<string>(); set => SetValue(value); }
		public string ServiceStatus { get => GetValue<string>(); set => SetValue(value); }
		public ushort? ServicePort { get => GetValue<ushort?>(); set => SetValue(value); }
		public System.Collections.ObjectModel.ObservableCollection<ErrorItemViewModel> ErrorItems { get => GetValue<System.Collections.ObjectModel.ObservableCollection<ErrorItemViewModel>>(); set => SetValue(value); }
		public bool IsSchedulingDisabled { get => GetValue<bool>(); set => SetValue(value); }
		/// <summary>
		/// True only when neither other mode is chosen: IsTimesOfDay false and IsSchedulingDisabled
		/// false select the periodic mode that Validation checks against Periode.
		/// </summary>
		public bool ThirdRadioButton => !IsTimesOfDay && !IsSchedulingDisabled;
		public String Message { get => GetValue<String>(); set => SetValue(value); }
		public bool IsError { get => GetValue<bool>(); set => SetValue(value); }
		public bool ServiceStateButtonEnabled { get => GetValue<bool>(); set => SetValue(value); }
		public Visibility ErrorVisibility => ErrorItems == null ? Visibility.Collapsed : Visibility.Visible;

		private void OnDatabaseValidation() {

		}

		private void CloseError() {
			ErrorItems = null;
		}

		/// <summary>
		/// The button stays disabled until the helper reports back. The callback's updates are
		/// posted to the window's dispatcher so they run on the UI thread. Only the matching
		/// failure code sets Message; any other code just re-enables the button.
		/// </summary>
		private void ChangeServiceState() {
			ServiceStateButtonEnabled = false;
			if (ServiceStatus == Resources.ServiceDeactivate) {

				InstallHelper.RunServiceCommand(InstallHelper.Command.StopUninstall, n => {
					prvSettingsWindow.Dispatcher.BeginInvoke(new Action(() => {
						if (n == InstallHelper.ExitCode.UninstallFail) {
							Message = Resources.ServiceUninstallError;
						}
						ServiceStateButtonEnabled = true;
					}));
				},
				logger: Program.Logger);
			} else {

				InstallHelper.RunServiceCommand(InstallHelper.Command.StopInstall, n => {
					prvSettingsWindow.Dispatcher.BeginInvoke(new Action(() => {
						if (n == InstallHelper.ExitCode.InstallFail) {
							Message = Resources.ServiceInstallError;
						}
						ServiceStateButtonEnabled = true;
					}));
				},
				logger: Program.Logger);
			}
		}

		/// <summary>
		/// Blank time rows are first removed from the edited list itself, so the user sees them
		/// disappear. The mode then decides the scheduling checks: a times-of-day list must be
		/// non-empty and free of duplicates, and a periodic schedule needs a period at least
		/// MinSchedulingDifference long. With scheduling disabled, no scheduling check runs. Port
		/// and connection string are checked in every mode. ErrorItems is set to null when there
		/// are no errors, which collapses ErrorVisibility.
		/// </summary>
		private bool Validation() {
			var error = new System.Collections.ObjectModel.ObservableCollection<ErrorItemViewModel>();

			TimesOfDay.RemoveBy(n => !n.Time.HasValue);
			if (IsTimesOfDay) {
				if (TimesOfDay.Count == 0) {
					error.Add(new ErrorItemViewModel() { Title = Resources.Scheduling, Description = Resources.AtLeastEnterOneTime });
				} else if (TimesOfDay.Select(n => n.Time.Value).GroupBy(n => n).Any(n => n.Count() > 1)) {
					error.Add(new ErrorItemViewModel() { Title = Resources.Scheduling, Description = Resources.DuplicateTimeInDailyList });
				}
			} else if (ThirdRadioButton) {
				if (!Periode.HasValue) {
					error.Add(new ErrorItemViewModel() { Title = Resources.Scheduling, Description = Resources.InvalidTime });
				} else {
					var x = Periode.Value.TotalMinutes;
					// With a minimum of 15 minutes, a period of 00:05:00 gives 5 < 15 and is
					// rejected, while 00:15:00 passes.
					if (x < Settings.Default.MinSchedulingDifference.TotalMinutes) {
						error.Add(new ErrorItemViewModel() {
							Title = Resources.PeriodLowerThan10,
							Description = Resources.InvalidTime
						});
					}
				}
			}
			if (!ServicePort.HasValue) {
				error.Add(new ErrorItemViewModel() { Title = Resources.ServicePort, Description = Resources.InvalidServicePort });
			}
			// Only a null connection string is rejected; its content is not examined here.
			if (ConnectionString == null) {
				error.Add(new ErrorItemViewModel() { Title = Resources.DatabaseSettings, Description = Resources.InvalidDatabaseSettings });
			}
			if (error.Count > 0) {
				ErrorItems = error;
			} else {
				ErrorItems = null;
			}

			return error.Count == 0;
		}

		/// <summary>
		/// Validation has already removed rows without a time and required a port, so Time.Value
		/// and ServicePort.Value are set here. The stored list is cleared and refilled so it
		/// matches the edited rows exactly. A failed validation leaves the dialog open with its
		/// errors shown.
		/// </summary>
		private void OK() {
			if (Validation()) {
				Program.InternalData.IsTimesOfDay = IsTimesOfDay;
				Program.InternalData.IsSchedulingDisabled = IsSchedulingDisabled;
				Program.InternalData.TimesOfDay.Clear();
				Program.InternalData.TimesOfDay.AddRange(TimesOfDay.Select(n => n.Time.Value));
				Program.InternalData.Periode = Periode;
				Program.InternalData.ServicePort = ServicePort.Value;
				Program.InternalData.ConnectionString = ConnectionString;
				Program.InternalData.SaveData();
				prvSettingsWindow.DialogResult = true;
			}
		}

		private void Cancel() {
			prvSettingsWindow.DialogResult = false;
		}
	}

	/// <summary>
	/// Time is nullable so a row can stay blank while being edited; Validation drops such rows.
	/// </summary>
	public class TimeItemViewModel : PresentationEntity {
		public TimeSpan? Time { get => GetValue<TimeSpan?>(); set => SetValue(value); }
	}
}
