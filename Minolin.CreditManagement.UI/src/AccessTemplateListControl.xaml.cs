/*
 * Lists access templates in a grid and adds, edits or removes them through one ClientSocketClass,
 * whose completion events drive the UI. On load it starts two requests at once. One fetches the
 * full access list, which is cached for the editor window; the other fetches the templates for the
 * grid. Add and Edit open AccessTemplateWindow modally and reload the templates when it returns
 * true. Remove asks for confirmation and reloads after the service reports success. Each request
 * shows the busy indicator before it starts, its completion hides it again, and any failure goes
 * to ShowError.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// The access templates tab: lists the templates and opens AccessTemplateWindow to add or
    /// edit one (with the full access list); removes the selected one.
    /// </summary>
    public partial class AccessTemplateListControl : UserControl
    {
        /// <summary>
        /// One client carries every request of this control, and the handlers subscribed in the
        /// constructor are where all the results come back.
        /// </summary>
        private readonly ClientSocketClass prvClientSocket;
        /// <summary>
        /// Null until GetAccessesCompleted succeeds, so Add or Edit clicked before then, or after a
        /// failed load, hands AccessTemplateWindow a null access list.
        /// </summary>
        private List<Access> prvAccesses;

        public AccessTemplateListControl()
        {
            InitializeComponent();
            this.prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            this.prvClientSocket.GetAccessesCompleted += this.prvClientSocket_GetAccessesCompleted;
            this.prvClientSocket.GetAccessTemplatesCompleted += this.prvClientSocket_GetAccessTemplatesCompleted;
            this.prvClientSocket.RemoveAccessTemplateCompleted += this.prvClientSocket_RemoveAccessTemplateCompleted;
            this.Loaded += this.AccessTemplateListControl_Loaded;
        }

        /// <summary>
        /// Both requests are in flight together and may complete in either order; each has its own
        /// Show here, paired with the Hide in its completion handler.
        /// </summary>
        private void AccessTemplateListControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.uxBusyIndicator.Show();
            this.prvClientSocket.GetAccessesAsync(App.Token);
            this.uxBusyIndicator.Show();
            this.prvClientSocket.GetAccessTemplatesAsync(App.Token);
        }

        private void prvClientSocket_GetAccessesCompleted(object sender, ClientSocketClass.GetAccessesCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            // Success needs both no transport error and Result.Ok; on failure the cache keeps its
            // previous value and ShowError gets null for a transport error or the service's Result
            // otherwise.
            if (e.Error == null && e.Result == Result.Ok)
                this.prvAccesses = e.Accesses;
            else
                ShowError(e.Error == null ? e.Result : (Result?)null);
        }

        private void prvClientSocket_GetAccessTemplatesCompleted(object sender, ClientSocketClass.GetAccessTemplatesCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            // The whole list replaces the grid's source, so any selection in the grid is lost.
            if (e.Error == null && e.Result == Result.Ok)
                this.uxAccessTemplatesDataGrid.ItemsSource = e.AccessTemplates;
            else
                ShowError(e.Error == null ? e.Result : (Result?)null);
        }

        private void prvClientSocket_RemoveAccessTemplateCompleted(object sender, ClientSocketClass.RemoveAccessTemplateCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            // After a removal the list is fetched again rather than the row being dropped locally,
            // so the grid shows what the service now holds.
            if (e.Error == null && e.Result == Result.Ok)
            {
                this.uxBusyIndicator.Show();
                this.prvClientSocket.GetAccessTemplatesAsync(App.Token);
            }
            else
                ShowError(e.Error == null ? e.Result : (Result?)null);
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            OpenTemplate(null);
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            // A click with no selected template does nothing.
            if (this.uxAccessTemplatesDataGrid.SelectedItem is AccessTemplate accessTemplate)
                OpenTemplate(accessTemplate);
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (!(this.uxAccessTemplatesDataGrid.SelectedItem is AccessTemplate accessTemplate))
                return;
            // The removal goes ahead only when the Yes/No question is answered Yes.
            if (ExMessageBoxWpf.ShowMessageBox(Window.GetWindow(this), "آیا از حذف قالب دسترسی اطمینان دارید؟", "", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question) != MessageResult.Yes)
                return;
            this.uxBusyIndicator.Show();
            this.prvClientSocket.RemoveAccessTemplateAsync(App.Token, ref accessTemplate);
        }

        private void OpenTemplate(AccessTemplate accessTemplate)
        {
            // A null template opens the window for a new one; the owner is the window hosting this
            // control.
            var window = new AccessTemplateWindow(accessTemplate, this.prvAccesses) { Owner = Window.GetWindow(this) };
            // ShowDialog returns bool?, so only an explicit true triggers the reload, and a cancel
            // or close leaves the grid as it is.
            if (window.ShowDialog() == true)
            {
                this.uxBusyIndicator.Show();
                this.prvClientSocket.GetAccessTemplatesAsync(App.Token);
            }
        }

        private void ShowError(Result? result)
        {
            ExMessageBoxWpf.ShowMessageBox(Window.GetWindow(this), App.GetMessage(result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
        }
    }
}
