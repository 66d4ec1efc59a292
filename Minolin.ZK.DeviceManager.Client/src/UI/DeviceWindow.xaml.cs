/*
 * Lets the user add or edit a device while working on a separate DeviceData object, either a new
 * empty one or the object returned by item.Clone(). On OK it collects validation errors into a
 * list bound to the error panel. The name must be non-blank and unique, and the IP must be valid
 * and not already used with the same port. If there are no errors, it writes the edit into
 * ApplicationSettings.Instance.Devices. Any property change on the edited object clears and hides
 * the errors, so they stay on screen only until the user next edits a field.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Minolin.ZK.DeviceManager.Client.Common;
using Solmevel;
using Minolin.ZK.DeviceManager.Client.Common.Ipc;
using Minolin.ZK.DeviceManager.Client.Properties;

namespace Minolin.ZK.DeviceManager.Client.UI
{
	/// Interaction logic for DeviceWindow.xaml
	public partial class DeviceWindow : Window
	{
		/// <summary>
		/// Working object bound as DataContext; it reaches the shared device list only when OK
		/// passes validation.
		/// </summary>
		private DeviceData prvDeviceData;
		/// <summary>
		/// Bound to uxErrorContainer, so adding or clearing items updates the panel directly.
		/// </summary>
		private ObservableCollection<ErrorItem> prvErrors;
		public DeviceWindow(DeviceData item)
		{
			InitializeComponent();
			prvErrors = new ObservableCollection<ErrorItem>();
			this.uxErrorContainer.ItemsSource = prvErrors;
			if(item == null)
			{
				prvDeviceData = new DeviceData();
			}
			else
			{
				prvDeviceData = (DeviceData)item.Clone();
			}
			prvDeviceData.PropertyChanged += new PropertyChangedEventHandler(PrvDeviceData_PropertyChanged);
			this.DataContext = prvDeviceData;

			// The port-change checkbox is usable only when Settings.Default.CriticalItems is true.
			this.uxChangePortCheckBox.IsEnabled = Settings.Default.CriticalItems;
		}

		void PrvDeviceData_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.HideError();
		}

		private void uxCancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void uxOkButton_Click(object sender, RoutedEventArgs e)
		{
			// A null, empty or whitespace-only name is rejected; otherwise the trimmed name is
			// stored before the uniqueness check.
			if (prvDeviceData.Name == null || prvDeviceData.Name.Trim() == "")
			{
				prvErrors.Add(new ErrorItem() { Title = "نام دستگاه", Description = "لطفا یک نام معتبر برای دستگاه انتخاب نمایید." });
			}
			else
			{
				prvDeviceData.Name = prvDeviceData.Name.Trim();
				// DeviceID 0 marks a device not yet in the list, so it is compared against every
				// device; an existing device skips its own entry by ID.
				if (prvDeviceData.DeviceID == 0)
				{
					if (ApplicationSettings.Instance.Devices.Any(n => n.Name == prvDeviceData.Name))
					{
						prvErrors.Add(new ErrorItem() { Title = "نام دستگاه", Description = "دستگاه دیگری با این نام وجود دارد." });
					}
				}
				else
				{
					if (ApplicationSettings.Instance.Devices.Any(n => n.Name == prvDeviceData.Name && n.DeviceID != prvDeviceData.DeviceID))
					{
						prvErrors.Add(new ErrorItem() { Title = "نام دستگاه", Description = "دستگاه دیگرس با این نام وجود دارد." });
					}
				}
				
			}
			// The IP must be present and pass IsValidForNodeAssignment before any duplicate check
			// runs.
			if (!prvDeviceData.IPAddress.HasValue || !prvDeviceData.IPAddress.Value.IsValidForNodeAssignment)
			{
				prvErrors.Add(new ErrorItem() { Title = "آدرس آی پی", Description = "لطفا یک آدرس آی پی معتبر برای دستگاه انتخاب نمایید." });
			}
			else
			{
				if (prvDeviceData.DeviceID == 0)
				{
					// Duplicates match on IP and port together, so the same IP with a different
					// port is accepted.
					if (ApplicationSettings.Instance.Devices.Any(n => n.IPAddress == prvDeviceData.IPAddress && n.Port == prvDeviceData.Port))
					{
						prvErrors.Add(new ErrorItem() { Title = "آدرس آی پی", Description = "دستگاه دیگری با این آی پی وجود دارد." });
					}
				}
				else
				{
					if (ApplicationSettings.Instance.Devices.Any(n => n.IPAddress == prvDeviceData.IPAddress && n.Port == prvDeviceData.Port && n.DeviceID != prvDeviceData.DeviceID))
					{
						prvErrors.Add(new ErrorItem() { Title = "آدرس آی پی", Description = "دستگاه دیگرس با این آی پی وجود دارد." });
					}
				}
			}

			// ShowError both reveals the panel and reports whether any error was collected.
			if (!this.ShowError())
			{
				if (prvDeviceData.DeviceID == 0)
				{
					// New IDs are one past the current maximum: with IDs 1 and 3 in the list, the
					// new device gets 4; an empty list gives 1.
					if (ApplicationSettings.Instance.Devices.Count == 0)
					{
						prvDeviceData.DeviceID = 1;
					}
					else
					{
						prvDeviceData.DeviceID = ApplicationSettings.Instance.Devices.Max(n => n.DeviceID) + 1;
					}
					ApplicationSettings.Instance.Devices.Add(prvDeviceData);
				}
				else
				{
					// The stored instance stays in the list and takes the edited values through
					// Load.
					DeviceData d1 = ApplicationSettings.Instance.Devices.First(n => n.DeviceID == prvDeviceData.DeviceID);
					d1.Load(prvDeviceData);
				}
				this.DialogResult = true;
			}
		}

		private bool ShowError()
		{
			if (prvErrors.Count > 0)
			{
				this.uxDummyBorder.Visibility = Visibility.Visible;
				this.uxErrorContainer.Visibility = Visibility.Visible;
			}
			return prvErrors.Count > 0;
		}

		private void HideError()
		{
			prvErrors.Clear();
			this.uxDummyBorder.Visibility = Visibility.Collapsed;
			this.uxErrorContainer.Visibility = Visibility.Collapsed;
		}

	}

	/// <summary>
	/// One validation message shown in the error panel, with a short field title and its
	/// explanation.
	/// </summary>
	public class ErrorItem
	{
		public string Title { get; set; }
		public string Description { get; set; }
	}
}
