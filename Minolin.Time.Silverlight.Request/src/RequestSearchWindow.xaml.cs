/*
 * Shows a search window for requests and lets the user act on the request selected from the
 * results. Search criteria, the result list, the selection and the button enabled flags all live
 * in one view model, which is also the DataContext. One shared service client carries every server
 * call. Each button click shows the busy indicator and starts an async call. The matching
 * completion handler, wired once in the constructor, hides the indicator and, when a revoke,
 * approve or recover call succeeds, removes the selected request from the list and sets
 * IsRequestChanged. A change of SelectedRequest recomputes which buttons are enabled and sets
 * RevokeState, which later picks the revoke call. The ordering combo re-sorts the list through
 * OrderList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Localization;
using Solmevel.Silverlight.Controls;
using System.ComponentModel;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.Silverlight.Controls;

namespace Minolin.Time.Silverlight.Request
{
    public partial class RequestSearchWindow : ChildWindow
    {
        /// <summary>
        /// Holds the search criteria, results, selection, ordering choices and button flags; also
        /// the window's DataContext, so bindings read from it.
        /// </summary>
        private SearchViewModel prvViewModel;
        /// <summary>
        /// One client serves every call in this window; each async call reports back through the
        /// handler attached to it in the constructor.
        /// </summary>
        private RequestServiceClient prvRequestClient = new RequestServiceClient();
        /// <summary>
        /// Taken from the XAML resources; its Source is pointed at the view model's request types.
        /// </summary>
        private ItemConverter prvRequestTypeConverter;
        /// <summary>
        /// Handed unchanged to RequestWindow when editing a request.
        /// </summary>
        private ObservableCollection<Minolin.Time.Silverlight.General.RequestServiceReference.ParentTarget> prvParentTragets;
        /// <summary>
        /// Set to true after any successful cancel, approve or recover; nothing in this class
        /// resets it to false.
        /// </summary>
        public bool IsRequestChanged { get; private set; }

        public RequestSearchWindow(ObservableCollection<Minolin.Time.Silverlight.General.RequestServiceReference.ParentTarget> targets)
        {
            // Must run first: the resource lookup below depends on the loaded XAML, and if that
            // lookup yields null, setting Source further down throws.
            InitializeComponent();
            prvParentTragets = targets;
            prvRequestTypeConverter = this.Resources["RequestTypeConverter"] as ItemConverter;

            // Each handler is attached once for the window's lifetime, so every later async call
            // on this client completes in exactly one of them.
            prvRequestClient.GetSearchRequestDataCompleted += new EventHandler<GetSearchRequestDataCompletedEventArgs>(prvRequestClient_GetSearchRequestDataCompleted);
            prvRequestClient.CancelApproveRequestCompleted += new EventHandler<CancelApproveRequestCompletedEventArgs>(prvRequestClient_CancelApproveRequestCompleted);
            prvRequestClient.CancelRevokeRequestCompleted += new EventHandler<CancelRevokeRequestCompletedEventArgs>(prvRequestClient_CancelRevokeRequestCompleted);
            prvRequestClient.CancelReferRequestCompleted += new EventHandler<CancelReferRequestCompletedEventArgs>(prvRequestClient_CancelReferRequestCompleted);
            prvRequestClient.GetRequestAttachmentCompleted += new EventHandler<GetRequestAttachmentCompletedEventArgs>(PrvRequestClient_GetRequestAttachmentCompleted);
            prvRequestClient.ApproveRequestCompleted += new EventHandler<ApproveRequestCompletedEventArgs>(PrvRequestClient_ApproveRequestCompleted);
            prvRequestClient.RecoverRequestCompleted += new EventHandler<RecoverRequestCompletedEventArgs>(PrvRequestClient_RecoverRequestCompleted);

            prvViewModel = new SearchViewModel();
            // From here on, every SelectedRequest change recomputes the action buttons.
            prvViewModel.PropertyChanged += new PropertyChangedEventHandler(prvViewModel_PropertyChanged);
            prvRequestTypeConverter.Source = prvViewModel.RequestTypes;
            this.DataContext = prvViewModel;
        }

        /// <summary>
        /// On success, marks the data as changed and drops the selected request from the list. On a
        /// failure the service reports, the message text is found by the ErrorType name. On a
        /// transport error, a connection error is shown.
        /// </summary>
        void PrvRequestClient_RecoverRequestCompleted(object sender, RecoverRequestCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.IsRequestChanged = true;
                    prvViewModel.Requests.Remove(prvViewModel.SelectedRequest);
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A failed approve with a non-empty Value is not final: the user is shown the amount and
        /// asked to confirm. A Value containing ':' gets the hour-minute unit and any other value
        /// the day unit, so "02:30" is shown in hours and minutes and "3" in days. On Yes, the same
        /// StatusInfo is sent again with the flag true instead of false.
        /// </summary>
        void PrvRequestClient_ApproveRequestCompleted(object sender, ApproveRequestCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.IsRequestChanged = true;
                    prvViewModel.Requests.Remove(prvViewModel.SelectedRequest);
                }
                else
                {
                    if (string.IsNullOrEmpty(e.Result.Value))
                        SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), MessageBoxIcon.Error);
                    else
                    {
                        string message = string.Empty;
                        if (e.Result.Value.Contains(':'))
                            message = string.Format(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), e.Result.Value, TextResource.Resources.HourMinute);
                        else
                            message = string.Format(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), e.Result.Value, TextResource.Resources.Day);
                        SolmevelMessageBox.Show(message + TextResource.Resources.DoYouConfirm, "", MessageBoxButtons.YesNo, d =>
                        {
                            if (d == Solmevel.Silverlight.Controls.DialogResult.Yes)
                            {
                                uxBusyIndicator.Show(TextResource.Resources.InProgress);
                                // UserState is the StatusInfo passed as the last argument of
                                // ApproveRequestAsync, both by the first call and by this retry. A
                                // retry that fails the same way can therefore be confirmed again.
                                StatusInfo info = e.UserState as StatusInfo;
                                prvRequestClient.ApproveRequestAsync(GlobalData.CurrentUser.Token, info, true, info);
                            }
                        });
                    }
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A null result with no transport error counts as a fetch failure; any other result opens
        /// the attachment viewer.
        /// </summary>
        void PrvRequestClient_GetRequestAttachmentCompleted(object sender, GetRequestAttachmentCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result != null)
                {
                    AttachmentViewWindow attachmentWindow = new AttachmentViewWindow(e.Result);
                    attachmentWindow.Show();
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException, MessageBoxIcon.Error);
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Reacts only to SelectedRequest; every other property change is ignored.
        /// </summary>
        void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SearchViewModel vm = sender as SearchViewModel;
            if (e.PropertyName == "SelectedRequest")
            {
                vm.RevokeContent = TextResource.Resources.Revoke;
                vm.PrintEnable = vm.SelectedRequest != null;

                if (vm.SelectedRequest != null)
                {
                    // Copy needs a single, non-group request whose first target is the current
                    // user; reading RequestTargets[0] requires at least one target.
                    vm.CopyEnable = (!vm.SelectedRequest.IsGroup && vm.SelectedRequest.RequestTargets[0].UserID == GlobalData.CurrentUser.UserID);
                    vm.PrintEnable = true;
                    // Revoke also needs the profile entry with AccessID 100 to be granted; First
                    // throws InvalidOperationException if no such entry exists.
                    vm.RevokeEnable = vm.SelectedRequest.CanRevoke && GlobalData.UserAccessProfile.First(n => n.AccessID == 100).IsGranted;
                    vm.RecoverEnable = (GlobalData.CurrentUser.RoleID == 4);
                    vm.EditEnable = false;
                    vm.ApproveEnable = false;
                    // RevokeState picks the revoke action: 1 cancels a referral, 2 cancels an
                    // approval, 3 cancels a rejection. It stays 0 for a request with no status and
                    // no refer data, and then the revoke click does nothing after its selection
                    // check.
                    vm.RevokeState = 0;

                    // With no status, a request that has refer data can be un-referred. One
                    // without refer data can be edited, but only by RoleID 4. Approving also needs
                    // RoleID 4 plus a granted AccessID 146 entry.
                    if (vm.SelectedRequest.RequestStatus == null)
                    {
                        if (vm.SelectedRequest.ReferDatas.Count > 0)
                        {
                            vm.RevokeState = 1;
                            vm.RevokeContent = TextResource.Resources.RevokeRefer;
                        }
                        else
                        {
                            if (GlobalData.CurrentUser.RoleID == 4)
                                vm.EditEnable = true;
                        }

                        if (GlobalData.CurrentUser.RoleID == 4)
                            vm.ApproveEnable = GlobalData.UserAccessProfile.First(n => n.AccessID == 146).IsGranted;
                    }
                    else
                    {
                        // RequestStatus true maps to state 2 and false to state 3; edit and
                        // approve stay disabled for either.
                        if (vm.SelectedRequest.RequestStatus.Value == true)
                        {
                            vm.RevokeState = 2;
                            vm.RevokeContent = TextResource.Resources.RevokeVerify;
                        }
                        else
                        {
                            vm.RevokeState = 3;
                            vm.RevokeContent = TextResource.Resources.RevokeReject;
                        }
                    }
                }
                else
                {
                    // With no selection, every action is disabled and the revoke caption goes back
                    // to its default.
                    vm.RevokeState = 0;
                    vm.CopyEnable = false;
                    vm.PrintEnable = false;
                    vm.RevokeEnable = false;
                    vm.ApproveEnable = false;
                    vm.RecoverEnable = false;
                    vm.EditEnable = false;
                    vm.RevokeContent = TextResource.Resources.Revoke;
                }
            }
        }

        /// <summary>
        /// Same result handling as the other cancel calls, except that the busy indicator is hidden
        /// after the message is shown and these messages carry no icon.
        /// </summary>
        void prvRequestClient_CancelReferRequestCompleted(object sender, CancelReferRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.IsRequestChanged = true;
                    prvViewModel.Requests.Remove(prvViewModel.SelectedRequest);
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);

            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Runs after the state-3 revoke; same success and failure handling as the cancel-referral
        /// completion.
        /// </summary>
        void prvRequestClient_CancelRevokeRequestCompleted(object sender, CancelRevokeRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.IsRequestChanged = true;
                    prvViewModel.Requests.Remove(prvViewModel.SelectedRequest);
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);

            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Runs after the state-2 revoke; same success and failure handling as the cancel-referral
        /// completion.
        /// </summary>
        void prvRequestClient_CancelApproveRequestCompleted(object sender, CancelApproveRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.IsRequestChanged = true;
                    prvViewModel.Requests.Remove(prvViewModel.SelectedRequest);
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);

            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// A result holding exactly one item with RequestID -1 is read as a failed fetch on the
        /// server, and the current list is left untouched.
        /// </summary>
        void prvRequestClient_GetSearchRequestDataCompleted(object sender, GetSearchRequestDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].RequestID == -1)
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException, MessageBoxIcon.Error);
                else
                {
                    // Fills RequestSubTypeText by matching RequestSubTypeID against
                    // GlobalData.RequestTypes; GroupJoin keeps every request even without a match.
                    // For example, sub type 7 with a type 7 named "X" gets "X", and with no type 7
                    // it gets "".
                    e.Result.GroupJoin(GlobalData.RequestTypes,
                                                    request => request.RequestSubTypeID,
                                                    m => m.RequestTypeID,
                                                    (a, b) => new { Request = a, RequestSubType = b.FirstOrDefault() }).ForEach(
                                                    n => n.Request.RequestSubTypeText = n.RequestSubType == null ? "" : n.RequestSubType.RequestTypeName);

                    // The sub-type text must be filled before this point, because ordering key 1
                    // sorts on it.
                    prvViewModel.Requests = e.Result;
                    // Re-applies whatever ordering is currently selected to the new results.
                    OrderList();

                    // Clearing the selection runs the property handler, which disables every
                    // action button for the fresh list.
                    prvViewModel.SelectedRequest = null;
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Collects the criteria; any selector left empty is sent as null.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            byte? requestCategory = prvViewModel.SelectedRequestCategory == null ? null : (byte?)prvViewModel.SelectedRequestCategory.ID;
            int? requestType = prvViewModel.SelectedRequestType == null ? null : (int?)prvViewModel.SelectedRequestType.ID;
            int? wokrGroupID = prvViewModel.SelectedTargetWorkGroup == null ? null : (int?)prvViewModel.SelectedTargetWorkGroup.WorkGroupID;
            int? officeID = prvViewModel.SelectedTargetOffice == null ? null : (int?)prvViewModel.SelectedTargetOffice.OfficeID;
            // No category gives 0, category 5 gives 1, and any other category gives 2; for
            // example, category 3 sends 2.
            byte inboxType = requestCategory == null ? (byte)0 : (requestCategory.Value == 5 ? (byte)1 : (byte)2);

            // Surrounding spaces are trimmed and a blank code becomes null. The cleaned value is
            // written back to the view model before it is sent.
            if (prvViewModel.TargetPersonelCode != null)
            {
                prvViewModel.TargetPersonelCode = prvViewModel.TargetPersonelCode.Trim();
                if (prvViewModel.TargetPersonelCode == string.Empty)
                    prvViewModel.TargetPersonelCode = null;
            }
            if (prvViewModel.RequesterPersonelCode != null)
            {
                prvViewModel.RequesterPersonelCode = prvViewModel.RequesterPersonelCode.Trim();
                if (prvViewModel.RequesterPersonelCode == string.Empty)
                    prvViewModel.RequesterPersonelCode = null;
            }
            // The date sent is one day after the chosen end date, so an end of the 10th goes out
            // as the 11th; any time of day on EndDate is kept.
            DateTime? endDate = null;
            if (prvViewModel.EndDate != null)
                endDate = prvViewModel.EndDate.Value.AddDays(1);

            prvRequestClient.GetSearchRequestDataAsync(GlobalData.CurrentUser.Token, requestCategory, requestType, 
                                                       prvViewModel.TargetPersonelCode, prvViewModel.RequesterPersonelCode,
                                                       wokrGroupID, officeID, prvViewModel.StartDate, endDate, 
                                                       inboxType, prvViewModel.HasAllChild);
        }

        /// <summary>
        /// Closes the window with a false DialogResult.
        /// </summary>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// This button fills TargetPersonelCode; if the search dialog returns null, the field keeps
        /// its value.
        /// </summary>
        private void uxGoalSearchButton_Click(object sender, RoutedEventArgs e)
        {
            Minolin.Time.Silverlight.Controls.UserAdvanceSearch.Show(n =>
                {
                    if (n != null)
                        prvViewModel.TargetPersonelCode = n.PersonelCode;
                }
            );
        }

        /// <summary>
        /// This button fills RequesterPersonelCode; if the search dialog returns null, the field
        /// keeps its value.
        /// </summary>
        private void uxTargetSearchButton_Click(object sender, RoutedEventArgs e)
        {
            Minolin.Time.Silverlight.Controls.UserAdvanceSearch.Show(n =>
                {
                    if (n != null)
                        prvViewModel.RequesterPersonelCode = n.PersonelCode;
                }
            );
        }

        /// <summary>
        /// Chooses the cancel call from the RevokeState set when the request was selected; each
        /// call needs the user's Yes first.
        /// </summary>
        private void uxRevokelButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedRequest == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
                return;
            }

            if (prvViewModel.RevokeState == 1)
            {
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRevokeReferedRequest, TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                        // SelectedRequest is read when the user answers, not when the button was
                        // clicked.
                        prvRequestClient.CancelReferRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedRequest.RequestID);
                    }
                }
                );
            }
            else if (prvViewModel.RevokeState == 2)
            {
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRevokeApprovedRequest, TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                        prvRequestClient.CancelApproveRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedRequest.RequestID);
                    }
                }
                );
            }
            else if (prvViewModel.RevokeState == 3)
            {
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmCancelRevokedRequest, TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                        prvRequestClient.CancelRevokeRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedRequest.RequestID);
                    }
                }
                );
            }
        }

        /// <summary>
        /// Sets the combo's SelectedValue to null, then rebuilds the ordering caption and re-sorts
        /// the list.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            combo.SelectedValue = null;
            prvViewModel.OrderText = GetOrderText();
            OrderList();
        }

        /// <summary>
        /// Closing the dropdown applies whatever ordering items are now selected.
        /// </summary>
        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            prvViewModel.OrderText = GetOrderText();
            OrderList();
        }

        /// <summary>
        /// Joins the TextContent of each selected ordering in Sequence order, each followed by "/".
        /// With A at sequence 1 and B at sequence 2 the result is "A/B/"; with none selected it is
        /// "".
        /// </summary>
        private string GetOrderText()
        {
            string text = string.Empty;
            foreach (Ordering order in prvViewModel.Ordering.Where(n => n.IsSelected).OrderBy(n => n.Sequence))
                text += order.TextContent + "/";

            return text;
        }

        /// <summary>
        /// The first selected key, by Sequence, becomes OrderBy and each later key becomes ThenBy,
        /// so lower Sequence values take precedence. For example, ID 2 at sequence 1 and ID 1 at
        /// sequence 2 sort by RequestDate, then by RequestSubTypeText.
        /// </summary>
        private void OrderList()
        {
            if (prvViewModel.Requests != null)
            {
                List<Ordering> orderList = prvViewModel.Ordering.Where(n => n.IsSelected).OrderBy(n => n.Sequence).ToList();
                IOrderedEnumerable<RequestData> sortableReqList = null;

                foreach (var item in orderList)
                {
                    switch (item.ID)
                    {
                        // Key 1 sorts by sub-type text, key 2 by request date, key 3 by start
                        // date, and key 4 by the first target's personnel code.
                        case 1:
                            if (sortableReqList == null)
                                sortableReqList = prvViewModel.Requests.OrderBy(n => n.RequestSubTypeText);
                            else
                                sortableReqList = sortableReqList.ThenBy(n => n.RequestSubTypeText);
                            break;
                        case 2:
                            if (sortableReqList == null)
                                sortableReqList = prvViewModel.Requests.OrderBy(n => n.RequestDate);
                            else
                                sortableReqList = sortableReqList.ThenBy(n => n.RequestDate);
                            break;
                        case 3:
                            if (sortableReqList == null)
                                sortableReqList = prvViewModel.Requests.OrderBy(n => n.StartDate);
                            else
                                sortableReqList = sortableReqList.ThenBy(n => n.StartDate);
                            break;
                        case 4:
                            // Every request must have at least one target for this key.
                            if (sortableReqList == null)
                                sortableReqList = prvViewModel.Requests.OrderBy(n => n.RequestTargets[0].PersonelCode);
                            else
                                sortableReqList = sortableReqList.ThenBy(n => n.RequestTargets[0].PersonelCode);
                            break;
                        // Unknown ordering IDs are skipped without affecting the other keys.
                        default:
                            break;
                    }
                }

                // When no key applied, Requests keeps its current order. Otherwise the sort runs
                // here and a new collection replaces the old one.
                if (sortableReqList != null)
                    prvViewModel.Requests = sortableReqList.ToObservableCollection();
            }
        }

        /// <summary>
        /// Builds a report request with template ID -1 and the selected RequestID, serializes it,
        /// and writes the Base64 text into the host page's "hidden" element. It then submits the
        /// "reportForm" form. PrintEnable is false while nothing is selected.
        /// </summary>
        private void uxPrintButton_Click(object sender, RoutedEventArgs e)
        {
            ReportParam param = new ReportParam()
                                    {
                                        ReportTemplateInfo = new Minolin.Time.Silverlight.General.ReportServiceReference.ReportTemplateInfo()
                                        {
                                            ReportTemplateID = -1,
                                            ReportID = prvViewModel.SelectedRequest.RequestID
                                        },
                                        Token = GlobalData.CurrentUser.Token,
                                        FullName = string.Format("{0} {1}", GlobalData.CurrentUser.FirstName, GlobalData.CurrentUser.LastName),
                                        UICulture = GlobalData.UICulture
                                    };
            HtmlPage.Document.GetElementById("hidden").SetAttribute("value", Convert.ToBase64String(param.Serialize()));
            (HtmlPage.Document.GetElementById("reportForm")).Invoke("submit");
        }

        private void uxViewAttachmentButton_Click(object sender, RoutedEventArgs e)
        {
            // The attachment arrives in the GetRequestAttachment completion handler, which opens
            // the viewer.
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            prvRequestClient.GetRequestAttachmentAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedRequest.RequestID);
        }

        private void uxCopyButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens a request form built from the selected request object; the copy button is
            // enabled only under the rule set in the property handler.
            RequestWindow requestWindow = new RequestWindow(prvViewModel.SelectedRequest);
            requestWindow.Show();
        }

        /// <summary>
        /// After the user's Yes, sends an approve with the flag false. The same StatusInfo goes
        /// along as user state so a confirmed retry can resend it.
        /// </summary>
        private void uxApproveButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedRequest == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
                return;
            }

            SolmevelMessageBox.Show(TextResource.Resources.ConfirmApproveRequest, TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
            {
                if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                {
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData);

                    // The referral description and the target selections come from
                    // CurrentDataContext, not from the selected request.
                    StatusInfo info = new StatusInfo()
                    {
                        ConcurrencyData = prvViewModel.SelectedRequest.ConcurrencyData,
                        Message = prvViewModel.CurrentDataContext.ReferDescription,
                        RequestID = prvViewModel.SelectedRequest.RequestID,
                        RequestTypeID = (int)prvViewModel.SelectedRequest.RequestTypeID,
                        RequestSubTypeID = prvViewModel.SelectedRequest.RequestSubTypeID,
                        Targets = prvViewModel.CurrentDataContext.RequestTargets.Select(m => new RequestTarget() { Selected = m.Selected, UserID = m.UserID }).ToObservableCollection()

                    };
                    // The first argument after the token is the request data and the last is the
                    // user state; both are the same object.
                    prvRequestClient.ApproveRequestAsync(GlobalData.CurrentUser.Token, info, false, info);
                }
            }
            );
        }

        private void uxRecoverButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedRequest == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
                return;
            }

            // On Yes, sends the recover call for the selected request; its completion removes the
            // request from the list on success.
            SolmevelMessageBox.Show(TextResource.Resources.DoYouConfirm, TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
            {
                if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                {
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                    prvRequestClient.RecoverRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedRequest.RequestID);
                }
            }
            );
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedRequest == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
                return;
            }

            // Opens the editor by RequestID together with the parent targets passed to this
            // window.
            RequestWindow requestWindow = new RequestWindow(prvViewModel.SelectedRequest.RequestID, prvParentTragets);
            requestWindow.Show();
        }
    }
}
