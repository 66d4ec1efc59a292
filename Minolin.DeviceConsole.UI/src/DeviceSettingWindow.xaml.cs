/*
 * Lets the user view and change the date, time, language and function mode of one or more devices
 * through a socket client. Loading reads each device's setting one at a time: each completion
 * stores the setting under its device ID and starts the next read, and once the ID list is empty
 * the view model is filled from the stored settings. A field shows a value only when all devices
 * agree on it. Confirming sends one write per stored device, with a counter tracking the writes
 * still outstanding; outcomes go into the caller's result list, and the dialog closes with true
 * when a successful write is the last to complete. The view model's change handler refills a
 * cleared date or time from the shared loaded value.
 */
using Solmevel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Minolin.DeviceConsole.UI;
using Minolin.DeviceConsole.ClientSocket;
using static Solmevel.ProgramHelper;
using Minolin.Presentation.Markup;
using System.ComponentModel;
using Minolin.Presentation.Controls;
using Minolin.DeviceConsole.Resource.Properties;
using Solmevel.ServiceModel;


namespace Minolin.DeviceConsole.UI
{
	/// <summary>
	/// Interaction logic for DeviceSettingWindow.xaml
	/// </summary>
	public partial class DeviceSettingWindow : Window
	{        
		/// <summary>
		/// The last argument of every async call is the device ID, which comes back as e.UserState
		/// in the completion handlers.
		/// </summary>
		private ClientSocketClass prvClientSocket;
		/// <summary>
		/// Reset to zero at the start of every write round, incremented once per write sent and
		/// decremented once per write completion.
		/// </summary>
		private int prvCounter = 0;

		private DeviceSettingViewModel prvViewModel;
        
		/// <summary>
		/// Settings read successfully, keyed by device ID; its keys are exactly the devices written
		/// on confirm. A device ID that appears twice in the input list makes the second Add throw.
		/// </summary>
		private Dictionary<int, DeviceSetting> prvSettings;
		/// <summary>
		/// Rebuilt for each device in SetGeneralSetting and handed to that device's write.
		/// </summary>
		private DeviceSetting prvSetting;

		/// <summary>
		/// IDs still to be read, consumed from the front by GetGeneralSetting; null when the
		/// parameterless constructor is used, and then nothing is loaded.
		/// </summary>
		private List<int> prvDeviceIDs;
		/// <summary>
		/// Caller-owned list; this window appends (device ID, message) pairs so the caller can see
		/// per-device outcomes after the dialog closes.
		/// </summary>
		private List<NameIDPair> prvResult;

