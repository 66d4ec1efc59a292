/*
 * Shows the current user's requests grouped by category, and keeps the per-category counts in step
 * after each add, edit or remove. Loading runs as a chain: Refresh starts a shared data refresh,
 * RefreshCallBack then asks the service for categories (and sometimes parent targets), and
 * choosing a category fetches its requests. One service client is shared by every call, and its
 * completion handlers are wired once in the constructor. After a dialog closes, the code either
 * patches the view model's lists and counts in place or calls Refresh to reload everything. Counts
 * are mirrored into GlobalData.DashboardRequestCategories, so both lists must contain every
 * category ID touched here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Solmevel.Silverlight.Controls;
using System.Collections.ObjectModel;
using Solmevel.Silverlight.Localization;
using Minolin.Time.TextResource;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.Controls;

namespace Minolin.Time.Silverlight.Request
{
    public partial class RequestList : UserControl
    {
        /// <summary>
        /// One client serves every request the control makes. Its completion events are subscribed
        /// once, so each reply arrives at the handlers below, whichever action started it.
        /// </summary>
        RequestServiceClient prvRequestClient = new RequestServiceClient();

        RequestListViewModel prvViewModel;
        /// <summary>
        /// Stays null until a GetParentTargets call succeeds, which in this class happens only in
        /// verifier mode. It is passed as is to RequestWindow and RequestSearchWindow.
        /// </summary>
        ObservableCollection<ParentTarget> prvParentTargets;
        public RequestList()
        {
            InitializeComponent();
            prvViewModel = new RequestListViewModel();
            // Selecting a category in the view model is what triggers loading that category's
            // requests (see prvViewModel_PropertyChanged).
            prvViewModel.PropertyChanged += new PropertyChangedEventHandler(prvViewModel_PropertyChanged);

            prvRequestClient.GetRequestCategoriesCompleted += new EventHandler<Minolin.Time.Silverlight.General.RequestServiceReference.GetRequestCategoriesCompletedEventArgs>(prvRequestClient_GetRequestCategoriesCompleted);
            prvRequestClient.GetRequestsByCategoryCompleted += new EventHandler<Minolin.Time.Silverlight.General.RequestServiceReference.GetRequestsByCategoryCompletedEventArgs>(prvRequestClient_GetRequestsByCategoryCompleted);
            prvRequestClient.RemoveRequestCompleted += new EventHandler<Minolin.Time.Silverlight.General.RequestServiceReference.RemoveRequestCompletedEventArgs>(prvClient_RemoveRequestCompleted);
            prvRequestClient.GetParentTargetsCompleted += new EventHandler<Minolin.Time.Silverlight.General.RequestServiceReference.GetParentTargetsCompletedEventArgs>(prvRequestClient_GetParentTargetsCompleted);
            // The view model becomes the binding source for the XAML, so lists and selections
            // reach the UI through its properties.
            this.DataContext = prvViewModel;
        }

        private void prvRequestClient_GetParentTargetsCompleted(object sender, Minolin.Time.Silverlight.General.RequestServiceReference.GetParentTargetsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A successful call with a null result is treated as a fetch failure, and any
                // previous target list is kept.
                if (e.Result == null)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    prvParentTargets = e.Result;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
            // Each completion handler hides the busy indicator whatever the outcome, so a failed
            // call does not leave the UI blocked.
            this.uxBusyIndicator.Hide();
        }

        void prvRequestClient_GetRequestsByCategoryCompleted(object sender, Minolin.Time.Silverlight.General.RequestServiceReference.GetRequestsByCategoryCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // The service reports failure with a single row whose RequestID is -1, not with an
                // error, so that shape is checked before the data is used.
                if (e.Result.Count == 1 && e.Result[0].RequestID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    // Clears the selection before the list is replaced, so no stale row from the
                    // previous category stays selected.
                    prvViewModel.SelectedRequestInfo = null;
                    foreach (RequestInfo item in e.Result)
                    {
                        // An end date that falls exactly at midnight is moved back one day for
                        // display. For example, an end stored as 00:00 on the 10th shows as the
                        // 9th, while 17:30 on the 10th stays unchanged.
                        if (item.EndDate.HasValue && item.EndDate.Value.TimeOfDay.TotalMinutes == 0)
                        {
                            item.EndDate = item.EndDate.Value.AddDays(-1);
                        }
                    }
                    prvViewModel.RequestInfoes = e.Result;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
            this.uxBusyIndicator.Hide();
        }

        void prvRequestClient_GetRequestCategoriesCompleted(object sender, Minolin.Time.Silverlight.General.RequestServiceReference.GetRequestCategoriesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // In the same way, a single category whose ID is 255 signals a failed fetch rather
                // than real data.
                if (e.Result.Count == 1 && e.Result[0].RequestCategoryID == 255)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    prvViewModel.RequestCategories = e.Result.ToList();
                    // Resetting the selection clears the request list through
                    // prvViewModel_PropertyChanged, if the view model raises the change, so the
                    // user has to pick a category again after each reload.
                    prvViewModel.SelectedRequestCategory = null;
                    foreach (var item in e.Result)
                    {
                        // Copies each category's count onto the dashboard entry with the same ID.
                        // First throws if the dashboard has no such ID, so both lists must share
                        // the same set of categories.
                        GlobalData.DashboardRequestCategories.First(n => n.RequestCategoryID == item.RequestCategoryID).RequestCount = item.RequestCount;
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
            this.uxBusyIndicator.Hide();
        }

        private void MinolinUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Skips loading while a log-off is in progress.
            if (!GlobalData.IsLoggingOff)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Starts the reload chain: the shared refresh runs first, and RefreshCallBack continues
        /// with the category request only if that refresh succeeded.
        /// </summary>
        void Refresh()
        {
            this.uxBusyIndicator.Show(TextResource.Resources.Loading);
            GlobalClass.AsynchroniousRefreshData(DataType.GetRequestCategories, RefreshCallBack);
        }

        void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedRequestCategory")
            {
                // A null category empties the request list and its selection without calling the
                // service.
                if (prvViewModel.SelectedRequestCategory == null)
                {
                    prvViewModel.RequestInfoes = null;
                    prvViewModel.SelectedRequestInfo = null;
                }
                else
                {
                    this.uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                    // The result arrives in prvRequestClient_GetRequestsByCategoryCompleted, which
                    // replaces RequestInfoes and hides the indicator.
                    prvRequestClient.GetRequestsByCategoryAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedRequestCategory.RequestCategoryID);
                }
            }
        }

        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // ID 0 opens the window for a new request.
            RequestWindow form = new RequestWindow(0, this.prvParentTargets);
            form.Closed += (s, ee) =>
            {
                RequestWindow reqForm = (RequestWindow)s;
                // If the dialog is confirmed but closed without save-and-exit, the whole list is
                // reloaded. After save-and-exit, the new row and counts are patched in locally
                // instead.
                if (reqForm.DialogResult.HasValue && reqForm.DialogResult.Value)
                {
                    if (!form.IsSaveExitClicked)
                    {
                        Refresh();
                    }
                    else
                    {
                        Minolin.Time.Silverlight.General.RequestServiceReference.Request req = reqForm.Request;
                        int newReqCategoryID;
                        // Works out which category the new request landed in. If the first target
                        // is the current user, it goes to Verified for a root position and
                        // OperatorDraft otherwise; any other target gives Draft.
                        if (req.RequestTargets[0].UserID == GlobalData.CurrentUser.UserID)
                        {
                            if (GlobalData.CurrentUser.IsRootPosition)
                            {
                                newReqCategoryID = (int)RequestCategoryType.Verified;
                            }
                            else
                            {
                                newReqCategoryID = (int)RequestCategoryType.OperatorDraft;
                            }
                        }
                        else
                        {
                            newReqCategoryID = (int)RequestCategoryType.Draft;
                        }
                        bool shouldNotRefreshList = false;
                        // A referred request targeting the current user moves to AutoRefer. One
                        // referred to someone else changes nothing locally, because no category or
                        // count here is touched.
                        if (reqForm.IsRefered)
                        {
                            if (req.RequestTargets[0].UserID == GlobalData.CurrentUser.UserID)
                            {
                                newReqCategoryID = (int)RequestCategoryType.AutoRefer;
                            }
                            else
                            {
                                shouldNotRefreshList = true;
                            }
                        }
                        if (!shouldNotRefreshList)
                        {
                            // The row is appended only if the category now on screen is the one
                            // the request landed in; otherwise only the counts change.
                            if (prvViewModel.SelectedRequestCategory != null && (prvViewModel.SelectedRequestCategory.RequestCategoryID == newReqCategoryID))
                            {
                                this.prvViewModel.RequestInfoes.Add(new RequestInfo()
                                {
                                    RequestDate = req.RequestDate,
                                    Requester = GlobalData.CurrentUser.FirstName + " " + GlobalData.CurrentUser.LastName,
                                    RequestID = req.RequestID,
                                    RequestSubTypeID = req.RequestSubTypeID,
                                    RequestTypeID = req.RequestTypeID,
                                    TargetPersonel = reqForm.TargetFullName,
                                    EndDate = req.EndDate,
                                    IsGroup = req.IsGroup,
                                    StartDate = req.StartDate
                                });
                            }
                            // Both the view model's count and the dashboard count rise by one.
                            // Either First call throws if the computed category is missing from
                            // its list.
                            this.prvViewModel.RequestCategories.First(n => n.RequestCategoryID == newReqCategoryID).RequestCount++;
                            GlobalData.DashboardRequestCategories.First(n => n.RequestCategoryID == newReqCategoryID).RequestCount++;
                        }
                    }
                }
                else
                {
                    // A dialog closed without confirmation still reloads unless save-and-exit was
                    // used, since changes may have been saved before cancelling.
                    if (!form.IsSaveExitClicked)
                    {
                        Refresh();
                    }
                }
            };

            form.Show();
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedRequestInfo == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
            }
            else
            {
                // Draft and OperatorDraft are checked first, so these two can always be removed
                // after confirmation, whatever their value compared with Registered.
                if (prvViewModel.SelectedRequestCategory.RequestCategoryID == (int)RequestCategoryType.Draft || prvViewModel.SelectedRequestCategory.RequestCategoryID == (int)RequestCategoryType.OperatorDraft)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove,
                        TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                        {
                            if (r == DialogResult.Yes)
                            {
                                this.uxBusyIndicator.Show(TextResource.Resources.Removing);
                                // The reply goes to prvClient_RemoveRequestCompleted, which
                                // removes whatever row is selected when the reply arrives.
                                prvRequestClient.RemoveRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedRequestInfo.RequestID);
                            }
                        });
                }
                else if (prvViewModel.SelectedRequestCategory.RequestCategoryID < (int)RequestCategoryType.Registered)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.NotRemovedDueToStatus);
                }
                else if (prvViewModel.SelectedRequestCategory.RequestCategoryID == (int)RequestCategoryType.Verified)
                {
                    // Verified requests can be removed only by a root position; every other
                    // category falls through to the refusal at the end.
                    if (GlobalData.CurrentUser.IsRootPosition)
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove,
                        TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                        {
                            if (r == DialogResult.Yes)
                            {
                                this.uxBusyIndicator.Show(TextResource.Resources.Removing);
                                prvRequestClient.RemoveRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedRequestInfo.RequestID);
                            }
                        });
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.NotRemovedDueToStatus);
                    }
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.NotRemovedDueToStatus);
                }
            }
        }

        void prvClient_RemoveRequestCompleted(object sender, Minolin.Time.Silverlight.General.RequestServiceReference.RemoveRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // On success, the selected row goes from the list, and the selected category's
                    // count and its dashboard counterpart each drop by one.
                    this.prvViewModel.RequestInfoes.Remove(prvViewModel.SelectedRequestInfo);
                    this.prvViewModel.SelectedRequestCategory.RequestCount--;
                    GlobalData.DashboardRequestCategories.First(n => n.RequestCategoryID == prvViewModel.SelectedRequestCategory.RequestCategoryID).RequestCount--;
                }
                else
                {
                    // The failure's ErrorType name is used as the resource key for the localized
                    // message.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            this.uxBusyIndicator.Hide();
        }

        private void uxVerifyButton_Click(object sender, RoutedEventArgs e)
        {
            // Any value in IsAutoRefer blocks verifying, in the same way as searching.
            if (GlobalData.CurrentUser.IsAutoRefer != null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.InAutoReferOrDelegateModeCannotEditRequest);
                return;
            }
            RequestVerifyWindow form = new RequestVerifyWindow();
            form.Closed += (s, ee) =>
            {
                // Reloads only when the window reports that a request changed.
                if (form.IsRequestChanged)
                {
                    Refresh();
                }
            };
            form.Show();
        }

        private void uxGroupButton_Click(object sender, RoutedEventArgs e)
        {
            // Only roles numbered above ClerkOrOperator may create group requests.
            if (GlobalData.CurrentUser.RoleID > (int)Role.ClerkOrOperator)
            {
                GroupRequestWindow form = new GroupRequestWindow(0);
                form.Closed += (s, ee) =>
                {
                    GroupRequestWindow reqForm = (GroupRequestWindow)s;
                    if (reqForm.DialogResult.HasValue && reqForm.DialogResult.Value)
                    {
                        Minolin.Time.Silverlight.General.RequestServiceReference.Request myReq = reqForm.Request;
                        int newReqCategoryID;
                        // Group requests never land in Verified or AutoRefer. The first target
                        // decides between OperatorDraft (the current user) and Draft (anyone
                        // else).
                        if (myReq.RequestTargets[0].UserID == GlobalData.CurrentUser.UserID)
                        {
                            newReqCategoryID = (int)RequestCategoryType.OperatorDraft;
                        }
                        else
                        {
                            newReqCategoryID = (int)RequestCategoryType.Draft;
                        }

                        if (prvViewModel.SelectedRequestCategory != null && (prvViewModel.SelectedRequestCategory.RequestCategoryID == newReqCategoryID))
                        {
                            // The added row carries only the header fields and IsGroup; no dates
                            // or target name are set here.
                            this.prvViewModel.RequestInfoes.Add(new RequestInfo()
                            {
                                RequestDate = myReq.RequestDate,
                                Requester = GlobalData.CurrentUser.FirstName + " " + GlobalData.CurrentUser.LastName,
                                RequestID = myReq.RequestID,
                                RequestSubTypeID = myReq.RequestSubTypeID,
                                RequestTypeID = myReq.RequestTypeID,
                                IsGroup = true,
                            });
                        }
                        this.prvViewModel.RequestCategories.First(n => n.RequestCategoryID == newReqCategoryID).RequestCount++;
                        GlobalData.DashboardRequestCategories.First(n => n.RequestCategoryID == newReqCategoryID).RequestCount++;
                    }
                };

                form.Show();
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.OperatorsCanGroupRequest);
            }
        }

        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            if (GlobalData.CurrentUser.IsAutoRefer != null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.InAutoReferOrDelegateModeCannotEditRequest);
                return;
            }
            // Receives the same parent targets as RequestWindow, which may still be null.
            RequestSearchWindow form = new RequestSearchWindow(this.prvParentTargets);
            form.Closed += (s, ee) =>
            {
                if (form.IsRequestChanged)
                {
                    Refresh();
                }
            };
            form.Show();
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedRequestInfo == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
                return;
            }
            // Edit permission mirrors removal: both draft categories always pass, a category below
            // Registered is refused, and Verified needs a root position.
            if (prvViewModel.SelectedRequestCategory.RequestCategoryID == (int)RequestCategoryType.OperatorDraft || prvViewModel.SelectedRequestCategory.RequestCategoryID == (int)RequestCategoryType.Draft)
            {
                DoEdit();
            }
            else
            {
                if (prvViewModel.SelectedRequestCategory.RequestCategoryID < (int)RequestCategoryType.Registered)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.RequestEditNotAllowed);
                }
                else if (prvViewModel.SelectedRequestCategory.RequestCategoryID == (int)RequestCategoryType.Verified)
                {
                    if (GlobalData.CurrentUser.IsRootPosition)
                    {
                        DoEdit();
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.VerifyRequestEditNotAllowed);
                    }
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.VerifyRequestEditNotAllowed);
                }
            }
        }

        /// <summary>
        /// Opens the group or single-request editor according to the selected row, then patches the
        /// row and the counts in place when the editor is confirmed.
        /// </summary>
        void DoEdit()
        {
            if (prvViewModel.SelectedRequestInfo.IsGroup)
            {
                GroupRequestWindow form = new GroupRequestWindow(prvViewModel.SelectedRequestInfo.RequestID);
                // Confirming a group edit updates the row's date and, if the request's category
                // changed, moves one from the selected category's count to the new one. The row
                // stays in the list, and dashboard counts are left alone.
                form.Closed += (s, ee) =>
                {
                    GroupRequestWindow reqForm = (GroupRequestWindow)s;
                    if (reqForm.DialogResult.HasValue && reqForm.DialogResult.Value)
                    {
                        Minolin.Time.Silverlight.General.RequestServiceReference.Request myReq = reqForm.Request;
                        int newReqCategoryID;
                        if (myReq.RequestTargets[0].UserID == GlobalData.CurrentUser.UserID)
                        {
                            newReqCategoryID = (int)RequestCategoryType.OperatorDraft;
                        }
                        else
                        {
                            newReqCategoryID = (int)RequestCategoryType.Draft;
                        }
                        prvViewModel.SelectedRequestInfo.RequestDate = myReq.RequestDate;
                        if (prvViewModel.SelectedRequestCategory.RequestCategoryID != newReqCategoryID)
                        {
                            this.prvViewModel.SelectedRequestCategory.RequestCount--;
                            this.prvViewModel.RequestCategories.First(n => n.RequestCategoryID == newReqCategoryID).RequestCount++;
                        }
                    }
                };

                form.Show();
            }
            else
            {
                RequestWindow form = new RequestWindow(prvViewModel.SelectedRequestInfo.RequestID, this.prvParentTargets);
                form.Closed += (s, ee) =>
                {
                    RequestWindow reqForm = (RequestWindow)s;
                    if (reqForm.DialogResult.HasValue && reqForm.DialogResult.Value)
                    {
                        Minolin.Time.Silverlight.General.RequestServiceReference.Request myReq = reqForm.Request;
                        int newReqCategoryID;
                        if (myReq.RequestTargets[0].UserID == GlobalData.CurrentUser.UserID)
                        {
                            newReqCategoryID = (int)RequestCategoryType.OperatorDraft;
                        }
                        else
                        {
                            newReqCategoryID = (int)RequestCategoryType.Draft;
                        }
                        bool shouldNotRefreshList = false;
                        // The same referral rule as when adding: a request referred to another
                        // user leaves this list altogether.
                        if (reqForm.IsRefered)
                        {
                            if (myReq.RequestTargets[0].UserID == GlobalData.CurrentUser.UserID)
                            {
                                newReqCategoryID = (int)RequestCategoryType.AutoRefer;
                            }
                            else
                            {
                                shouldNotRefreshList = true;
                            }
                        }
                        if (shouldNotRefreshList)
                        {
                            this.prvViewModel.SelectedRequestCategory.RequestCount--;
                            // The row must be removed before the selection is cleared, because the
                            // predicate reads SelectedRequestInfo.RequestID when it runs.
                            prvViewModel.RequestInfoes.RemoveBy(n => n.RequestID == prvViewModel.SelectedRequestInfo.RequestID);
                            prvViewModel.SelectedRequestInfo = null;
                        }
                        else
                        {
                            prvViewModel.SelectedRequestInfo.RequestDate = myReq.RequestDate;
                            prvViewModel.SelectedRequestInfo.TargetPersonel = reqForm.TargetFullName;
                            prvViewModel.SelectedRequestInfo.EndDate = myReq.EndDate;
                            prvViewModel.SelectedRequestInfo.StartDate = myReq.StartDate;
                            // A row in Verified stays there after editing. In any other category,
                            // a change of category removes the row and moves one count from the
                            // old category to the new one.
                            if (prvViewModel.SelectedRequestCategory.RequestCategoryID != (int)RequestCategoryType.Verified && prvViewModel.SelectedRequestCategory.RequestCategoryID != newReqCategoryID)
                            {
                                prvViewModel.RequestInfoes.RemoveBy(n => n.RequestID == prvViewModel.SelectedRequestInfo.RequestID);
                                this.prvViewModel.SelectedRequestCategory.RequestCount--;
                                this.prvViewModel.RequestCategories.First(n => n.RequestCategoryID == newReqCategoryID).RequestCount++;
                            }
                        }
                    }
                    else
                    {
                        // A cancelled edit reloads unless save-and-exit was used.
                        if (!form.IsSaveExitClicked)
                        {
                            Refresh();
                        }
                    }
                };

                form.Show();
            }
        }

        private void uxDelegateButton_Click(object sender, RoutedEventArgs e)
        {
            if (GlobalData.CurrentUser.IsRootPosition)
            {
                SolmevelMessageBox.Show(TextResource.Resources.RootPositionCannotDelegate);
            }
            else if (prvViewModel.RequestCategories != null && prvViewModel.RequestCategories.Any(n => n.RequestCategoryID == (int)RequestCategoryType.DailyMandeBeaDaily))
            {
                SolmevelMessageBox.Show(TextResource.Resources.YouAreDelegated);
            }
            else
            {
                DelegateWindow form = new DelegateWindow();
                form.Closed += (s, ee) =>
                {
                    if (form.DialogResult == true)
                    {
                        // Reloads after a confirmed delegation only when IsAutoRefer then has a
                        // value.
                        if (GlobalData.CurrentUser.IsAutoRefer != null)
                        {
                            Refresh();
                        }
                    }
                };
                form.Show();
            }
        }

        void RefreshCallBack(ClientResult[] results)
        {
            // Any entry in results counts as a failure. The chain stops here and hides the
            // indicator itself, since no service call will do it.
            if (results.Length > 0)
            {
                SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                this.uxBusyIndicator.Hide();
            }
            else
            {
                // The categories call and the parent-targets call run at the same time. Each
                // completion handler hides the indicator, so it closes when the first of them
                // finishes.
                prvRequestClient.GetRequestCategoriesAsync(GlobalData.CurrentUser.Token);
                if (GlobalData.Settings.IsChoiceVerifierMode)
                {
                    this.uxBusyIndicator.Show(TextResource.Resources.Loading);
                    prvRequestClient.GetParentTargetsAsync(GlobalData.CurrentUser.Token, 0);
                }
            }
        }

    }
}
