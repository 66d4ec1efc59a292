/*
 * Shows a list of requests fetched from the request service and lets the user approve, revoke or
 * refer them, view an attachment, and check or uncheck every row. Each action first goes to the
 * rows whose Select flag is set, or to SelectedRequest when no row is checked, one request per
 * service call. When a call succeeds, its completion handler removes that request from
 * prvViewModel.Requests and sends the same action for the next checked row, so a batch runs as a
 * chain of calls until no checked row remains. The busy indicator stays up for the whole chain and
 * is hidden only when the chain ends or a call fails. IsRequestChanged becomes true after any
 * successful action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Markup;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Request
{
    public partial class RequestVerifyWindow : ChildWindow
    {
        /// <summary>
        /// One service client is shared by every call in this window, so each async result arrives
        /// at the single handler wired in the constructor.
        /// </summary>
        private RequestServiceClient prvRequestClient = new RequestServiceClient();
        /// <summary>
        /// Taken from the window's XAML resources and given the view model's request types as its
        /// lookup source.
        /// </summary>
        private ItemConverter prvRequestTypeConverter;
        private VerifyViewModel prvViewModel;

        /// <summary>
        /// Set to true after any successful approve, revoke or refer, and never reset here, so it
        /// stays true for the life of this window once any action succeeds.
        /// </summary>
        public bool IsRequestChanged
        {
            get;
            private set;
        }

        public RequestVerifyWindow()
        {
            InitializeComponent();

            prvRequestTypeConverter = this.Resources["RequestTypeConverter"] as ItemConverter;
            // Completion handlers are wired once, here; every async call made later depends on
            // this wiring to continue a batch and to hide the busy indicator.
            prvRequestClient.GetRequestDatasCompleted += new EventHandler<GetRequestDatasCompletedEventArgs>(prvRequestClient_GetRequestDatasCompleted);
            prvRequestClient.ReferRequestCompleted += new EventHandler<ReferRequestCompletedEventArgs>(prvRequestClient_ReferRequestCompleted);
            prvRequestClient.ApproveRequestCompleted += new EventHandler<ApproveRequestCompletedEventArgs>(prvRequestClient_ApproveRequestCompleted);
            prvRequestClient.RevokeRequestCompleted += new EventHandler<RevokeRequestCompletedEventArgs>(prvRequestClient_RevokeRequestCompleted);
            prvRequestClient.GetRequestAttachmentCompleted += new EventHandler<GetRequestAttachmentCompletedEventArgs>(PrvRequestClient_GetRequestAttachmentCompleted);

            // The same view model supplies the request types to the converter and serves as the
            // binding source, so both read one RequestTypes list.
            prvViewModel = new VerifyViewModel(false);
            prvRequestTypeConverter.Source = prvViewModel.RequestTypes;
            DataContext = prvViewModel;
        }

        /// <summary>
        /// Hides the busy indicator first so that it closes whatever the outcome; a null result
        /// with no error is shown as a fetch failure rather than opening an empty viewer.
        /// </summary>
        private void PrvRequestClient_GetRequestAttachmentCompleted(object sender, GetRequestAttachmentCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {

                if (e.Result != null)
                {
                    AttachmentViewWindow wnd = new AttachmentViewWindow(e.Result);
                    wnd.Show();
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException, MessageBoxIcon.Warning);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The user state here is the RequestData itself, not a tuple as in the approve and refer
        /// handlers.
        /// </summary>
        void prvRequestClient_RevokeRequestCompleted(object sender, RevokeRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded == true)
                {

                    RequestData _req = e.UserState as RequestData;
                    IsRequestChanged = true;
                    prvViewModel.Requests.Remove(_req);
                    // A successful revoke removes that row, so the next checked row now comes
                    // first; for example with rows A, B and C checked, A is revoked, then B, then
                    // C, and the busy indicator is hidden once no checked row is left.
                    RequestData NewRequest = prvViewModel.Requests.FirstOrDefault(n => n.Select);
                    if (NewRequest != null)
                    {

                        // The follow-up call builds its StatusInfo without Message and passes the
                        // next request as user state, so that request is the one removed when this
                        // call completes.
                        prvRequestClient.RevokeRequestAsync(GlobalData.CurrentUser.Token, new StatusInfo() { ConcurrencyData = NewRequest.ConcurrencyData, RequestID = NewRequest.RequestID, Targets = NewRequest.RequestTargets.Select(n => new RequestTarget { UserID = n.UserID, Selected = n.Selected }).ToObservableCollection() }, NewRequest);
                    }
                    else
                    {
                        uxBusyIndicator.Hide();
                    }
                }
                else
                {
                    uxBusyIndicator.Hide();
                    // The failure text is looked up in the resources by the name of the error
                    // type.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), MessageBoxIcon.Warning);
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, MessageBoxIcon.Warning);
            }
        }

        void prvRequestClient_ApproveRequestCompleted(object sender, ApproveRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // The user state holds the StatusInfo that was sent and the request it came from;
                // the StatusInfo is kept so that it can be sent again after confirmation below.
                var state = e.UserState as Tuple<StatusInfo, RequestData>;
                if (e.Result.IsSucceeded == true)
                {
                    IsRequestChanged = true;
                    prvViewModel.Requests.Remove(state.Item2);
                    RequestData NewRequest = prvViewModel.Requests.FirstOrDefault(n => n.Select);
                    if (NewRequest != null)
                    {
                        // The model for the next checked row carries the type and subtype IDs that
                        // approval needs, but no Message.
                        var model = new StatusInfo()
                        {
                            ConcurrencyData = NewRequest.ConcurrencyData,
                            RequestID = NewRequest.RequestID,
                            RequestSubTypeID = NewRequest.RequestSubTypeID,
                            RequestTypeID = (int)NewRequest.RequestTypeID,
                            Targets = NewRequest.RequestTargets.Select(n => new RequestTarget { UserID = n.UserID, Selected = n.Selected }).ToObservableCollection()
                        };
                        // The third argument is false on every first attempt; only the
                        // confirmation path below sends true.
                        prvRequestClient.ApproveRequestAsync(GlobalData.CurrentUser.Token, model, false, Tuple.Create(model, NewRequest));
                    }
                    else
                    {
                        uxBusyIndicator.Hide();
                    }
                }
                else
                {
                    uxBusyIndicator.Hide();

                    // A failed approval with an empty Value is a plain error; a non-empty Value is
                    // put into the error text, and the user is asked whether to continue.
                    if (string.IsNullOrEmpty(e.Result.Value))
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), MessageBoxIcon.Warning);
                    }
                    else
                    {
                        string message = string.Empty;

                        // A Value containing a colon is formatted with the hour-minute unit, any
                        // other with the day unit; for example "02:30" gets HourMinute and "3"
                        // gets Day.
                        if (e.Result.Value.Contains(':'))
                        {
                            message = string.Format(TextResource.Resources.ResourceManager.GetString( e.Result.ErrorType.ToString()) , e.Result.Value, TextResource.Resources.HourMinute);
                        }
                        else
                        {
                            message = string.Format(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), e.Result.Value , TextResource.Resources.Day); 
                        }

                        

                        // On Yes the stored StatusInfo is sent again with the third argument true
                        // and the same tuple as user state, so success continues the batch as
                        // usual; on No nothing is sent and the busy indicator stays hidden.
                        SolmevelMessageBox.Show(message + TextResource.Resources.DoYouConfirm, string.Empty, MessageBoxButtons.YesNo,
                            r =>
                            {
                                if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                {
                                    uxBusyIndicator.Show(TextResource.Resources.InProgress, BusyIndicatorState.Search);

                                    prvRequestClient.ApproveRequestAsync(GlobalData.CurrentUser.Token, state.Item1, true, state);
                                }
                            });
                    }
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, MessageBoxIcon.Warning);
            }
        }

        void prvRequestClient_ReferRequestCompleted(object sender, ReferRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded == true)
                {
                    // Item1 is the user ID to refer to, or -1 when no specific target was chosen.
                    var state = e.UserState as Tuple<int, RequestData>;
                    IsRequestChanged = true;
                    prvViewModel.Requests.Remove(state.Item2);
                    RequestData NewRequest = prvViewModel.Requests.FirstOrDefault(n => n.Select);
                    if (NewRequest != null)
                    {
                        // The target is carried over from the finished call, so each request in a
                        // batch goes to the same person; -1 becomes a null ReferTo, for example a
                        // state of (-1, request) sends ReferTo as null.
                        prvRequestClient.ReferRequestAsync(GlobalData.CurrentUser.Token, new StatusInfo()
                        {
                            ConcurrencyData = NewRequest.ConcurrencyData,
                            RequestID = NewRequest.RequestID,
                            Targets = NewRequest.RequestTargets.Select(n => new RequestTarget { Selected = n.Selected, UserID = n.UserID }).ToObservableCollection(),
                            ReferTo = state.Item1 == -1 ? null : (int?)state.Item1
                        }, Tuple.Create(state.Item1, NewRequest));
                    }
                    else
                    {
                        uxBusyIndicator.Hide();
                    }
                }
                else
                {
                    uxBusyIndicator.Hide();
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), MessageBoxIcon.Warning);
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// A result holding exactly one item whose RequestID is -1 is read as a server-side fetch
        /// failure and leaves the current list in place.
        /// </summary>
        void prvRequestClient_GetRequestDatasCompleted(object sender, GetRequestDatasCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].RequestID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException, MessageBoxIcon.Warning);
                }
                else
                {
                    prvViewModel.Requests = e.Result;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, MessageBoxIcon.Warning);
            }

            // The fetch button and busy indicator are reset on every path, including errors, so
            // another fetch can be started.
            uxFetchButton.IsEnabled = true;
            uxBusyIndicator.Hide();
        }

        private void uxBackButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void uxFetchButton_Click(object sender, RoutedEventArgs e)
        {
            // The button stays disabled until the completion handler runs, which keeps a second
            // fetch from starting while one is pending.
            uxFetchButton.IsEnabled = false;
            uxBusyIndicator.Show(TextResource.Resources.LoadingData, BusyIndicatorState.Search);
            // With no request type chosen, null is sent as the type, so the request covers the
            // whole selected category.
            if (prvViewModel.SelectedRequestType == null)
            {
                prvRequestClient.GetRequestDatasAsync(GlobalData.CurrentUser.Token, (byte)prvViewModel.SelectedRequestCategory.ID, null);
            }
            else
            {
                prvRequestClient.GetRequestDatasAsync(GlobalData.CurrentUser.Token, (byte)prvViewModel.SelectedRequestCategory.ID, prvViewModel.SelectedRequestType.ID);
            }
        }

        private void uxApproveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Users in a root position skip this check; all others need register access for
                // the selected request's type before the confirmation is shown.
                if (!GlobalData.CurrentUser.IsRootPosition && !GlobalClass.HasRegisterAccess((int)prvViewModel.SelectedRequest.RequestTypeID, false))
                {
                    SolmevelMessageBox.Show(TextResource.Resources.CannotAccessToApproveRequest);
                    return;
                }

                // The second button is the default, so a confirmation that is just dismissed does
                // not approve.
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmApproveRequest, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Second,
                r =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        uxBusyIndicator.Show(TextResource.Resources.InProgress, BusyIndicatorState.Search);
                        // Only the first checked row is sent now; the completion handler sends the
                        // rest one at a time.
                        RequestData NewRequest = prvViewModel.Requests.FirstOrDefault(n => n.Select);
                        if (NewRequest == null)
                        {
                            NewRequest = prvViewModel.SelectedRequest;
                        }

                        // Message is filled from the view model's refer description only on this
                        // first call of a batch.
                        var model = new StatusInfo()
                        {
                            ConcurrencyData = NewRequest.ConcurrencyData,
                            Message = prvViewModel.CurrentDataContext.ReferDescription,
                            RequestID = NewRequest.RequestID,
                            RequestSubTypeID = NewRequest.RequestSubTypeID,
                            RequestTypeID = (int)NewRequest.RequestTypeID,
                            Targets = NewRequest.RequestTargets.Select(n => new RequestTarget { UserID = n.UserID, Selected = n.Selected }).ToObservableCollection()
                        };

                        // The StatusInfo goes into the user state with the request so that a
                        // confirmation in the completion handler can resend it unchanged.
                        prvRequestClient.ApproveRequestAsync(GlobalData.CurrentUser.Token, model, false, Tuple.Create(model, NewRequest));
                    }
                });
            }
            catch (Exception exc)
            {
                SolmevelMessageBox.Show(exc.Message);
            }
        }

        private void uxRevokeButton_Click(object sender, RoutedEventArgs e)
        {
            SolmevelMessageBox.Show(TextResource.Resources.ConfirmRevokeRequest, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Second,
                r =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        uxBusyIndicator.Show(TextResource.Resources.InProgress, BusyIndicatorState.Search);
                        // As with approval, the first checked row is used, or SelectedRequest if
                        // none is checked; the completion handler walks the remaining checked
                        // rows.
                        RequestData NewRequest = prvViewModel.Requests.FirstOrDefault(n => n.Select);
                        if (NewRequest == null)
                        {
                            NewRequest = prvViewModel.SelectedRequest;
                        }
                        // The request alone is passed as user state, which the revoke completion
                        // handler removes on success.
                        prvRequestClient.RevokeRequestAsync(GlobalData.CurrentUser.Token, new StatusInfo()
                        {
                            ConcurrencyData = NewRequest.ConcurrencyData,
                            Message = prvViewModel.CurrentDataContext.ReferDescription,
                            RequestID = NewRequest.RequestID,
                            Targets = NewRequest.RequestTargets.Select(n => new RequestTarget { UserID = n.UserID, Selected = n.Selected }).ToObservableCollection()
                        }, NewRequest);
                    }
                });
        }

        private void uxReferButton_Click(object sender, RoutedEventArgs e)
        {
            // In choice verifier mode the user picks a target in a ReferWindow; otherwise the
            // request is referred without a target after a yes/no confirmation.
            if (GlobalData.Settings.IsChoiceVerifierMode == true)
            {
                ReferWindow form = new ReferWindow();
                // Work happens only when the window closes with a true DialogResult; cancelling
                // leaves the list unchanged and no busy indicator shown.
                form.Closed += (a, b) =>
                {
                    if (form.DialogResult == true)
                    {
                        uxBusyIndicator.Show(TextResource.Resources.InProgress, BusyIndicatorState.Search);
                        RequestData NewRequest = prvViewModel.Requests.FirstOrDefault(n => n.Select);
                        if (NewRequest == null)
                        {
                            NewRequest = prvViewModel.SelectedRequest;
                        }

                        StatusInfo model = new StatusInfo()
                        {
                            ConcurrencyData = NewRequest.ConcurrencyData,
                            Message = prvViewModel.CurrentDataContext.ReferDescription,
                            RequestID = NewRequest.RequestID,
                            Targets = NewRequest.RequestTargets.Select(n => new RequestTarget { UserID = n.UserID, Selected = n.Selected }).ToObservableCollection(),
                            ReferTo = form.ViewModel.SelectedTarget.UserID
                        };
                        // The chosen target's user ID goes into the user state so that the
                        // completion handler refers each later checked request to the same person.
                        prvRequestClient.ReferRequestAsync(GlobalData.CurrentUser.Token, model, Tuple.Create(form.ViewModel.SelectedTarget.UserID, NewRequest));
                    }
                };
                form.Show();

            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmReferedRequest, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Second,
                r =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        uxBusyIndicator.Show(TextResource.Resources.InProgress, BusyIndicatorState.Search);
                        RequestData NewRequest = prvViewModel.Requests.FirstOrDefault(n => n.Select);
                        if (NewRequest == null)
                        {
                            NewRequest = prvViewModel.SelectedRequest;
                        }

                        StatusInfo model = new StatusInfo()
                        {
                            ConcurrencyData = NewRequest.ConcurrencyData,
                            Message = prvViewModel.CurrentDataContext.ReferDescription,
                            RequestID = NewRequest.RequestID,
                            Targets = NewRequest.RequestTargets.Select(n => new RequestTarget { UserID = n.UserID, Selected = n.Selected }).ToObservableCollection(),
                        };
                        // -1 in the user state marks "no target", which the completion handler
                        // turns into a null ReferTo for later requests in the batch.
                        prvRequestClient.ReferRequestAsync(GlobalData.CurrentUser.Token, model, Tuple.Create(-1, NewRequest));
                    }
                });
            }
        }

        private void uxViewAttachmentButton_Click(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.LoadingData, BusyIndicatorState.Search);
            // The attachment is fetched for SelectedRequest only, not for the checked rows; the
            // completion handler hides the busy indicator.
            prvRequestClient.GetRequestAttachmentAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedRequest.RequestID);
        }

        private void uxAllButton_Click(object sender, RoutedEventArgs e)
        {
            // Requests is null until the first successful fetch, so these buttons do nothing
            // before then.
            if (prvViewModel.Requests != null)
            {
                // Checking every row makes the next approve, revoke or refer act on all loaded
                // requests in turn.
                prvViewModel.Requests.ForEach(n => n.Select = true);
            }
        }

        private void uxSelectNoneButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.Requests != null)
            {
                // With no row checked, actions fall back to the single SelectedRequest.
                prvViewModel.Requests.ForEach(n => n.Select = false);
            }
        }
    }
}
