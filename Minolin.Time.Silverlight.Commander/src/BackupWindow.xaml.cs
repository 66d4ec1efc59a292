/*
 * Lists a user's server-side backups in a Silverlight child window and lets the user create,
 * restore or delete one through an asynchronous backup service client. The constructor attaches
 * one handler to each completion event and binds the window to a ViewModel. Each button click only
 * starts a call and shows the busy indicator; the matching Completed handler hides the indicator
 * and then updates the list or shows a message. Opening the window requests the file list, a new
 * backup is appended from the server's reply, and a deleted entry is removed using the object
 * passed along with the call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.BackupServiceReference;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using System.Collections.ObjectModel;

namespace Minolin.Time.Silverlight.Commander
{
    public partial class BackupWindow : ChildWindow
    {
        /// <summary>
        /// One client instance serves every call, so its completion handlers are attached once in
        /// the constructor.
        /// </summary>
        private BackupServiceClient prvBackupClient;
        private ViewModel prvViewModel = new ViewModel();

        public BackupWindow()
        {
            InitializeComponent();
     
            prvBackupClient = new BackupServiceClient();
            prvBackupClient.GetBackupFilesCompleted += new EventHandler<GetBackupFilesCompletedEventArgs>(prvBackupClient_GetBackupFilesCompleted);

            prvBackupClient.BackupCompleted += new EventHandler<BackupCompletedEventArgs>(prvBackupClient_BackupCompleted);

            prvBackupClient.RestoreCompleted += new EventHandler<RestoreCompletedEventArgs>(prvBackupClient_RestoreCompleted);
            prvBackupClient.DeleteCompleted += new EventHandler<DeleteCompletedEventArgs>(prvBackupClient_DeleteCompleted);

            // Binding the window to the view model lets the XAML reach BackupFiles and
            // SelectedFile.
            this.DataContext = prvViewModel;
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            // The indicator stays visible until prvBackupClient_GetBackupFilesCompleted hides it.
            prvBackupClient.GetBackupFilesAsync();
        }

        void prvBackupClient_GetBackupFilesCompleted(object sender, GetBackupFilesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // Replacing the whole collection raises the property change the ListBox binds to;
                // Remove later relies on this collection being set, so it assumes the list
                // loaded first.
                this.prvViewModel.BackupFiles = e.Result;
            }
            else
            {
                // On a connection error the collection is not assigned, so on first load it stays
                // null.
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        void prvBackupClient_DeleteCompleted(object sender, DeleteCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The user state is the BackupFile passed as the third argument to
                    // DeleteAsync, so the same object is removed from the bound collection.
                    this.prvViewModel.BackupFiles.Remove((BackupFile)e.UserState);
                }
                else
                {
                    // The failure's ErrorType name is used as the resource key for the localized
                    // message.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        void prvBackupClient_RestoreCompleted(object sender, RestoreCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A successful restore changes nothing in this window; only failures are reported.
                if (e.Result.IsSucceeded)
                {
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        void prvBackupClient_BackupCompleted(object sender, BackupCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The reply holds semicolon-separated fields in the order full name, file
                    // name, size and date, matching indexes 0 to 3 below.
                    var lvalues = e.Result.Value.Split(';');
                    // The collection is created here when the list never loaded, so the new backup
                    // can still be shown.
                    if (this.prvViewModel.BackupFiles == null)
                        this.prvViewModel.BackupFiles = new ObservableCollection<BackupFile>();
                    this.prvViewModel.BackupFiles.Add(new BackupFile 
                    {  DateTime = DateTime.Parse(lvalues[3]),
                       FileName = lvalues[1],
                       FullName = lvalues[0],
                       Size = lvalues[2]
                    });
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to false closes the child window.
            this.DialogResult = false;
        }

        private void uxBackupButton_Click(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.Loading);
            // The backup is made for the current user, and the new entry arrives in
            // prvBackupClient_BackupCompleted.
            prvBackupClient.BackupAsync(GlobalData.CurrentUser.UserID);
        }

        private void uxDeleteButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.SelectedFile != null)
            {
                // The callback runs after the user answers, and deletion starts only on Yes.
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, "",
                    MessageBoxButtons.YesNo, r =>
                    {
                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(TextResource.Resources.Deleting);
                            // SelectedFile is read again when the user answers, and the same
                            // object is passed as user state for prvBackupClient_DeleteCompleted.
                            prvBackupClient.DeleteAsync(this.prvViewModel.SelectedFile.FullName, GlobalData.CurrentUser.UserID,this.prvViewModel.SelectedFile);
                        }
                    });
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void uxRestoreButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.SelectedFile != null)
            {
                uxBusyIndicator.Show(TextResource.Resources.Loading);
                // The restore is identified by the selection's FullName and the current user's ID.
                prvBackupClient.RestoreAsync(this.prvViewModel.SelectedFile.FullName, GlobalData.CurrentUser.UserID);
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
            }
        }
    }

    /// <summary>
    /// Each property reads and writes a value keyed by its own name through the base class's
    /// GetValue and SetValue.
    /// </summary>
    public class ViewModel : NotifyPropertyChanged
    {
        public ObservableCollection<BackupFile> BackupFiles
        {
            get { return GetValue<ObservableCollection<BackupFile>>("BackupFiles"); }
            set { SetValue<ObservableCollection<BackupFile>>("BackupFiles", value); }
        }

        public BackupFile SelectedFile
        {
            get { return GetValue<BackupFile>("SelectedFile"); }
            set { SetValue<BackupFile>("SelectedFile", value); }
        }
    }
}
