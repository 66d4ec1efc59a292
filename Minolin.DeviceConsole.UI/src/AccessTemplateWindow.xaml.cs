/*
 * Lets the user create or edit an access template by ticking nodes in a tree of access details,
 * and sends the result to the service through an asynchronous client socket. With no template
 * given, the Loaded handler fetches a template from the service and builds a fresh tree from its
 * details. With a template given, the editing constructor builds the tree from that template at
 * once. Save rebuilds the detail objects from the current selection and calls add or edit. The
 * completion handlers then show errors, re-read the template after an edit, and close the dialog.
 */
namespace Minolin.DeviceConsole.UI
{
    using System;
    using System.Windows;
    using Solmevel.ServiceModel;
    using Minolin.DeviceConsole.ClientSocket;
    using Minolin.Presentation.Controls;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Collections.ObjectModel;
    using Minolin.DeviceConsole.Resource;
    using System.Linq;

    public partial class AccessTemplateWindow : Window
    {
        /// <summary>
        /// Service client created per window; after each request the window reacts through its Get,
        /// Add and Edit completion events.
        /// </summary>
        ClientSocketClass prvClientSocket;
        AccessTemplateWindowViewModel prvViewModel;
        /// <summary>
        /// Template being edited, or null while creating a new one. The add handler sets it to the
        /// template returned by the service. The edit path copies the refreshed fields into it, so
        /// the object passed to the editing constructor is updated in place.
        /// </summary>
        AccessTemplate prvCurrentAccessTempalate;
        /// <summary>
        /// Map from AccessID to display name, used by Access to label tree nodes; IDs missing from
        /// it keep the node's existing label.
        /// </summary>
        Dictionary<int, string> prvAccessResource;
        /// <summary>
        /// Initializes a new instance of the <see cref="AccessTemplateWindow"/> class.
        /// </summary>
        public AccessTemplateWindow()
        {
            InitializeComponent();

            this.prvViewModel = new AccessTemplateWindowViewModel();

            // The Get and Add completion handlers are attached for both uses of the window; the
            // Edit handler is attached only by the editing constructor.
            this.prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            this.prvAccessResource = Helper.GetAccessfromResource();
            this.prvClientSocket.GetAccessTemplateCompleted += this.prvClientSocket_GetAccessTemplateCompleted;
            this.prvClientSocket.AddAccessTemplateCompleted += this.prvClientSocket_AddAccessTemplateCompleted;

            this.Loaded += this.AccessTemplateWindow_Loaded;
        }

        public AccessTemplateWindow(AccessTemplate accesstemplate)
            : this()
        {
            this.prvCurrentAccessTempalate = accesstemplate;

            // A null template leaves the window in create mode, the same as the parameterless
            // constructor.
            if (this.prvCurrentAccessTempalate != null)
            {
                this.prvClientSocket.EditAccessTemplateCompleted += this.prvClientSocket_EditAccessTemplateCompleted;

                // Builds root nodes from the template's details under the property name
                // AccessTemplateDetails, then runs Access over the tree to set each node's tick
                // from IsGranted and its localized label.
                this.prvViewModel.AccessTree = Helper.ToObservableCollection<ItemTreeEntity>(ItemTreeEntity.ConvertToItemTree<AccessTemplateDetail>(null, this.prvCurrentAccessTempalate.AccessTemplateDetails, "AccessTemplateDetails", null));
                ItemTreeEntity.ScanningItemTree(this.prvViewModel.AccessTree, Access);

                this.prvViewModel.AccessTemplateName = this.prvCurrentAccessTempalate.Name;

                //Get Items by ITemTree And Select All
                if (this.prvViewModel.AccessTree != null)
                {
                    // Marks each node in the list returned by GetTreeToList as IsChildSelected and
                    // changeable, not only the roots.
                    ObservableCollection<ItemTreeEntity> lstItem = ItemTreeEntity.GetTreeToList(this.prvViewModel.AccessTree);
                    if (lstItem != null)
                    {
                        foreach (ItemTreeEntity item in lstItem)
                        {
                            item.IsChildSelected = true;
                            item.IsAbleChange = true;

                        }
                    }
                }


                // No request is pending in edit mode, because Loaded skips the fetch when a
                // template was given, so the busy indicator is hidden here.
                this.uxBusyIndicator.Hide();
            }
        }


        #region EventHandler

        void AccessTemplateWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Only create mode fetches. This call carries no ID and no user state, so the Get
            // handler takes its null-UserState branch and builds a fresh tree.
            if (this.prvCurrentAccessTempalate == null)
            {
                this.prvClientSocket.GetAccessTemplateAsync(App.Token, null, null, true);
                this.uxBusyIndicator.Show();
            }



            this.DataContext = this.prvViewModel;
        }