		public DeviceSettingWindow()
		{
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(
                ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvSettings = new Dictionary<int, DeviceSetting>();

			prvViewModel = new DeviceSettingViewModel();
			// Subscribed before the lists are assigned; the handler ignores every property except
			// GeneralTime and Date.
			prvViewModel.PropertyChanged += prvViewModel_PropertyChanged;

			prvViewModel.Language = new System.Collections.ObjectModel.ObservableCollection<NameIDPair>();
			prvViewModel.FunctionModes = new System.Collections.ObjectModel.ObservableCollection<NameIDPair>();

			// register events
			prvClientSocket.GetGeneralSettingCompleted += prvClientSocket_GetGeneralSettingCompleted;
			prvClientSocket.SetGeneralSettingCompleted += prvClientSocket_SetGeneralSettingCompleted;
            
			// Each pair's ID is the enum's integer value and its name is the member name, so later
			// lookups by (int)setting.Language or (int)setting.FunctionMode find the matching
			// item.
			for (int i = 0; i < Enum.GetValues(typeof(Language)).Cast<int>().Max(); i++)
			{
				Language lang = (Language)i;
				prvViewModel.Language.Add(new NameIDPair((int)lang, lang.ToString()));
			}
			for (int i = 0; i < Enum.GetValues(typeof(DeviceFunctionMode)).Cast<int>().Max(); i++)
			{
				DeviceFunctionMode deviceFunctionMode = (DeviceFunctionMode)i;
				prvViewModel.FunctionModes.Add(new NameIDPair((int)deviceFunctionMode, deviceFunctionMode.ToString()));
				
			}

			this.Loaded += DeviceSettingWindow_Loaded;
		}

		/// <summary>
		/// Only the device IDs are kept; the result list is shared with the caller rather than
		/// copied.
		/// </summary>
		public DeviceSettingWindow(List<Device> devices, List<NameIDPair> result)  : this()
		{
			prvDeviceIDs = devices.Select(d => d.ID).ToList();
			prvResult = result;
		}
        
		void DeviceSettingWindow_Loaded(object sender, RoutedEventArgs e)
		{
            // Without device IDs the window opens with empty fields and all flags false.
            if (prvDeviceIDs != null)
            {
                GetGeneralSetting();
                uxBusyIndecator.Show();
            }

            // Set after the first read is sent; completions that arrive later update the view
            // model through change notification.
            DataContext = prvViewModel;
		}

		/// <summary>
		/// When the user clears the time or date, shows an error and then refills the field only if
		/// every loaded device has the same value. For example, with times 08:00 and 09:00 the
		/// field stays empty. Assigning a non-null value here raises this handler again, but the
		/// null check stops it from repeating.
		/// </summary>
		void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "GeneralTime")
			{
				
				if (prvViewModel.GeneralTime == null)
				{
					ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_InvalidTime, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Exclamation);

					if (prvSettings != null && prvSettings.Count > 0)
					{
						List<DeviceSetting> settings = prvSettings.Select(s => s.Value).ToList();
						var setting = settings.FirstOrDefault();
						if (!settings.Any(s => s.Time != setting.Time))
						{
							prvViewModel.GeneralTime = setting.Time;
						}
					}
				}
			}
			if (e.PropertyName == "Date")
			{
				if (prvViewModel.Date == null)
				{
					ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_InvalidData, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Exclamation);

					if (prvSettings != null && prvSettings.Count > 0)
					{
						List<DeviceSetting> settings = prvSettings.Select(s => s.Value).ToList();
						var setting = settings.FirstOrDefault();
						if (!settings.Any(s => s.Date != setting.Date))
						{
							prvViewModel.Date = setting.Date;
						}
					}
				}
			}
		}

		/// <summary>
		/// Decrements the outstanding-write counter first, so a completion with counter zero is the
		/// last write of the round.
		/// </summary>
		void prvClientSocket_SetGeneralSettingCompleted(object sender, ClientSocketClass.SetGeneralSettingCompletedEventArgs e)
		{
			prvCounter--;
			if (e.Error == null)
			{
				if (e.Result == Result.DONE)
				{
						// Both branches record success; only the last completion also closes the
						// dialog. A failure shows a message, adds nothing to prvResult, and leaves
						// the dialog open unless a later success is the last completion.
						if (prvCounter != 0)
						{
							prvResult.Add(new NameIDPair((int)e.UserState, Minolin.DeviceConsole.Resource.Properties.Resources.Err_Succeed));
						}
						else
						{
							prvResult.Add(new NameIDPair((int)e.UserState, Minolin.DeviceConsole.Resource.Properties.Resources.Err_Succeed));
							// Setting DialogResult throws InvalidOperationException when the
							// window was not opened with ShowDialog; the empty catch ignores that.
							try
							{
								DialogResult = true;
							}
							catch { }
						}
				}
				else
				{
					ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Exclamation);
				}
			}
			else
			{
				ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Exclamation);
			}

			uxBusyIndecator.Hide();
		}

		/// <summary>
		/// Drives the read chain: a successful read is stored and the next read is started. A
		/// device-reported failure records its message and continues, leaving that device out of
		/// prvSettings so it is never written. A connection error stops the chain and closes the
		/// dialog with false.
		/// </summary>
		void prvClientSocket_GetGeneralSettingCompleted(object sender, ClientSocketClass.GetGeneralSettingCompletedEventArgs e)
		{
			if (e.Error == null)
			{
				if (e.Result == Result.DONE)
				{
					if (e.UserState != null)
					{
						prvSettings.Add((int)e.UserState, e.Setting);
						GetGeneralSetting();                        
					}
				}
				else
				{
					prvResult.Add(new NameIDPair((int)e.UserState, Helper.GetMessage(e.Result)));
					GetGeneralSetting();
				}
			}

			else
			{
				ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Exclamation);
			    try
			    {
			        DialogResult = false;
			    }
			    catch { }
			}
			uxBusyIndecator.Hide();
		}

        private void uxConfimationButton_Click(object sender, RoutedEventArgs e)
        {
			// Writes go only to devices whose read succeeded, not to every device originally
			// passed in.
			List<int> selectedDeviceIDs = prvSettings.Select(s => s.Key).ToList();
			SetGeneralSetting(selectedDeviceIDs);            
        }

		/// <summary>
		/// Does one of two jobs. While IDs remain, it reads the first one and removes it, so each
		/// completion pulls the next. For example, with IDs [5, 7] it reads 5 and leaves [7], the
		/// completion reads 7 and leaves [], and the next completion fills the view model.
		/// </summary>
		private void GetGeneralSetting()
		{
            if (prvDeviceIDs != null)
            {
                if (prvDeviceIDs.Count > 0)
                {
                    // The device ID is passed both as the target and as the user state echoed back
                    // in the completion.
                    int deviceId = prvDeviceIDs.FirstOrDefault();
                    prvClientSocket.GetGeneralSettingAsync(App.Token, deviceId, deviceId);
                    prvDeviceIDs.Remove(deviceId);
                }
                else
                {
                    // The enable and checked flags follow the first stored setting alone, while
                    // each value is shown only if every stored setting equals it. For example,
                    // dates D1 and D1 show D1, while D1 and D2 set the flags but leave Date unset.
                    var settings = prvSettings.Select(s => s.Value).ToList();
                    var setting = settings.FirstOrDefault();
                    // Null when no read succeeded; the view model is then left untouched with all
                    // flags false.
                    if (setting != null)
                    {
                        if (setting.Date == null)
                        {
                            prvViewModel.IsDateChecked = false;
                            prvViewModel.IsDateEnable = false;
                        }
                        else
                        {
                            prvViewModel.IsDateChecked = true;
                            prvViewModel.IsDateEnable = true;

                            if (!settings.Any(s => s.Date != setting.Date))
                            {
                                prvViewModel.Date = setting.Date;
                            }
                        }

                        if (setting.Time == null)
                        {
                            prvViewModel.IsTimeEnable = false;
                            prvViewModel.IsTimeChecked = false;
                        }
                        else
                        {
                            prvViewModel.IsTimeEnable = true;
                            prvViewModel.IsTimeChecked = true;
                            if (!settings.Any(s => s.Time != setting.Time))
                            {
                                prvViewModel.GeneralTime = setting.Time;
                            }
                        }

                        if (setting.FunctionMode == null)
                        {
                            prvViewModel.IsFunctionModeEnable = false;
                            prvViewModel.IsFunctionModeChecked = false;

                        }
                        else
                        {
                            prvViewModel.IsFunctionModeEnable = true;
                            prvViewModel.IsFunctionModeChecked = true;

                            if (!settings.Any(s => s.FunctionMode != setting.FunctionMode))
                            {
                                // FirstOrDefault yields null when the mode's integer has no item
                                // in FunctionModes.
                                prvViewModel.SeletedFunctionMode = prvViewModel.FunctionModes.FirstOrDefault(f => f.ID == (int)setting.FunctionMode);
                            }
                        }

                        if (setting.Language == null)
                        {
                            prvViewModel.IsLanguageChecked = false;
                            prvViewModel.IsLanguageEnable = false;
                        }
                        else
                        {
                            prvViewModel.IsLanguageChecked = true;
                            prvViewModel.IsLanguageEnable = true;

                            if (!settings.Any(s => s.Language != setting.Language))
                            {
                                prvViewModel.SelectedLanguage = prvViewModel.Language.FirstOrDefault(f => f.ID == (int)setting.Language);
                            }
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Builds a fresh setting per device. For date and time, enabled, checked and non-null
		/// writes the shown value; enabled but not checked or null writes the device's own loaded
		/// value; disabled leaves the field null. Language and function mode are set only from the
		/// view model and are otherwise left null. The counter is reset here and incremented once
		/// per write sent.
		/// </summary>
		private void SetGeneralSetting(List<int> selectedDeviceIDs)
		{
			prvCounter = 0;

			if (selectedDeviceIDs != null)
			{
				if (selectedDeviceIDs.Count > 0)
				{
					foreach (var selectedDeviceID in selectedDeviceIDs)
					{
						DeviceSetting selSetting = null;

						if (prvSettings.ContainsKey(selectedDeviceID))
						{
							selSetting = prvSettings[selectedDeviceID];
						}
						prvSetting = new DeviceSetting();

						if (prvViewModel.IsDateEnable && prvViewModel.IsDateChecked && prvViewModel.Date != null)
						{
                            // Keeps only the calendar day, so a value at 14:30 is sent as midnight
                            // of that day.
                            prvSetting.Date = new DateTime(prvViewModel.Date.Value.Year, prvViewModel.Date.Value.Month, prvViewModel.Date.Value.Day);
						}
						else if (prvViewModel.IsDateEnable && selSetting != null && selSetting.Date != null)
						{
							prvSetting.Date = new DateTime(selSetting.Date.Value.Year, selSetting.Date.Value.Month, selSetting.Date.Value.Day);
						}

						if (prvViewModel.IsTimeEnable && prvViewModel.IsTimeChecked && prvViewModel.GeneralTime != null)
						{
							// Drops days and milliseconds; 1.02:03:04.5 becomes 02:03:04.
							prvSetting.Time = new TimeSpan(prvViewModel.GeneralTime.Value.Hours, prvViewModel.GeneralTime.Value.Minutes, prvViewModel.GeneralTime.Value.Seconds);
						}
						else if (prvViewModel.IsTimeEnable && selSetting != null && selSetting.Time != null)
						{
							prvSetting.Time = new TimeSpan(selSetting.Time.Value.Hours, selSetting.Time.Value.Minutes, selSetting.Time.Value.Seconds);
						}

						if (prvViewModel.IsLanguageEnable && prvViewModel.IsLanguageChecked && prvViewModel.SelectedLanguage != null)
						{
							prvSetting.Language = (Language)prvViewModel.SelectedLanguage.ID;
						}
						if (prvViewModel.IsFunctionModeEnable && prvViewModel.IsFunctionModeChecked && prvViewModel.SeletedFunctionMode != null)
						{
							prvSetting.FunctionMode = (DeviceFunctionMode)prvViewModel.SeletedFunctionMode.ID;
						}

						// Shown for each write sent; every completion hides it.
						uxBusyIndecator.Show();
						prvCounter++;
						prvClientSocket.SetGeneralSettingAsync(App.Token, selectedDeviceID, prvSetting, selectedDeviceID);
					}
				}
			}
		}

        /// <summary>
        /// Closes with false; the empty catch covers a window not opened with ShowDialog.
        /// </summary>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DialogResult = false;
            }
            catch { }
        }
	}
}
