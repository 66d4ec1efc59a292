/*
 * Lets the user create or edit an access template by ticking nodes in a tree of accesses and
 * sending the result to the server. The window binds an AccessTemplateViewModel whose
 * AccessTemplateDetails is a forest of AccessTemplateDetailTree nodes, built from the flat Access
 * list by ParentID. Ticking a node pushes its state down to its descendants and up to its
 * ancestors. Apply checks the name and that at least one node is granted, then sends an
 * asynchronous add or edit request depending on whether OriginalAccessTemplate is null. The
 * matching Completed handler hides the busy indicator and then closes, resets or reloads the form.
 */
using Solmevel;
using Solmevel.Presentation.Controls;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Minolin.CreditManagement.UI
{
    /// <summary>This Window is used to add/edit access templates.</summary>
    public partial class AccessTemplateWindow : Window
    {
        /// <summary>
        /// Gets a ClientSocket instance.
        /// </summary>
        private ClientSocketClass prvClientSocket;

        /// <summary>
        /// Gets the ViewModel instance.
        /// </summary>
        public AccessTemplateViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gets a list of Access that are used to fill the tree.
        /// </summary>
        private List<Access> prvAccesses;

        /// <summary>Initializes a new instance of the AccessTemplateWindow class.</summary>
        public AccessTemplateWindow(AccessTemplate accessTemplate, List<Access> accesses)
        {
            InitializeComponent();
            // Each window owns its own client socket; both Completed handlers are attached below,
            // before Apply can send any request.
            this.prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            this.ViewModel = new AccessTemplateViewModel();
            this.DataContext = ViewModel;

            this.prvClientSocket.AddAccessTemplateCompleted += new EventHandler<ClientSocketClass.AddAccessTemplateCompletedEventArgs>(this.prvClientSocket_AddAccessTemplateCompleted);
            this.prvClientSocket.EditAccessTemplateCompleted += new EventHandler<ClientSocketClass.EditAccessTemplateCompletedEventArgs>(this.prvClientSocket_EditAccessTemplateCompleted);

            // Null here means the window adds a new template; a non-null value switches Apply to
            // an edit request and hides the save-and-exit button.
            ViewModel.OriginalAccessTemplate = accessTemplate;


            // The tree is built with every node ungranted, and the template's stored IDs are
            // applied afterwards by UpdateAccessTemplates. prvAccesses is kept so the add handler
            // can rebuild a fresh tree.
            ViewModel.AccessTemplateDetails = AccessTemplateDetailTree.GetTree(accesses);
            this.prvAccesses = accesses;

            if (accessTemplate != null && accesses != null)
            {
                ViewModel.Name = accessTemplate.Name;

                // Sets each node's IsGranted straight from the stored ID list without parent/child
                // propagation, so the tree shows exactly the saved set.
                ViewModel.UpdateAccessTemplates(accessTemplate.AccessTemplateDetails);
            }
        }

        /// <summary>Handles prvClientSocket_EditAccessTemplate's Completed action.</summary>
        private void prvClientSocket_EditAccessTemplateCompleted(object sender, ClientSocketClass.EditAccessTemplateCompletedEventArgs e)
        {
            // Hidden first so the indicator shown by Apply is cleared on every outcome, including
            // transport errors.
            this.uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                // Setting DialogResult closes the modal window and reports success to the caller.
                if (e.Result == Result.SuccessFul)
                {
                    this.DialogResult = true;                    
                }
                else if (e.Result == Result.ConcurrencyIssue)
                {
                    // A concurrency result means the server copy differs from
                    // OriginalAccessTemplate; the user gets a Yes/No question, and
                    // e.AccessTemplate carries the server's current version.
                    if (ExMessageBoxWpf.ShowMessageBox(
                        this,
                        "در حین ویرایش شما، کاربر دیگری تغییراتی را روی قالب دسترسی اعمال نمود. " +
                            "آیا مایلید آخرین تغییرات را دریافت نمایید؟",
                        "",
                        MessageBoxFaButtons.YesNo,
                        MessageBoxFaIcon.Question) ==
                        MessageResult.Yes)
                    {
                        // On Yes the form is reloaded from the server copy, and that copy becomes
                        // the new original, so the next edit is compared against it. The window
                        // stays open for another try.
                        ViewModel.Name = e.AccessTemplate.Name;
                        ViewModel.UpdateAccessTemplates(e.AccessTemplate.AccessTemplateDetails);
                        ViewModel.OriginalAccessTemplate = e.AccessTemplate;
                    }
                    else
                    {
                        // On No the window closes without saving.
                        this.DialogResult = false;
                    }
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(
                        this,
                        App.GetMessage(e.Result),
                        "خطا",
                        MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Error);
            }
            else
            {
                // A non-null e.Error means the call itself failed rather than returning a result
                // code. It is logged, a generic message is shown, and the window stays open.
                Program.Logger.AddLog("Error in prvClientSocket_EditAccessTemplate", e.Error);
                ExMessageBoxWpf.ShowMessageBox(
                                   this,
                                   App.GetMessage(null),
                                   "خطا",
                                   MessageBoxFaButtons.OK,
                                   MessageBoxFaIcon.Error);
            }
        }

        /// <summary>Handles prvClientSocket_AddAccessTemplate's Completed action.</summary>
        private void prvClientSocket_AddAccessTemplateCompleted(object sender, ClientSocketClass.AddAccessTemplateCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result == Result.SuccessFul)
                {
                    // UserState is the exit flag Apply passed to AddAccessTemplateAsync: true from
                    // the save-and-exit button, false from the OK button.
                    if ((bool)e.UserState)
                    {
                        this.DialogResult = true;
                    }
                    else
                    {
                        // For OK the form is reset for another entry: a new view model with an
                        // empty name and a null OriginalAccessTemplate, rebound as DataContext,
                        // with a fresh ungranted tree from the kept access list.
                        ViewModel = new AccessTemplateViewModel();
                        this.DataContext = ViewModel;
                        ViewModel.AccessTemplateDetails = AccessTemplateDetailTree.GetTree(this.prvAccesses);
                    }
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(
                        this,
                        App.GetMessage(e.Result),
                        "خطا",
                        MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Error);
            }
            else
            {
                // The transport failure is logged and a generic message shown; the entered data
                // stays in the form.
                Program.Logger.AddLog("Error in prvClientSocket_AddAccessTemplate", e.Error);
                ExMessageBoxWpf.ShowMessageBox(
                                   this,
                                   App.GetMessage(null),
                                   "خطا",
                                   MessageBoxFaButtons.OK,
                                   MessageBoxFaIcon.Error);
            }
        }


        #region Handles uxOKButton's Click action.
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // OK saves and, for a new template, leaves the window open for the next entry.
            this.Apply(false);
        }
        #endregion
        #region Handles uxSaveExitButton's Click action.
        private void uxSaveExitButton_Click(object sender, RoutedEventArgs e)
        {
            // Save-and-exit closes the window once the add succeeds.
            this.Apply(true);
        }

        #endregion

        #region Function Apply which saves the changes
        /// <summary>This function validates the form and then sends the request to the server.</summary>
        private void Apply(bool exit)
        {
            // Checks run in order and stop at the first warning, and a name of only spaces counts
            // as empty. HasGranted must be read before GetAccessTemplate, because its getter
            // rebuilds the granted ID list that GetAccessTemplate sends.
            if (ViewModel.Name == null || ViewModel.Name.Trim() ==string.Empty)
                ExMessageBoxWpf.ShowMessageBox(
                   this,
                   "لطفا نام را وارد نمایید",
                   "",
                   MessageBoxFaButtons.OK,
                   MessageBoxFaIcon.Warning);
            else if (ViewModel.HasGranted == false)
                ExMessageBoxWpf.ShowMessageBox(
                   this,
                   "لطفا یک دسترسی را انتخاب نمایید",
                   "",
                   MessageBoxFaButtons.OK,
                   MessageBoxFaIcon.Warning);
            else if (ViewModel.OriginalAccessTemplate == null)
            {
                this.uxBusyIndicator.Show();
                // exit travels as the call's user state and comes back as e.UserState in the add
                // handler.
                this.prvClientSocket.AddAccessTemplateAsync(
                App.Token,
                ViewModel.GetAccessTemplate(),
                exit);
            }
            else
            {
                this.uxBusyIndicator.Show();

                // The edit sends the new template by ref together with OriginalAccessTemplate; the
                // ID comes from the original, and the handler treats a ConcurrencyIssue result as
                // the server copy having changed.
                var req = ViewModel.GetAccessTemplate();
                this.prvClientSocket.EditAccessTemplateAsync(
                App.Token,
                ref req,
                ViewModel.OriginalAccessTemplate,
                false);
            }
        }
        #endregion
        #region Handles uxCancelButton's Click action.
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing with false tells the caller nothing was saved.
            this.DialogResult = false;
        }

        #endregion
        #region Handles LayoutRoot's KeyDown action.
        private void LayoutRoot_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape pressed anywhere in the layout cancels.
            if (e.Key == Key.Escape)
                this.DialogResult = false;
        }
        #endregion
        #region Handles uxOKButton's KeyDown action.
        private void uxOKButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter on a focused button runs the same path as clicking it; the click handlers
            // ignore their null arguments.
            if (e.Key == Key.Enter)
                uxOKButton_Click(null, null);
        }
        #endregion
        #region Handles uxSaveExitButton's KeyDown action.
        private void uxSaveExitButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                uxSaveExitButton_Click(null, null);
        }
        #endregion
        #region Handles uxCancelButton's KeyDown action.
        private void uxCancelButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                uxCancelButton_Click(null, null);
        }
        #endregion

    }



    /// <summary>
    /// View Model for AccessTemplateWindow.
    /// </summary>
    public class AccessTemplateViewModel : DataEntity
    {
        /// <summary>
        /// Starts with an empty list so HasGranted and UpdateAccessTemplates have something to
        /// iterate before a tree is assigned.
        /// </summary>
        public AccessTemplateViewModel()
        {
            this.AccessTemplateDetails = new List<AccessTemplateDetailTree>();
        }

        #region Member Access

        /// <summary>
        /// Gets or sets the code for Name.
        /// </summary>
        public string Name
        {
            get { return GetValue<string>("Name"); }
            set { SetValue("Name", value); }
        }

        /// <summary>
        /// Gets or sets the code for AccessTemplateDetails.
        /// </summary>
        public List<AccessTemplateDetailTree> AccessTemplateDetails
        {
            get { return GetValue<List<AccessTemplateDetailTree>>("AccessTemplateDetails"); }
            set { SetValue("AccessTemplateDetails", value); }
        }

        /// <summary>
        /// If new then null else the original AccessTemplate.
        /// </summary>
        public AccessTemplate OriginalAccessTemplate { get; set; }


        /// <summary>
        /// Update accesses.
        /// </summary>
        public void UpdateAccessTemplates(List<int> details)
        {
            // Applies the ID list to each root, which recurses through its own subtree.
            if (AccessTemplateDetails != null)
                foreach (var item in AccessTemplateDetails)
                    item.UpdateAccess(details);
        }

        #endregion

        #region GetAccessTemplate
        /// <summary>
        /// Gets an AccessTemplate that contains the granted access IDs.
        /// </summary>
        public AccessTemplate GetAccessTemplate()
        {
            // Uses the list filled by the last HasGranted read; ID is 0 for a new template and the
            // original's ID for an edit.
            return new AccessTemplate { 
                AccessTemplateDetails = this.prvAccessIDs, 
                Name = Name, ID = this.OriginalAccessTemplate == null ? 0 : OriginalAccessTemplate.ID };
        }
        #endregion

        /// <summary>
        /// Reading this has a side effect: it replaces prvAccessIDs with the IDs of every granted
        /// node in pre-order. For example, a granted parent 1 with granted children 2 and 3 gives
        /// [1, 2, 3], and the getter returns true if any ID was found.
        /// </summary>
        public bool HasGranted
        {
            get 
            {
                this.prvAccessIDs = new List<int>();
                foreach (var item in AccessTemplateDetails)
                    item.GetGrantedAccesses(this.prvAccessIDs);
                return this.prvAccessIDs.Count > 0; 
            }
        }

        private List<int> prvAccessIDs;

        public System.Windows.Visibility SaveExitButtonVisibility{
            get{
                // Save-and-exit is shown only while adding.
                return OriginalAccessTemplate == null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
    }


    /// <summary>
    /// One node of the access tree. Three flags control how an IsGranted change spreads:
    /// prvSuppressPropertyChange stops all spreading, clearing prvParentSet stops the push down to
    /// children, and clearing prvChildSet stops the push up to the parent.
    /// </summary>
    public class AccessTemplateDetailTree : DataEntity
    {
        #region Children

        /// <summary>
        /// Gets or sets the code for Children.
        /// </summary>
        public List<AccessTemplateDetailTree> Children
        {
            get { return GetValue<List<AccessTemplateDetailTree>>("Children"); }
            set { SetValue("Children", value); }
        }

        #endregion
        #region AccessID

        /// <summary>
        /// Gets or sets the code for AccessID.
        /// </summary>
        public int AccessID
        {
            get { return GetValue<int>("AccessID"); }
            set { SetValue("AccessID", value); }
        }

        #endregion
        #region Name

        /// <summary>
        /// Gets or sets the code for Name.
        /// </summary>
        public string Name
        {
            get { return GetValue<string>("Name"); }
            set { SetValue("Name", value); }
        }

        #endregion
        #region IsGranted

        /// <summary>
        /// Gets or sets the code for IsGranted.
        /// </summary>
        public bool IsGranted
        {
            get { return GetValue<bool>("IsGranted"); }
            set { SetValue("IsGranted", value); }
        }

        #endregion
        #region Parent

        /// <summary>
        /// Gets or sets the code for Parent.
        /// </summary>
        public AccessTemplateDetailTree Parent
        {
            get { return GetValue<AccessTemplateDetailTree>("Parent"); }
            set { SetValue("Parent", value); }
        }

        #endregion

        public AccessTemplateDetailTree()
        {
            // Both directions of propagation are on by default.
            prvChildSet = true;
            prvParentSet = true;
            Children = new List<AccessTemplateDetailTree>();
        }

        private static List<AccessTemplateDetailTree> GetTreePrivate(IEnumerable<Access> details, AccessTemplateDetailTree parent)
        {
            // Roots are the accesses whose ParentID is null; each call scans the whole list for
            // the children of one node.
            var pid = parent == null ? new int?() : parent.AccessID;
            var result = new List<AccessTemplateDetailTree>();
            foreach (var item in details.Where(n => n.ParentID == pid))
            {
                var temp = new AccessTemplateDetailTree();
                temp.AccessID = item.ID;
                temp.Parent = parent;
                temp.Name = item.Name;
                // Set without propagation, because the parent's Children list is still being
                // built.
                temp.SafeSetIsGranted(false);
                temp.Children = GetTreePrivate(details, temp);
                result.Add(temp);
            }

            return result;
        }

        public static List<AccessTemplateDetailTree> GetTree(IEnumerable<Access> details)
        {
            var result = GetTreePrivate(details, null);

            foreach (var item in result)
            {
                // Derives each parent's state bottom-up from its children.
                item.RefershChildren();
            }

            return result;
        }

        private void RefershChildren()
        {
            // Leaves keep their own value; without this return, All on an empty list would be true
            // and mark the leaf granted.
            if (this.Children.Count == 0)
                return;

            foreach (var item in Children)
                item.RefershChildren();
            // Here a parent is granted only when all of its children are, unlike the any-child
            // rule used when a child changes. The value is set silently, so nothing spreads.
            var state = Children.All(n => n.IsGranted) ? true : false;
            SafeSetIsGranted(state);
        }

        private bool prvParentSet;
        private bool prvChildSet;
        private bool prvSuppressPropertyChange;

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs arg)
        {
            base.OnPropertyChanged(arg);

            // Only direct sets and SetByParent/SetByChild spread; changes made through
            // SafeSetIsGranted or UpdateAccess do not.
            if (arg.PropertyName == "IsGranted" && prvSuppressPropertyChange == false)
            {
                // Push down: each child is set through SetByParent, which turns off that child's
                // upward push so it does not recompute this node, while its own downward push
                // continues to the grandchildren.
                if (prvParentSet == true)
                {
                    foreach (var item in Children)
                        item.SetByParent(IsGranted);
                }

                // Push up: the parent becomes granted if any sibling is granted. Example: ticking
                // leaf C under B under A sets B true through SetByChild, whose upward push then
                // sets A true, while B's cleared prvParentSet keeps it from overwriting its other
                // children.
                if (Parent != null && prvChildSet == true)
                {
                    var state = Parent.Children.Any(n => n.IsGranted) ? true : false;
                    Parent.SetByChild(state);
                }
            }
        }

        public void UpdateAccess(IEnumerable<int> list)
        {
            // Suppressed so each node takes its value from the list alone, instead of being
            // overwritten by a parent or child change.
            this.prvSuppressPropertyChange = true;
            this.IsGranted = list.Any(n => n == this.AccessID);
            this.prvSuppressPropertyChange = false;

            foreach (var item in Children)
                item.UpdateAccess(list);
        }

        public void GetGrantedAccesses(List<int> accessIDs)
        {            
            // Parents are added before their children.
            if (this.IsGranted)
                accessIDs.Add(AccessID);

            foreach (var item in Children)
                item.GetGrantedAccesses(accessIDs);
        }

        private void SafeSetIsGranted(bool value)
        {
            prvSuppressPropertyChange = true;
            this.IsGranted = value;
            prvSuppressPropertyChange = false;
        }

        private void SetByParent(bool state)
        {
            // Cleared during the set so this node's change does not recompute the parent that is
            // setting it; restored afterwards.
            prvChildSet = false;
            this.IsGranted = state;
            prvChildSet = true;
        }

        private void SetByChild(bool state)
        {
            // Cleared during the set so a change driven by a child does not overwrite this node's
            // other children; restored afterwards.
            prvParentSet = false;
            this.IsGranted = state;
            prvParentSet = true;
        }
    }
}
