/*
 * Shows access templates fetched from the device service and lets the user search them by name,
 * create, edit and delete them. The constructor builds the view model and the socket client and
 * subscribes to its completion events. Search and delete start asynchronous calls and show the
 * busy indicator. The matching completion handler either updates the view model or shows an error,
 * and always hides the indicator. Selecting or editing an item goes through the view model's
 * SelectedAccessItem, which rebuilds the access tree shown beside the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation;
using Minolin.DeviceConsole.Resource.Properties;
using Solmevel;
using Solmevel.Presentation;
using Minolin.Presentation.Controls;
using System.Windows.Interop;
using Minolin.Presentation.Markup;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for AccessTemplateList.xaml
    /// </summary>
    public partial class AccessTemplateList : UserControl
    {
        AccessTemplateViewModel prvViewModel;
        ClientSocketClass prvClientSocket;
        IntPtr prvHwndOwner;
        /// <summary>
        /// Maps access IDs to display names; the same dictionary instance is shared with the view
        /// model for naming tree nodes.
        /// </summary>
        Dictionary<Int32, string> prvAccessResource;

        public AccessTemplateList()
        {
            InitializeComponent();

            this.prvViewModel = new AccessTemplateViewModel();

            this.prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);

            //Loads access resources
            this.prvAccessResource = Helper.GetAccessfromResource();
            // The view model reads this map whenever a non-null item is selected, so it has to be
            // assigned before any selection happens.
            this.prvViewModel.AccessResource = this.prvAccessResource;

            prvClientSocket.GetAccessTemplateCompleted += new EventHandler<ClientSocketClass.GetAccessTemplateCompletedEventArgs>(prvClientSocket_GetAccessTemplateCompleted);
            prvClientSocket.RemoveAccessTemplateCompleted += new EventHandler<ClientSocketClass.RemoveAccessTemplateCompletedEventArgs>(prvClientSocket_RemoveAccessTemplateCompleted);
            

            this.Loaded += new RoutedEventHandler(AccessTemplateList_Loaded);

        }

        void AccessTemplateList_Loaded(object sender, RoutedEventArgs e)
        {
            // The window handle exists only once the control sits in a presented window, which is
            // why this runs in Loaded rather than in the constructor.
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            this.prvHwndOwner = source.Handle;

            DataContext = this.prvViewModel;

            // Defaults the match mode to the first combo entry; FirstOrDefault yields null when
            // the list is empty. The reset handler nulls it again, and Loaded does not repeat this
            // step.
            if (prvViewModel.SelectedAccessCondittion == null)
                prvViewModel.SelectedAccessCondittion = (uxAccessTemplateNameConditionComboBox.ItemsSource as List<NameIDPair>).FirstOrDefault();

        }

        void prvClientSocket_RemoveAccessTemplateCompleted(object sender, ClientSocketClass.RemoveAccessTemplateCompletedEventArgs e)
        {

            // A non-null Error means the call itself failed, so a generic connection message is
            // shown; a non-success Result is a service answer, mapped to text by
            // Helper.GetMessage.
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // UserState is the template ID that the delete handler passed as the last
                    // argument of RemoveAccessTemplateAsync. If no row has that ID, Remove gets
                    // null and the list is unchanged.
                    int atID = (int)e.UserState;
                    prvViewModel.AccessTemplates.Remove(prvViewModel.AccessTemplates.FirstOrDefault(n => n.ID == atID));

                    //erases selected item
                    prvViewModel.SelectedAccessItem = null;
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

            // Reached on every outcome, pairing with the Show made after
            // RemoveAccessTemplateAsync.
            uxBusyIndicator.Hide();
        }

        void prvClientSocket_GetAccessTemplateCompleted(object sender, ClientSocketClass.GetAccessTemplateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // Replaces the whole collection. Each row keeps a reference to its service
                    // AccessTemplate, which editing and tree building use later.
                    prvViewModel.AccessTemplates = Helper.ToObservableCollection(e.AccessTemplates.Select<AccessTemplate, AccessTemplateItemViewModel>(n => new AccessTemplateItemViewModel() { ID = n.ID, Name = n.Name, AccessTemplate = n }));
                    prvViewModel.AccessCount = e.AccessTemplates.Count;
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

            uxBusyIndicator.Hide();
        }

        private void uxAccessTemplate_Click(object sender, RoutedEventArgs e)
        {
            // A null template opens the window for a new template. Its result is ignored and the
            // list is not reloaded.
            AccessTemplateWindow accessTemplateWindow = new AccessTemplateWindow(null);
            accessTemplateWindow.ShowDialog();
        }
        
        private void uxSearchAccessTemplateButton_Click(object sender, RoutedEventArgs e)
        {

            if (prvViewModel != null)
            {
                // Stays null when no name is typed, so the request then has no name filter. With
                // "adm" and condition 2 the pattern becomes "adm%"; condition 1 gives "%adm%",
                // condition 3 gives "%adm". Any other ID leaves it null.
                string name = null;

                if (!String.IsNullOrEmpty(prvViewModel.AccessTemplateName))
                {
                    if (prvViewModel.SelectedAccessCondittion != null)
                    {
                        switch (prvViewModel.SelectedAccessCondittion.ID)
                        {
                            case 1:
                                name = String.Format("%{0}%", prvViewModel.AccessTemplateName);
                                break;

                            case 2:
                                name = String.Format("{0}%", prvViewModel.AccessTemplateName);
                                break;

                            case 3:
                                name = String.Format("%{0}", prvViewModel.AccessTemplateName);
                                break;
                        }
                    }

                    
                    else
                    {
                        // A name without a match mode sends no request.
                        ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_CompleteData, Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                        return;
                    }
                }

                prvClientSocket.GetAccessTemplateAsync(App.Token, null, name, true, null);

                // Shown after the call starts and hidden by
                // prvClientSocket_GetAccessTemplateCompleted.
                uxBusyIndicator.Show();
            }
            
        }

        private void uxResetAccessTemplateButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting SelectedAccessItem to null also clears the tree. Clear keeps the same
            // collection instance bound to the grid instead of replacing it.
            prvViewModel.SelectedAccessCondittion = null;
            prvViewModel.AccessTemplateName = "";
            prvViewModel.SelectedAccessItem = null;
            prvViewModel.AccessTemplates.Clear();
            prvViewModel.AccessCount = 0;
            
        }

        private void uxEditAccessTemplateButton_Click(object sender, RoutedEventArgs e)
        {

            if (prvViewModel.SelectedAccessItem != null)
            {
                // An operator may not edit the access template assigned to their own account.
                if(App.CurrentOperator.AccessTemplateID != prvViewModel.SelectedAccessItem.AccessTemplate.ID)
                {

                    AccessTemplateWindow accessTemplateWindow = new AccessTemplateWindow(prvViewModel.SelectedAccessItem.AccessTemplate);
                    // The dialog gets the row's AccessTemplate object, and the row's Name is
                    // copied back from it after a true result.
                    if (accessTemplateWindow.ShowDialog() == true)
                    {
                        AccessTemplateItemViewModel item = prvViewModel.SelectedAccessItem;
                        // Clearing and then restoring the selection runs the view model's
                        // SelectedAccessItem handling twice, so the tree is cleared and then
                        // rebuilt from the edited details.
                        prvViewModel.SelectedAccessItem = null;
                        item.Name = item.AccessTemplate.Name;
                        prvViewModel.SelectedAccessItem = item;
                    }


                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_AccessDenied, Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                }

                
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
            
            

        }

        private void uxDeleteAccessTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel != null && prvViewModel.SelectedAccessItem!=null)
            {
                MessageResult result = ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConfirmDeleteSelectedItems, Minolin.DeviceConsole.Resource.Properties.Resources.Question, MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question);

                if (result == MessageResult.Yes)
                {
                    // The ID passed last comes back as UserState in
                    // prvClientSocket_RemoveAccessTemplateCompleted, which uses it to find the row
                    // to drop.
                    prvClientSocket.RemoveAccessTemplateAsync(App.Token, prvViewModel.SelectedAccessItem.AccessTemplate, prvViewModel.SelectedAccessItem.ID);
                    uxBusyIndicator.Show();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_SelectOneItem, Minolin.DeviceConsole.Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
            }
        }

        #region ObjectTree methods

        /// <summary>
        /// Fills a tree node from an AccessTemplateDetail, like InitializeAccess in the view model,
        /// but also sets IsChildSelected. Casting a null Item succeeds, so null reaches the else
        /// branch.
        /// </summary>
        void Access(object Item, ItemTreeEntity itemtree)
        {
            AccessTemplateDetail acftTempDetail = (AccessTemplateDetail)Item;

            if (Item != null)
            {
                itemtree.ObjectID = acftTempDetail.AccessID;
                itemtree.IsChildSelected = true;
                itemtree.IsSelected = acftTempDetail.IsGranted;
                // IDs missing from the resource map leave NameNode as it was.
                if (this.prvAccessResource.ContainsKey(acftTempDetail.AccessID))
                {
                    itemtree.NameNode = this.prvAccessResource[acftTempDetail.AccessID];
                }
                
                
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "AccessTemplateList Line 211", Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        #endregion
    }
}
