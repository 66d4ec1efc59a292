using Solmevel;
using Solmevel.Presentation;
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;

namespace Minolin.DeviceConsole.UI
{
	/// <summary>
	/// Interaction logic for ClearDeviceEmployeeWindow.xaml
	/// </summary>
	public class ClearDeviceEmployeeWindow : Window, IComponentConnector
	{
		private ClientSocketClass prvClientSocket;

		private ClearDeviceEmployeeViewModel prvViewModel;

		private IntPtr prvHwndOwner;

		private int prvDeviceId;

		internal Button uxDeleteButton;

		internal Button uxCancelButton;

		internal Solmevel.Presentation.Controls.BusyIndicator uxBusyIndicator;

		private bool _contentLoaded;

		public ClearDeviceEmployeeWindow()
		{
			this.InitializeComponent();
			this.prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
			this.prvViewModel = new ClearDeviceEmployeeViewModel();
			base.DataContext = this.prvViewModel;
			this.prvClientSocket.ClearDeviceEmployeesCompleted += new EventHandler<ClientSocketClass.ClearDeviceEmployeesCompletedEventArgs>(this.prvClientSocket_ClearDeviceEmployeesCompleted);
		}

		public ClearDeviceEmployeeWindow(List<DeviceEmployeeStatus> personnels, int deviceId) : this()
		{
			this.prvHwndOwner = new WindowInteropHelper(this).Handle;
			base.DataContext = this.prvViewModel;
			this.prvDeviceId = deviceId;
			ObservableCollection<EmployeeViewModel> observableCollections = new ObservableCollection<EmployeeViewModel>();
			observableCollections.AddRange(
				from p in personnels
				select new EmployeeViewModel()
				{
					FirstName = p.FullName,
					PersonnelCode = p.EmployeeCode,
					ID = p.EmployeeID ?? 0
				});
			this.prvViewModel.SubItems = observableCollections;
		}

		private void prvClientSocket_ClearDeviceEmployeesCompleted(object sender, ClientSocketClass.ClearDeviceEmployeesCompletedEventArgs e)
		{
			this.uxBusyIndicator.Hide();
			var userState = (EmployeeViewModel)e.UserState;
			if (e.Error == null)
			{
				if (e.Result == Result.Successful)
				{
					this.prvViewModel.SubItems.Remove(userState);
					return;
				}
				userState.Message = Helper.GetMessage(e.Result);
				return;
			}
			userState.Message = Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError;
		}

		private void uxCancelButton_Click(object sender, RoutedEventArgs e)
		{
			base.DialogResult = false;
		}

		private void uxDeleteButton_Click(object sender, RoutedEventArgs e)
		{
			foreach (EmployeeViewModel subItem in this.prvViewModel.SubItems.Where<EmployeeViewModel>((EmployeeViewModel p) => p.IsSelected))
			{
				this.prvClientSocket.ClearDeviceEmployeesAsync(Minolin.DeviceConsole.UI.App.Token, this.prvDeviceId, new long?(subItem.PersonnelCode), subItem);
				this.uxBusyIndicator.Show();
			}
		}
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            bool contentLoaded = this._contentLoaded;
            if (!contentLoaded)
            {
                this._contentLoaded = true;
                System.Uri resourceLocator = new System.Uri("/Minolin.DeviceConsole.UI;component/cleardeviceemployeewindow.xaml", System.UriKind.Relative);
                System.Windows.Application.LoadComponent(this, resourceLocator);
            }
        }
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.uxDeleteButton = (Button)target;
                    this.uxDeleteButton.Click += new RoutedEventHandler(this.uxDeleteButton_Click);
                    return;
                case 2:
                    this.uxCancelButton = (Button)target;
                    this.uxCancelButton.Click += new System.Windows.RoutedEventHandler(this.uxCancelButton_Click);
                    return;
                case 3:
                    this.uxBusyIndicator = (Solmevel.Presentation.Controls.BusyIndicator)target;
                    return;
            }
            this._contentLoaded = true;
        }
    }
	public class ClearDeviceEmployeeViewModel : SpecialDataEntity<EmployeeViewModel>
	{
		public ClearDeviceEmployeeViewModel()
		{
		}
	}

	public class EmployeeViewModel : SpecialSubItemEntity
	{
		public int ID
		{
			get
			{
				return this.GetValue<int>("ID");
			}
			set
			{
				this.SetValue<int>("ID", value);
			}
		}

		public string FirstName
		{
			get
			{
				return this.GetValue<string>("FirstName");
			}
			set
			{
				this.SetValue<string>("FirstName", value);
			}
		}

		public string LastName
		{
			get
			{
				return this.GetValue<string>("LastName");
			}
			set
			{
				this.SetValue<string>("LastName", value);
			}
		}

		public string Message
		{
			get
			{
				return this.GetValue<string>("Message");
			}
			set
			{
				this.SetValue<string>("Message", value);
			}
		}

		public long PersonnelCode
		{
			get
			{
				return this.GetValue<long>("PersonnelCode");
			}
			set
			{
				this.SetValue<long>("PersonnelCode", value);
			}
		}

		public EmployeeViewModel()
		{
		}
	}
}