        /// <summary>
        /// DataReceive with a returned template stores it and closes the dialog with true.
        /// Duplicate warns about the name, other results show the text from Helper.GetMessage, and
        /// a transport error shows the connection message; the busy indicator is hidden on each
        /// path.
        /// </summary>
        void prvClientSocket_AddAccessTemplateCompleted(object sender, ClientSocketClass.AddAccessTemplateCompletedEventArgs e)
        {

            if (e.Error == null)
            {
                if (e.Result == Result.DataReceive)
                {
                    if (e.AccessTemplate != null)
                    {
                        prvCurrentAccessTempalate = e.AccessTemplate;

                        try
                        {
                            // Setting DialogResult throws InvalidOperationException when the
                            // window was not opened with ShowDialog; the empty catch ignores that
                            // so the handler goes on to hide the indicator.
                            this.DialogResult = true;
                        }
                        catch { }
                    }
                    this.uxBusyIndicator.Hide();
                }
                else if (e.Result == Result.Duplicate)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_DuplicatedName, Resource.Properties.Resources.Information,
                       MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                    this.uxBusyIndicator.Hide();
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error,
                     MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    this.uxBusyIndicator.Hide();
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error,
                 MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                this.uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// A successful edit does not close the window here. It re-reads the saved template by the
        /// ID passed as user state in uxSaveButton_Click, so the Get handler can copy the stored
        /// values and then close.
        /// </summary>
        private void prvClientSocket_EditAccessTemplateCompleted(object sender, ClientSocketClass.EditAccessTemplateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.DataReceive)
                {
                    if (e.UserState != null)
                    {
                        int id = (int)e.UserState;
                        // Passing id again as user state routes the reply to the Get handler's
                        // non-null UserState branch. Example: editing template 7 calls Get with ID
                        // 7 and user state 7.
                        this.prvClientSocket.GetAccessTemplateAsync(App.Token, id, null, true, id);
                    }
                }
                else if (e.Result == Result.Duplicate)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_DuplicatedName, Resource.Properties.Resources.Information,
                       MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error,
                     MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error,
                 MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            // Hidden on every path, including the re-read; the Get handler hides it again when
            // that reply arrives.
            this.uxBusyIndicator.Hide();
        }


        /// <summary>
        /// UserState tells the two callers apart: null is the initial load in create mode, non-null
        /// is the re-read after an edit. Errors close the dialog with false only on the initial
        /// load; a failed re-read leaves the window open.
        /// </summary>
        void prvClientSocket_GetAccessTemplateCompleted(object sender, ClientSocketClass.GetAccessTemplateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.DataReceive)
                {
                    if (e.UserState == null)
                    {
                        if (e.AccessTemplates != null)
                        {
                            // Only the first returned template is used as the source of the tree,
                            // and only while no template is being edited.
                            AccessTemplate accessTemplate = e.AccessTemplates.FirstOrDefault();
                            if (accessTemplate != null && this.prvCurrentAccessTempalate == null)
                            {
                                // Assigned directly here, whereas the editing constructor wraps
                                // the converted tree with Helper.ToObservableCollection.
                                this.prvViewModel.AccessTree = ItemTreeEntity.ConvertToItemTree<AccessTemplateDetail>(null, accessTemplate.AccessTemplateDetails, "AccessTemplateDetails", null);

                                if (this.prvViewModel.AccessTree != null)
                                {
                                    ItemTreeEntity.ScanningItemTree(this.prvViewModel.AccessTree, this.Access);

                                    //Get Items by ITemTree And Select All
                                    if (this.prvViewModel.AccessTree != null)
                                    {
                                        ObservableCollection<ItemTreeEntity> lstItem = ItemTreeEntity.GetTreeToList(this.prvViewModel.AccessTree);
                                        if (lstItem != null)
                                        {
                                            foreach (ItemTreeEntity item in lstItem)
                                            {
                                                item.IsChildSelected = true;
                                                item.IsAbleChange = true;

                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // Reached when no template came back or a template is being
                                // edited; shows a fixed message under the error caption.
                                ExMessageBoxWpf.ShowMessageBox(this, "Access template window line 179", Resource.Properties.Resources.Error,
                                        MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                            }
                        }
                    }
                    else
                    {
                        if (e.AccessTemplates != null)
                        {
                            AccessTemplate editAccessTemplate = e.AccessTemplates.FirstOrDefault();

                            if (editAccessTemplate != null && this.prvCurrentAccessTempalate != null)
                            {
                                // Copies into the existing object rather than replacing the
                                // reference, so the object passed to the constructor carries the
                                // new Timestamp, Name and details.
                                this.prvCurrentAccessTempalate.Timestamp = editAccessTemplate.Timestamp;
                                this.prvCurrentAccessTempalate.Name = editAccessTemplate.Name;
                                this.prvCurrentAccessTempalate.AccessTemplateDetails = editAccessTemplate.AccessTemplateDetails;

                                try
                                {
                                    this.DialogResult = true;
                                }
                                catch { }
                            }
                        }
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error,
                     MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

                    // A failed initial load closes the create window with false.
                    if (e.UserState == null)
                    {
                        try
                        {
                            this.DialogResult = false;
                        }
                        catch { }
                    }
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error,
                 MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                if (e.UserState == null)
                {
                    try
                    {
                        this.DialogResult = false;
                    }
                    catch { }
                }
            }

            this.uxBusyIndicator.Hide();
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DialogResult = false;
            }
            catch { }
        }


        /// <summary>
        /// Checks the name, then rebuilds the detail objects from the current selection with
        /// SelectedAccess. It collects the roots that are not unticked and sends them through add
        /// or edit. At least one such root is required.
        /// </summary>
        private void uxSaveButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.prvViewModel.AccessTemplateName))
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CompleteData, Resource.Properties.Resources.Information,
                   MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            if (this.prvViewModel.AccessTree != null)
            {
                // The scan replaces each kept node's ObjectTree with a new detail, so after Save
                // the tree holds rebuilt details rather than the loaded ones.
                ItemTreeEntity.ScanningItemTree(this.prvViewModel.AccessTree, this.SelectedAccess);

                // Only root nodes are filtered here, undetermined ones kept as in the scan; selected
                // descendants go with their roots through the detail lists built by the scan.
                List<AccessTemplateDetail> lstAccess = this.prvViewModel.AccessTree.Where(a => a.IsSelected != false).Select(a => (AccessTemplateDetail)a.ObjectTree).ToList();

                // An empty list, for example when every root is unticked, shows
                // Err_SelectOneAccess and sends nothing.
                if (lstAccess != null && lstAccess.Count > 0)
                {
                    if (this.prvCurrentAccessTempalate == null)
                    {
                        AccessTemplate accessTemplate = new AccessTemplate();
                        accessTemplate.AccessTemplateDetails = lstAccess;

                        if (this.prvViewModel != null)
                        {
                            accessTemplate.Name = this.prvViewModel.AccessTemplateName;
                            this.prvClientSocket.AddAccessTemplateAsync(App.Token, accessTemplate);
                        }
                    }
                    else
                    {
                        // An edit sends both the current template and a new one built from the
                        // name and the rebuilt details, with the template ID as user state for the
                        // Edit handler.
                        AccessTemplate newAccessTemplate = new AccessTemplate();
                        newAccessTemplate.AccessTemplateDetails = lstAccess;

                        if (this.prvViewModel != null)
                        {
                            newAccessTemplate.Name = this.prvViewModel.AccessTemplateName;

                            this.prvClientSocket.EditAccessTemplateAsync(App.Token, this.prvCurrentAccessTempalate, newAccessTemplate, this.prvCurrentAccessTempalate.ID);
                        }
                    }
                    // Shown after either request; the matching completion handler hides it.
                    this.uxBusyIndicator.Show();
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_SelectOneAccess, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                }

            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Scan callback used when loading; Item is the node's AccessTemplateDetail. Example: a
        /// detail with IsGranted false shows unticked, and its AccessID is looked up in
        /// prvAccessResource for the label.
        /// </summary>
        void Access(object Item, ItemTreeEntity itemtree)
        {
            // A null Item casts to null and is skipped; an object of another type makes the cast
            // throw.
            AccessTemplateDetail template = (AccessTemplateDetail)Item;
            if (template != null)
            {
                itemtree.IsChildSelected = true;
                itemtree.IsSelected = template.IsGranted;
                if (prvAccessResource.ContainsKey(template.AccessID))
                {
                    itemtree.NameNode = prvAccessResource[template.AccessID];
                }

            }
        }

        /// <summary>
        /// Scan callback used when saving. It replaces the node's detail with a fresh copy holding
        /// only AccessID, IsGranted and an empty child list, then appends that copy to the detail
        /// in the parent node's ObjectTree. Ticked and undetermined (null) nodes are kept; unticked
        /// nodes keep their old ObjectTree and are added nowhere.
        /// </summary>
        private void SelectedAccess(object Item, ItemTreeEntity itemtree)
        {
            AccessTemplateDetail template = (AccessTemplateDetail)Item;
            AccessTemplateDetail SelecetedTemplate = new AccessTemplateDetail();
            if ((itemtree != null) && (template != null))
            {
                // A node left in an undetermined state is rebuilt like a selected one, so its
                // selected children have a rebuilt detail to be added to.
                if (itemtree.IsSelected != false)
                {

                    SelecetedTemplate.AccessID = template.AccessID;
                    // IsGranted is copied from the loaded detail, not taken from the tick; the
                    // tick only decides whether the node is kept.
                    SelecetedTemplate.IsGranted = template.IsGranted;
                    SelecetedTemplate.AccessTemplateDetails = new List<AccessTemplateDetail>();
                    itemtree.ObjectTree = SelecetedTemplate;
                    // Roots have no parent and are gathered afterwards by the Where filter in
                    // uxSaveButton_Click. A child is appended to whatever detail its parent node
                    // holds at that moment; if the parent was rebuilt earlier in the same scan,
                    // that is the parent's new empty list.
                    if (itemtree.Parentnode != null)
                    {
                        AccessTemplateDetail parentAccess = (AccessTemplateDetail)itemtree.Parentnode.ObjectTree;

                        parentAccess.AccessTemplateDetails.Add(SelecetedTemplate);

                    }

                }
            }
        }
        #endregion


    }
}
