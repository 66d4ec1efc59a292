/*
 * Shows a dialog that lays out the current user's authorized positions as a tree, where each node
 * carries its holder's name, UserID and count from request tracking data, and picking a node lists
 * that holder's requests. On load, the window asks the request service for tracking infos. When
 * they arrive, it builds the tree from the position of the first authorized organization,
 * recursing down through child positions. Choosing a tree node, or setting SelectedTrackingInfo to
 * a non-null value, sends a request-list call keyed by UserID, and its reply fills the view
 * model's Requests. The busy indicator is shown before each service call and hidden in each
 * completion handler, on success or error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight;
using System.ComponentModel;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.General;
using OrganizationServiceReference = Minolin.Time.Silverlight.General.OrganizationServiceReference;
namespace Minolin.Time.Silverlight.Request
{
    public partial class RequestTracking : ChildWindow
    {
        /// <summary>
        /// One client instance serves both calls, and its Completed handlers are attached once in
        /// the constructor, so every reply comes back through the matching handler below.
        /// </summary>
        private RequestServiceClient prvClient;
        private RequestTrackingViewModel prvViewModel;


        public RequestTracking()
        {
            InitializeComponent();
            prvClient = new RequestServiceClient();
            prvViewModel = new RequestTrackingViewModel();
            DataContext = prvViewModel;
            prvViewModel.PropertyChanged += new PropertyChangedEventHandler(PrvViewModel_PropertyChanged);
            prvClient.GetRequestTrackingInfosCompleted += new EventHandler<GetRequestTrackingInfosCompletedEventArgs>(PrvClient_GetRequestTrackingInfosCompleted);
            prvClient.GetRequestTrakingsCompleted += new EventHandler<GetRequestTrakingsCompletedEventArgs>(PrvClient_GetRequestTrakingsCompleted);
        }

        void PrvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RequestTrackingViewModel prvModel = sender as RequestTrackingViewModel;
            // Only this property triggers a fetch; setting it to null sends nothing and leaves
            // Requests as they were.
            if (e.PropertyName == "SelectedTrackingInfo")
            {
                if (prvModel.SelectedTrackingInfo != null)
                {
                    uxBusyIndicator.Show(TextResource.Resources.WaitMessage);
                    prvClient.GetRequestTrakingsAsync(GlobalData.CurrentUser.Token, prvModel.SelectedTrackingInfo.UserID);
                }
            }
        }

        void PrvClient_GetRequestTrakingsCompleted(object sender, GetRequestTrakingsCompletedEventArgs e)
        {
            // On success the reply replaces Requests wholesale; on error the previous list stays
            // and a message is shown instead.
            if (e.Error == null)
            {
                prvViewModel.Requests = e.Result;
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.FetchException);
            }
            // Runs in both branches so the indicator opened by either caller is always closed.
            uxBusyIndicator.Hide();
        }

        void PrvClient_GetRequestTrackingInfosCompleted(object sender, GetRequestTrackingInfosCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                prvViewModel.TrackingInfos = e.Result;
                // AuthorizedOrganizations must hold at least one entry here, since First() throws
                // on an empty sequence.
                OrganizationServiceReference.Organization organization = GlobalData.AuthorizedOrganizations.First();

                ObservableCollection<PositionTreeInfo> TreeList = new ObservableCollection<PositionTreeInfo>();

                // If no authorized position matches the organization's PositionID, TreeList stays
                // empty and the tree view is cleared.
                OrganizationServiceReference.Position selectedPosition = GlobalData.AuthorizedPositions.FirstOrDefault(n => n.PositionID == organization.PositionID);
                if (selectedPosition != null)
                {
                    RequestTrackingInfo userInfo = e.Result.FirstOrDefault(n => n.PositionID == selectedPosition.PositionID);

                    PositionTreeInfo root = new PositionTreeInfo
                    {
                        ParentID = selectedPosition.ParentID,
                        PositionID = selectedPosition.PositionID,
                        PositionName = selectedPosition.PositionName,
                        Level = selectedPosition.Level,
                        FullName = userInfo == null ? null : userInfo.FullName,
                        UserID = userInfo == null ? 0 : userInfo.UserID,
                        Count = userInfo == null ? 0 : userInfo.Count
                    };
                    // Example: positions A (the root), B and C with ParentID A, and D with
                    // ParentID B give the tree A -> [B -> [D], C].
                    root.Children = GetPositionTree(GlobalData.AuthorizedPositions, root , e.Result);
                    TreeList.Add(root);
                }
                // The tree is rebuilt and reassigned on every reply, so an earlier selection in
                // the view does not carry over.
                uxPositionTreeView.ItemsSource = TreeList;
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.FetchException);
            }
            uxBusyIndicator.Hide();
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The tree appears only after the tracking-info reply arrives, so the window shows the
            // wait message until then.
            uxBusyIndicator.Show(TextResource.Resources.WaitMessage);
            prvClient.GetRequestTrackingInfosAsync( GlobalData.CurrentUser.Token);
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the ChildWindow; OK and Cancel differ only in the value
            // reported to the caller.
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void uxPositionTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            uxBusyIndicator.Show(TextResource.Resources.WaitMessage);
            // A node with no matching tracking info has UserID 0, and that 0 is still sent to the
            // service.
            prvClient.GetRequestTrakingsAsync(GlobalData.CurrentUser.Token, (e.NewValue as PositionTreeInfo).UserID);
        }

        /// <summary>
        /// Returns, as a new collection, every position in titles whose ParentID equals parent's
        /// PositionID, building each child's own subtree before filling its holder fields. Each
        /// level rescans the whole titles sequence, and positions that cannot be reached from the
        /// root never appear.
        /// </summary>
        private ObservableCollection<PositionTreeInfo> GetPositionTree(IEnumerable<OrganizationServiceReference.Position> titles, PositionTreeInfo parent, IEnumerable<RequestTrackingInfo> infos)
        {
            ObservableCollection<PositionTreeInfo> TreeList = new ObservableCollection<PositionTreeInfo>();
            PositionTreeInfo pp = null;
            foreach (var item in titles.Where(n => n.ParentID == parent.PositionID))
            {
                pp = new PositionTreeInfo(parent)
                {
                    PositionID = item.PositionID,
                    PositionName = item.PositionName,
                    Level = item.Level,
                    ParentID = item.ParentID
                };
                pp.Children = GetPositionTree(titles, pp, infos);

                // Holder name, UserID and Count come from the first tracking info whose PositionID
                // matches, and default to null, 0 and 0 when none does.
                RequestTrackingInfo userInfo = infos.FirstOrDefault(e => e.PositionID == pp.PositionID);
                pp.FullName = userInfo == null ? null : userInfo.FullName;
                pp.UserID = userInfo == null ? 0 : userInfo.UserID;
                pp.Count = userInfo == null ? 0 : userInfo.Count;
                TreeList.Add(pp);
            }

            return TreeList;

        }
    }

    /// <summary>
    /// Holds the lists and selection the window binds to, storing each value through GetValue and
    /// SetValue under a string key. The window's handler compares PropertyName with
    /// "SelectedTrackingInfo", so that key and the handler's string must stay the same.
    /// </summary>
    public class RequestTrackingViewModel : NotifyPropertyChanged
    {
        public ObservableCollection<RequestTrackingInfo> TrackingInfos
        {
            get { return GetValue<ObservableCollection<RequestTrackingInfo>>("TrackingInfos"); }
            set { SetValue<ObservableCollection<RequestTrackingInfo>>("TrackingInfos", value); }
        }

        public ObservableCollection<RequestDataInfo> Requests
        {
            get { return GetValue<ObservableCollection<RequestDataInfo>>("Requests"); }
            set { SetValue<ObservableCollection<RequestDataInfo>>("Requests", value); }
        }

        public RequestTrackingInfo SelectedTrackingInfo
        {
            get { return GetValue<RequestTrackingInfo>("SelectedTrackingInfo"); }
            set { SetValue<RequestTrackingInfo>("SelectedTrackingInfo", value); }
        }
    }
}
