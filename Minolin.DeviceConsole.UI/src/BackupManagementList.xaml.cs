using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Controls;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Minolin.DeviceConsole.UI
{
	/// <summary>
	/// Interaction logic for BackupManagementList.xaml
	/// </summary>
	public class BackupManagementList : UserControl, IComponentConnector
	{
		private ClientSocketClass prvClientSocket;
		private List<string> prvFileNames;
		private BackupManagementViewModel prvViewModel;
		internal System.Windows.Controls.Button uxAddButton;
		internal System.Windows.Controls.Button uxDeleteButton;
		internal System.Windows.Controls.Button uxSettingButton;
		internal System.Windows.Controls.Button uxRestoreButton;
		internal System.Windows.Controls.GroupBox uxBackupFiles;
		internal Solmevel.Presentation.Controls.BusyIndicator uxBusyIndicator;
		private bool _contentLoaded;

		public BackupManagementList()
		{
			this.InitializeComponent();
			this.prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
			this.prvViewModel = new BackupManagementViewModel();
			this.prvViewModel.Backups = new System.Collections.ObjectModel.ObservableCollection<string>();
			base.DataContext = this.prvViewModel;
			this.prvClientSocket.GetBackupsCompleted += new EventHandler<ClientSocketClass.GetBackupsCompletedEventArgs>(this.prvClientSocket_GetBackupsCompleted);
			this.prvClientSocket.RemoveBackupCompleted += new EventHandler<ClientSocketClass.RemoveBackupCompletedEventArgs>(this.prvClientSocket_RemoveBackupCompleted);
			this.prvClientSocket.GetBackupCompleted += new EventHandler<ClientSocketClass.GetBackupCompletedEventArgs>(this.prvClientSocket_GetBackupCompleted);
			this.prvClientSocket.GetInternalBackupCompleted += new EventHandler<ClientSocketClass.GetInternalBackupCompletedEventArgs>(this.prvClientSocket_GetInternalBackupCompleted);
			this.prvClientSocket.RestoreBackupCompleted += new EventHandler<ClientSocketClass.RestoreBackupCompletedEventArgs>(this.prvClientSocket_RestoreBackupCompleted);
		}

		private void BackupManagementList_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.prvFileNames == null)
			{
				this.Refresh();
			}
		}

		private void prvClientSocket_GetBackupCompleted(object sender, ClientSocketClass.GetBackupCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				this.uxBusyIndicator.Hide();
				ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
				return;
			}
			if (e.Result != Result.Successful)
			{
				this.uxBusyIndicator.Hide();
				ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
				return;
			}
			this.prvClientSocket.GetBackupsAsync(Minolin.DeviceConsole.UI.App.Token, null);
		}

		private void prvClientSocket_GetBackupsCompleted(object sender, ClientSocketClass.GetBackupsCompletedEventArgs e)
		{
			if (e.Error == null)
			{
				if (e.Result == Result.Successful)
				{
					this.prvFileNames = e.FileNames;
					if (this.prvFileNames != null)
					{
						this.prvViewModel.Backups = Helper.ToObservableCollection<string>(e.FileNames);
						this.prvViewModel.FileBackupCount = this.prvViewModel.Backups.Count;
					}
				}
				else
				{
					ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
				}
			}
			else
			{
				ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			this.uxBusyIndicator.Hide();
		}

		private void prvClientSocket_GetInternalBackupCompleted(object sender, ClientSocketClass.GetInternalBackupCompletedEventArgs e)
		{
			this.uxBusyIndicator.Hide();
			if (e.Error != null)
			{
				ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
			{
				if (e.Result == Result.Successful)
				{
					this.prvClientSocket.GetBackupsAsync(Minolin.DeviceConsole.UI.App.Token, null);
					ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
					return;
				}
				ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
		}

		private void prvClientSocket_RemoveBackupCompleted(object sender, ClientSocketClass.RemoveBackupCompletedEventArgs e)
		{
			this.uxBusyIndicator.Hide();
			if (e.Error != null)
			{
				ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
				return;
			}
			if (e.Result != Result.Successful)
			{
				ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
				return;
			}
			var userState = (string)e.UserState;
			if (userState != null)
			{
				this.prvViewModel.Backups.Remove(userState);
			}
		}

		private void prvClientSocket_RestoreBackupCompleted(object sender, ClientSocketClass.RestoreBackupCompletedEventArgs e)
		{
			this.uxBusyIndicator.Hide();
			if (e.Error != null)
			{
				ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
			else
			{
				if (e.Result == Result.Successful)
				{
					ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_DatabaseRestoredLoginAgain, Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
					return;
				}
				ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
			}
		}

		private void Refresh()
		{
			if (this.prvViewModel.Backups != null)
			{
				this.prvViewModel.Backups.Clear();
				this.prvViewModel.Backups = null;
			}
			if (this.prvFileNames != null)
			{
				this.prvFileNames.Clear();
				this.prvFileNames = null;
			}
			this.prvClientSocket.GetBackupsAsync(Minolin.DeviceConsole.UI.App.Token, null);
			this.uxBusyIndicator.Show();
		}

		private void uxAddButton_Click(object sender, RoutedEventArgs e)
		{
			this.prvClientSocket.GetInternalBackupAsync(Minolin.DeviceConsole.UI.App.Token, null);
			this.uxBusyIndicator.Show();
		}

		private void uxDeleteButton_Click(object sender, RoutedEventArgs e)
		{
			if (this.prvViewModel.SelectedBackup == null)
			{
				ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
				return;
			}
			if (ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConfirmDeleteSelectedItems, Minolin.DeviceConsole.Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) == MessageResult.Yes)
			{
				this.prvClientSocket.RemoveBackupAsync(Minolin.DeviceConsole.UI.App.Token, this.prvViewModel.SelectedBackup, this.prvViewModel.SelectedBackup);
			}
		}

		private void uxRestoreButton_Click(object sender, RoutedEventArgs e)
		{
			if (this.prvViewModel.SelectedBackup == null)
			{
				return;
			}
			if (ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConfirmRestoreBackupFile, Minolin.DeviceConsole.Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) != MessageResult.Yes)
			{
				return;
			}
			this.prvClientSocket.RestoreBackupAsync(Minolin.DeviceConsole.UI.App.Token, this.prvViewModel.SelectedBackup, this.prvViewModel.SelectedBackup);
			this.uxBusyIndicator.Show();
		}
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            bool contentLoaded = this._contentLoaded;
            if (!contentLoaded)
            {
                this._contentLoaded = true;
                System.Uri resourceLocator = new System.Uri("/Minolin.DeviceConsole.UI;component/backupmanegementlist.xaml", System.UriKind.Relative);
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
                    ((BackupManagementList)target).Loaded += new System.Windows.RoutedEventHandler(this.BackupManagementList_Loaded);
                    return;
                case 2:
                    this.uxAddButton = (System.Windows.Controls.Button)target;
                    this.uxAddButton.Click += new System.Windows.RoutedEventHandler(this.uxAddButton_Click);
                    return;
                case 3:
                    this.uxDeleteButton = (System.Windows.Controls.Button)target;
                    this.uxDeleteButton.Click += new System.Windows.RoutedEventHandler(this.uxDeleteButton_Click);
                    return;
                case 4:
                    this.uxSettingButton = (System.Windows.Controls.Button)target;
                    this.uxSettingButton.Click += new System.Windows.RoutedEventHandler(this.uxSettingButton_Click);
                    return;
                case 5:
                    this.uxRestoreButton = (System.Windows.Controls.Button)target;
                    this.uxRestoreButton.Click += new System.Windows.RoutedEventHandler(this.uxRestoreButton_Click);
                    return;
                case 6:
                    this.uxBackupFiles = (System.Windows.Controls.GroupBox)target;
                    return;
                case 7:
                    this.uxBusyIndicator = (Solmevel.Presentation.Controls.BusyIndicator)target;
                    return;
            }
            this._contentLoaded = true;
        }

		private void uxSettingButton_Click(object sender, RoutedEventArgs e)
		{
			new BackupSettingWindow().ShowDialog();
		}
	}

	internal class BackupManagementViewModel : Solmevel.DataEntity
	{
		public System.Collections.ObjectModel.ObservableCollection<string> Backups
		{
			get
			{
				return this.GetValue<System.Collections.ObjectModel.ObservableCollection<string>>("Backups");
			}
			set
			{
				this.SetValue<System.Collections.ObjectModel.ObservableCollection<string>>("Backups", value);
			}
		}

		public int FileBackupCount
		{
			get
			{
				return this.GetValue<int>("FileBackupCount");
			}
			set
			{
				this.SetValue<int>("FileBackupCount", value);
			}
		}

		public string SelectedBackup
		{
			get
			{
				return this.GetValue<string>("SelectedBackup");
			}
			set
			{
				this.SetValue<string>("SelectedBackup", value);
			}
		}
	}
}
