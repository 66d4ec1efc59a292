/*
 * Creates or edits a group request in a Silverlight child window, binding the form to a
 * GroupRequestViewModel. A request ID of 0 starts an empty view model on Loaded; any other ID is
 * loaded through RequestServiceClient first. Every service call is asynchronous: a button or the
 * Loaded event shows the busy indicator and starts a call, and the matching Completed handler,
 * wired once in the constructor, reads the result, shows messages and hides the indicator. The
 * fetch button validates the form and loads candidate targets into the view model; the OK button
 * repeats those checks, requires a selected target, then adds or updates the request. Setting
 * DialogResult closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.TextResource;
using System.ComponentModel;
using Solmevel.Silverlight.Markup;
using System.Windows.Resources;
using TextResources = Minolin.Time.TextResource.Resources;

namespace Minolin.Time.Silverlight.Request
{
    public partial class GroupRequestWindow : ChildWindow
    {
        /// <summary>
        /// One client serves every call in the window; its Completed events, wired in the
        /// constructor, route each response to the handler below.
        /// </summary>
        private RequestServiceClient prvRequestClient = new RequestServiceClient();

        /// <summary>
        /// 0 means a new request that OK adds; any other value is loaded on Loaded and later sent
        /// as an update.
        /// </summary>
        private int prvRequestID;
        /// <summary>
        /// Null until Loaded builds an empty one or a GetRequest call succeeds; the button handlers
        /// and the Request property read it without a null check.
        /// </summary>
        private GroupRequestViewModel prvViewModel;
        /// <summary>
        /// This and the next converter come from the window resources. Both get FilteredOffices as
        /// their Source whenever the organization changes. If a resource is missing or of another
        /// type, the `as` cast leaves the field null.
        /// </summary>
        private ItemConverter prvOfficeItemConverter;
        private ItemConverter prvGridOfficeItemConverter;

        public GroupRequestWindow(int requestID)
        {
            InitializeComponent();

            // The handlers are attached here, before Loaded or any click can start a call, so
            // every response reaches its handler.
            prvRequestClient.AddRequestCompleted += new EventHandler<AddRequestCompletedEventArgs>(prvRequestClient_AddRequestCompleted);
            prvRequestClient.UpdateRequestCompleted += new EventHandler<UpdateRequestCompletedEventArgs>(prvRequestClient_UpdateRequestCompleted);

            prvRequestClient.GetRequestCompleted += new EventHandler<GetRequestCompletedEventArgs>(prvRequestClient_GetRequestCompleted);
            prvRequestClient.GetRequestTargetInfoCompleted += new EventHandler<GetRequestTargetInfoCompletedEventArgs>(prvRequestClient_GetRequestTargetInfoCompleted);

            prvRequestID = requestID;

            prvOfficeItemConverter = this.Resources["OfficeItemConverter"] as ItemConverter;
            prvGridOfficeItemConverter = this.Resources["GridOfficeItemConverter"] as ItemConverter;
        }

        /// <summary>
        /// The indicator is hidden on success, on a connection error and on an unrecognised error.
        /// For the two cases that start a follow-up call, it stays up until that call completes.
        /// </summary>
        void prvRequestClient_UpdateRequestCompleted(object sender, UpdateRequestCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError, null);
                uxBusyIndicator.Hide();
            }
            else if (e.Result.IsSucceeded)
            {
                this.DialogResult = true;
                uxBusyIndicator.Hide();
            }
            else if (e.Result.ErrorType == ErrorType.ErrInvalidRowVersion)
            {
                // On a row version conflict, closing the message reloads the request.
                // GetRequestCompleted then replaces the view model with the server copy and hides
                // the indicator, so the user's unsaved edits are dropped.
                SolmevelMessageBox.Show(TextResources.ConcurrentOperation, MessageBoxIcon.Exclamation, (n) =>
                {
                    prvRequestClient.GetRequestAsync(GlobalData.CurrentUser.Token, prvRequestID);
                });
            }
            else if (e.Result.ErrorType == ErrorType.ErrRequestWarning)
            {
                // On a warning, Yes rebuilds the request from the view model and sends it again
                // with the last argument true, and this handler runs once more on the reply. No
                // only hides the indicator.
                SolmevelMessageBox.Show(
                    TextResources.RequestWarningConflict, TextResources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    (n) =>
                    {
                        if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            prvRequestClient.UpdateRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.UpdateRequest(), true);
                        }
                        else
                        {
                            uxBusyIndicator.Hide();
                        }
                    });
            }
            else
            {
                // The message text is the resource whose name equals the ErrorType name.
                SolmevelMessageBox.Show(TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString()), null);
                uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// Unlike the update handler, this one hides the indicator after every branch, even when
        /// Yes has just re-sent the request. A row version error has no special case here and falls
        /// to the generic message.
        /// </summary>
        void prvRequestClient_AddRequestCompleted(object sender, AddRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The first ';'-separated part of Result.Value is parsed as the new ID, for
                    // example "57;x" gives 57; int.Parse throws if that part is not an integer.
                    // Both copies are set so the Request property reports the new ID after the
                    // window closes.
                    prvViewModel.Request.RequestID = prvViewModel.RequestID = int.Parse(e.Result.Value.Split(';')[0]);

                    this.DialogResult = true;
                }
                else if (e.Result.ErrorType == ErrorType.ErrRequestWarning)
                {
                    SolmevelMessageBox.Show(
                        TextResources.RequestWarningConflict, TextResources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        (n) =>
                        {
                            if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                            {
                                prvRequestClient.AddRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.UpdateRequest(), true);
                            }
                        });
                }
                else
                {
                    SolmevelMessageBox.Show(TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString()), null);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError, null);
            }
            uxBusyIndicator.Hide();

        }

        /// <summary>
        /// Completes the fetch started by the fetch button and replaces the target list that the
        /// select buttons and the OK check work on.
        /// </summary>
        void prvRequestClient_GetRequestTargetInfoCompleted(object sender, GetRequestTargetInfoCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A single entry with UserID -1 marks a failed fetch. An empty list is still
                // assigned, and OK then reports that no user is selected.
                if (e.Result.Count == 1 && e.Result[0].UserID == -1)
                {
                    SolmevelMessageBox.Show(TextResources.FetchException, null);
                }
                else
                {
                    // ToList copies the service result into a List before it is stored as
                    // RequestTargets.
                    prvViewModel.RequestTargets = e.Result.ToList();
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError, null);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Handles both the first load from Loaded and the reload after a row version conflict.
        /// </summary>
        void prvRequestClient_GetRequestCompleted(object sender, GetRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A RequestID of -1 marks a failed load. The view model is then left unset, so
                // the window is closed.
                if (e.Result.RequestID == -1)
                {
                    SolmevelMessageBox.Show(TextResources.FetchException, null);
                    this.DialogResult = false;
                }
                else
                {
                    // Each successful load builds a new view model and rebinds DataContext, so a
                    // reload replaces the previous one and its state.
                    prvViewModel = new GroupRequestViewModel(e.Result);
                    prvViewModel.PropertyChanged += new PropertyChangedEventHandler(prvViewModel_PropertyChanged);

                    this.DataContext = prvViewModel;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError, null);
                // A failed first load leaves no view model, so the window is closed.
                if (prvViewModel == null)
                    this.DialogResult = false;
            }
            uxBusyIndicator.Hide();
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // 0 means a new request: an empty view model is bound at once and nothing is fetched.
            if (prvRequestID == 0)
            {
                prvViewModel = new GroupRequestViewModel();
                prvViewModel.PropertyChanged += new PropertyChangedEventHandler(prvViewModel_PropertyChanged);


                this.DataContext = prvViewModel;
            }
            else
            {
                // The indicator is hidden in GetRequestCompleted on every path.
                uxBusyIndicator.Show(TextResources.LoadingData);
                prvRequestClient.GetRequestAsync(GlobalData.CurrentUser.Token, prvRequestID);
            }
        }

        /// <summary>
        /// Only an organization change is handled: it points both office converters at the offices
        /// filtered for that organization.
        /// </summary>
        void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedOrganization")
            {
                prvOfficeItemConverter.Source = prvGridOfficeItemConverter.Source = prvViewModel.FilteredOffices;
            }
        }

        /// <summary>
        /// Collects every validation message, not only the first, and shows them together. It then
        /// starts an add or update only when the list is empty. The per-type checks match the fetch
        /// button's, plus a required selected target.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> errors = new List<string>();
            if (prvViewModel.SelectedOrganization == null)
            {
                errors.Add(TextResources.PleaseSelectOrganization);
            }
            
            if (prvViewModel.SelectedRequestSubType == null)
            {
                errors.Add(TextResources.PleaseSelectRequestType);
            }
            else
            {
                #region OrganizationTransport
                // Type -10006 requires a transport service; the next block requires an office for
                // -10007.
                if (prvViewModel.SelectedRequestSubType.RequestTypeID == -10006)
                {
                    if (prvViewModel.SelectedTransportService == null)
                        errors.Add(TextResources.PleaseSelectTransportServiceID);
                }
                #endregion

                #region Mission
                if (prvViewModel.SelectedRequestSubType.RequestTypeID == -10007)
                {
                    if (prvViewModel.SelectedOffice == null)
                        errors.Add(TextResources.PleaseSelectOffice);
                }
                #endregion

                #region Mission and Transport

                // Both -10006 and -10007 need dates and times. hasDate gates the comparison
                // because UpdateRequest builds StartDate and EndDate from these fields. Example:
                // equal from and to values give EndDate == StartDate, which fails the <= test.
                if (prvViewModel.SelectedRequestSubType.RequestTypeID == -10006 ||
                    prvViewModel.SelectedRequestSubType.RequestTypeID == -10007)
                {
                    bool hasDate = true;

                    if (prvViewModel.ToDate == null || prvViewModel.FromDate == null)
                    {
                        errors.Add(TextResources.PleaseEnterDate);
                        hasDate = false;
                    }

                    if (prvViewModel.ToTime == null || prvViewModel.FromTime == null)
                    {
                        errors.Add(TextResources.PleaseEnterTime);
                        hasDate = false;
                    }

                    if (hasDate)//اگر تمام فیلد های تاریخ پر شده باشند
                    {
                        Minolin.Time.Silverlight.General.RequestServiceReference.Request req = prvViewModel.UpdateRequest();
                        if (req.EndDate <= req.StartDate)
                        {
                            errors.Add(TextResources.StartDateShouldBeLessThanEndDate);
                        }
                    }
                }

                #endregion

                #region Team

                // Types -10008 and -10009 need a work group, a month and a nonzero duration.
                // Example: hour null and minute 0 fail; hour 0 and minute 15 pass.
                if (prvViewModel.SelectedRequestSubType.RequestTypeID == -10008 ||
                    prvViewModel.SelectedRequestSubType.RequestTypeID == -10009)
                {
                    if (prvViewModel.SelectedWorkGroup == null)
                    {
                        errors.Add(TextResources.PleaseSelectWorkGroup);
                    }
                    if (!prvViewModel.Month.HasValue)
                    {
                        errors.Add(TextResources.PleaseSelectMonth);
                    }
                    if ((!prvViewModel.DurationHour.HasValue || prvViewModel.DurationHour.Value == 0) && (!prvViewModel.DurationMinute.HasValue || prvViewModel.DurationMinute.Value == 0))
                    {
                        errors.Add(TextResources.PleaseEnterTime);
                    }
                }
                #endregion

            }

            // RequestTargets stays null until a fetch succeeds, so a window whose targets were
            // never fetched in this session fails here.
            if (prvViewModel.RequestTargets == null || prvViewModel.RequestTargets.Count(n => n.Selected) == 0)
            {
                errors.Add(TextResources.PleaseSelectAtLeastOneUser);
            }

            if (errors.Count > 0)
            {
                uxValidationSummary.Show(errors.ToArray());
            }
            else //همه چیز درست است
            {
                // The last argument is false on the first send; the Completed handlers resend with
                // true only after the user confirms a warning.
                if (prvRequestID == 0)
                {
                    uxBusyIndicator.Show(TextResources.Inserting);
                    prvRequestClient.AddRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.UpdateRequest(), false);
                }
                else
                {
                    uxBusyIndicator.Show(TextResources.Updating);
                    prvRequestClient.UpdateRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.UpdateRequest(), false);
                }
            }
        }

        /// <summary>
        /// Closes without any service call; a caller reading Request afterwards gets the view
        /// model's current state.
        /// </summary>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Read by the caller after the window closes; after a successful add it carries the new
        /// ID. It throws if no view model was ever set, for example after a failed first load.
        /// </summary>
        public Minolin.Time.Silverlight.General.RequestServiceReference.Request Request
        {
            get
            {
                return prvViewModel.Request;
            }
        }

        /// <summary>
        /// Marks every fetched target as selected; it does nothing when no fetch has filled the
        /// list.
        /// </summary>
        private void uxSelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.RequestTargets != null)
            {
                foreach (RequestTargetInfo rti in prvViewModel.RequestTargets)
                {
                    rti.Selected = true;
                }
            }
        }

        /// <summary>
        /// Clears the selection on every fetched target.
        /// </summary>
        private void uxSelectNoneButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.RequestTargets != null)
            {
                foreach (RequestTargetInfo rti in prvViewModel.RequestTargets)
                {
                    rti.Selected = false;
                }
            }
        }

        /// <summary>
        /// Inverts each target's selection separately, so a partly selected list swaps which
        /// targets are chosen.
        /// </summary>
        private void uxSelectReverseButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.RequestTargets != null)
            {
                foreach (RequestTargetInfo rti in prvViewModel.RequestTargets)
                {
                    rti.Selected = !rti.Selected;
                }
            }
        }

        /// <summary>
        /// Runs the same per-type checks as OK, without the target check, and then fetches the
        /// targets that match the request built from the form.
        /// </summary>
        private void uxFetchButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> errors = new List<string>();
            if (prvViewModel.SelectedOrganization == null)
            {
                errors.Add(TextResources.PleaseSelectOrganization);
            }
            
            if (prvViewModel.SelectedRequestSubType == null)
            {
                errors.Add(TextResources.PleaseSelectRequestType);
            }
            else
            {
                #region OrganizationTransport

                if (prvViewModel.SelectedRequestSubType.RequestTypeID == -10006)
                {
                    if (prvViewModel.SelectedTransportService == null)
                    {
                        errors.Add(TextResources.PleaseSelectTransportServiceID);
                    }
                }
                #endregion

                #region Mission
                if (prvViewModel.SelectedRequestSubType.RequestTypeID == -10007)
                {
                    if (prvViewModel.SelectedOffice == null)
                        errors.Add(TextResources.PleaseSelectOffice);
                }
                #endregion

                #region Mission and Transport

                if (prvViewModel.SelectedRequestSubType.RequestTypeID == -10006 ||
                    prvViewModel.SelectedRequestSubType.RequestTypeID == -10007)
                {
                    bool hasDate = true;

                    if (prvViewModel.ToDate == null || prvViewModel.FromDate == null)
                    {
                        errors.Add(TextResources.PleaseEnterDate);
                        hasDate = false;
                    }

                    if (prvViewModel.ToTime == null || prvViewModel.FromTime == null)
                    {
                        errors.Add(TextResources.PleaseEnterTime);
                        hasDate = false;
                    }

                    if (hasDate)//اگر تمام فیلد های تاریخ پر شده باشند
                    {
                        Minolin.Time.Silverlight.General.RequestServiceReference.Request req = prvViewModel.UpdateRequest();
                        if (req.EndDate <= req.StartDate)
                        {
                            errors.Add(TextResources.StartDateShouldBeLessThanEndDate);
                        }
                    }
                }

                #endregion

                #region Team

                if (prvViewModel.SelectedRequestSubType.RequestTypeID == -10008 ||
                    prvViewModel.SelectedRequestSubType.RequestTypeID == -10009)
                {
                    if (prvViewModel.SelectedWorkGroup == null)
                    {
                        errors.Add(TextResources.PleaseSelectWorkGroup);
                    }
                    if (!prvViewModel.Month.HasValue)
                    {
                        errors.Add(TextResources.PleaseSelectMonth);
                    }
                    if ((!prvViewModel.DurationHour.HasValue || prvViewModel.DurationHour.Value == 0) && (!prvViewModel.DurationMinute.HasValue || prvViewModel.DurationMinute.Value == 0))
                    {
                        errors.Add(TextResources.PleaseEnterTime);
                    }
                }
                #endregion
            }

            if (errors.Count > 0)
            {
                uxValidationSummary.Show(errors.ToArray());
            }
            else //همه چیز درست است
            {
                // The indicator is hidden in GetRequestTargetInfoCompleted.
                uxBusyIndicator.Show(TextResources.LoadingData);
                // UpdateRequest supplies ObjectID and the dates. ObjectID.Value throws if ObjectID
                // is null.
                Minolin.Time.Silverlight.General.RequestServiceReference.Request req = prvViewModel.UpdateRequest();
                // ObjectID goes in a different argument slot for each type: the third for -10006,
                // the first for -10007, and the second for every other type.
                if (prvViewModel.SelectedRequestSubType.RequestTypeID == -10006)
                {
                    prvRequestClient.GetRequestTargetInfoAsync(GlobalData.CurrentUser.Token, null, null, (int)req.ObjectID. Value,
                        req.StartDate, req.EndDate);
                }
                else if(prvViewModel.SelectedRequestSubType.RequestTypeID == -10007)
                {
                    prvRequestClient.GetRequestTargetInfoAsync(GlobalData.CurrentUser.Token, (int)req.ObjectID.Value, null, null,
                        req.StartDate, req.EndDate);
                }
                else
                {
                    // This branch passes RequestDate, not StartDate, as the first date.
                    prvRequestClient.GetRequestTargetInfoAsync(GlobalData.CurrentUser.Token, null, (int)req.ObjectID.Value, null,
                        req.RequestDate, req.EndDate);
                }
            }
        }
    }
}
