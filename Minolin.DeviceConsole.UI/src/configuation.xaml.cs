using Solmevel;
using Solmevel.Presentation;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;


namespace Minolin.DeviceConsole.UI
{
	/// <summary>
	/// Interaction logic for Configuration.xaml
	/// </summary>
	public class Configuration : Window, IComponentConnector
	{
		private ChangeConfigViewModel prvViewModel;

		internal Border uxDummyBorder;

		internal StackPanel uxButtonStackPanel;

		internal Button uxOKButton;

		internal Button uxCancelButton;

		private bool _contentLoaded;

		public Configuration()
		{
			this.InitializeComponent();
			this.prvViewModel = new ChangeConfigViewModel();
			if (!ApplicationSettings.Instance.IsGregorian)
			{
				this.prvViewModel.SeletedIndexTypeDate = 0;
			}
			else
			{
				this.prvViewModel.SeletedIndexTypeDate = 1;
			}
			this.prvViewModel.IPAddress = new IPv4?(ApplicationSettings.Instance.ServiceCommunicationIP);
			this.prvViewModel.PortNumber = new ushort?(ApplicationSettings.Instance.ServiceCommunicationPort);
            this.prvViewModel.RegisterAdderss = ApplicationSettings.Instance.OnlineTrafficAddress;
            this.prvViewModel.RegisterPort = ApplicationSettings.Instance.OnlineTrafficPort;
			base.DataContext = this.prvViewModel;
		}
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.IPAddress != null && !this.prvViewModel.IPAddress.Value.IsMulticast && this.prvViewModel.PortNumber.HasValue && this.prvViewModel.RegisterPort.HasValue && this.prvViewModel.RegisterAdderss.HasValue && !this.prvViewModel.RegisterAdderss.Value.IsMulticast)
            {
                if (Solmevel.ProgramHelper.CheckAndRerunInAdmin(new string[] { "/c"}))
                {
                    string args = string.Format(@"http add urlacl url=http://+:{0}/ User=everyone", this.prvViewModel.RegisterPort);
                    ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo("netsh", args);
                    processStartInfo.CreateNoWindow = true;
                    processStartInfo.UseShellExecute = true;
                    Process process = System.Diagnostics.Process.Start(processStartInfo);
                    process.WaitForExit();
                    if (process.ExitCode == 0)
                    {
                        ApplicationSettings.Instance.OnlineTrafficAddress = this.prvViewModel.RegisterAdderss;
                        ApplicationSettings.Instance.OnlineTrafficPort = this.prvViewModel.RegisterPort;
                        System.Windows.Forms.MessageBox.Show("Register Url Sucess");
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Register Url Fail");
                    }

                }
                ApplicationSettings.Instance.ServiceCommunicationIP = this.prvViewModel.IPAddress.Value;
                ApplicationSettings.Instance.ServiceCommunicationPort = this.prvViewModel.PortNumber.Value;
                if (this.prvViewModel.SeletedIndexTypeDate == 0)
                {
                    ApplicationSettings.Instance.IsGregorian = false;
                }
                else
                {
                    ApplicationSettings.Instance.IsGregorian = true;
                }
                ApplicationSettings.Instance.SaveData();
                base.DialogResult = true;
            }
        }

		private void uxCancelButton_Click(object sender, RoutedEventArgs e)
		{
			base.DialogResult = false;
		}
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            bool contentLoaded = this._contentLoaded;
            if (!contentLoaded)
            {
                this._contentLoaded = true;
                System.Uri resourceLocator = new System.Uri("/Minolin.DeviceConsole.UI;component/configuration.xaml", System.UriKind.Relative);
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
                    this.uxDummyBorder = (Border)target;
                    return;
                case 2:
                    this.uxButtonStackPanel = (StackPanel)target;
                    return;
                case 3:
                    this.uxOKButton = (Button)target;
                    this.uxOKButton.Click += new RoutedEventHandler(this.uxOKButton_Click);
                    return;
                case 4:
                    this.uxCancelButton = (Button)target;
                    this.uxCancelButton.Click += new System.Windows.RoutedEventHandler(this.uxCancelButton_Click);
                    return;
            }
            this._contentLoaded = true;
        }
    }

	public class ChangeConfigViewModel : DataEntity
	{
		public IPv4? IPAddress
		{
			get
			{
				return this.GetValue<IPv4?>("IPAddress");
			}
			set
			{
				this.SetValue<IPv4?>("IPAddress", value);
			}
		}

		public ushort? PortNumber
		{
			get
			{
				return this.GetValue<ushort?>("PortNumber");
			}
			set
			{
				this.SetValue<ushort?>("PortNumber", value);
			}
		}

		public int SeletedIndexTypeDate
		{
			get
			{
				return this.GetValue<int>("SeletedIndexTypeDate");
			}
			set
			{
				this.SetValue<int>("SeletedIndexTypeDate", value);
			}
		}
        public ushort? RegisterPort
        {
            get
            {
                return this.GetValue<ushort?>("RegisterPort");
            }
            set
            {
                this.SetValue<ushort?>("RegisterPort", value);
            }
        }
        public IPv4? RegisterAdderss
        {
            get
            {
                return this.GetValue<IPv4?>("RegisterAdderss");
            }
            set
            {
                this.SetValue<IPv4?>("RegisterAdderss", value);
            }
        }
	}

    public class ConvertorPort : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ushort? num = (ushort?)value;
            if (num.HasValue)
            {
                return num.Value.ToString();
            }
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int num;
            if (!int.TryParse(value as string, out num) || num < 0 || num > ushort.MaxValue)
            {
                return null;
            }
            return (ushort)num;
        }


    }
}
