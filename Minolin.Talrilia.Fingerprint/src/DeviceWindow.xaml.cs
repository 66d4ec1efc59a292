/*
 * Window that shows one device, handing the device and the shared device collection to a
 * DeviceViewModel that becomes its data context.
 */
using Solmevel;
using Solmevel.Presentation;
using Minolin.Presentation.Controls;
using Minolin.Talrilia.Fingerprint.IPC;
using Minolin.Talrilia.Fingerprint.Properties;
using System.Data.Common;
using System.Windows;
using System.Windows.Threading;

namespace Minolin.Talrilia.Fingerprint
{
	/// <summary>
	/// Interaction logic for DeviceWindow.xaml
	/// </summary>
	public partial class DeviceWindow : Window {
		public DeviceWindow(DeviceItemModel device, ObservableCollection<DeviceItemModel> devices) {
			InitializeComponent();
			DataContext = new DeviceViewModel(this, device, devices);
		}
	}
}
