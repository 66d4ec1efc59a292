/*
 * Shows the operator activity log and lets the user filter it by entity, action, operator, date
 * range and description text. Constructing the control sets up a socket client and a view model,
 * and seeds the action and entity lists from resources. On first load it requests the operator
 * list, and a search requests log entries. Both replies arrive in completion handlers that fill
 * the view model and hide the busy indicator. Log rows get operator, action and entity names by ID
 * lookup, so a row can only show operator names once the operator reply has filled Operators.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Presentation;
using Solmevel.Presentation.Controls;
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Controls;
using Minolin.Presentation.Markup;

namespace Minolin.DeviceConsole.UI
{
    public partial class OperatorActivitesManagementList : UserControl
    {
        /// <summary>
        /// One client serves this control's requests, and its two completion events are wired once
        /// in the constructor.
        /// </summary>
        private readonly ClientSocketClass prvClientSocket;
        private OperatorActivitesManagementViewModel prvViewModel;
        public OperatorActivitesManagementList()
        {
            InitializeComponent();

            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);

            prvViewModel = new OperatorActivitesManagementViewModel();
            // Created here so that the log handler and Resfresh can call Clear and Count on it
            // without a null check.
            prvViewModel.LogDataView = new ObservableCollection<OperatorActivateDataView>();


            // These lists are only read locally to turn action and entity IDs in log entries into
            // display names; they are never fetched from the server.
            prvViewModel.Actions = Helper.ToObservableCollection(
                ResourceUtility.CreateNameIDPair(typeof(Resource.Properties.Resources), "Actions"));

            prvViewModel.Entities = Helper.ToObservableCollection(
                ResourceUtility.CreateNameIDPair(typeof(Resource.Properties.Resources), "Entities"));

            // Both dates start at today, so a date filter switched on without further input covers
            // today only.
            prvViewModel.StartDate = DateTime.Today;
            prvViewModel.EndDate = DateTime.Today;

            prvClientSocket.GetOperatorsCompleted += prvClientSocket_GetOperatorsCompleted;
            prvClientSocket.GetLogListCompleted += prvClientSocket_GetLogListCompleted;

            // The first request waits for Loaded, because Resfresh shows uxBusyIndicator, which is
            // declared in XAML.
            Loaded += OperatorActivitesManagementList_Loaded;
        }

        private void OperatorActivitesManagementList_Loaded(object sender, RoutedEventArgs e)
        {
            // Operators stays null until a successful operator reply, so a later Loaded refetches
            // only when no list has arrived yet, for example after an error.
            if (prvViewModel.Operators == null)
                Resfresh();

            DataContext = prvViewModel;
        
        }

        #region Event

        private void prvClientSocket_GetOperatorsCompleted(object sender, ClientSocketClass.GetOperatorsCompletedEventArgs e)
        {
            // A transport error shows the connection message, while a server-side failure shows
            // the text mapped from its Result code.
            if (e.Error == null)
            {
                if (e.Result == Result.Done)
                {
                    prvViewModel.Operators = Helper.ToObservableCollection<Operator>(e.Operators);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            // Runs on every outcome, which balances the Show in Resfresh.
            uxBusyIndicator.Hide();
        }


        private void prvClientSocket_GetLogListCompleted(object sender, ClientSocketClass.GetLogListCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Done)
                {
                    // Rows are rebuilt from scratch on success only; after an error or a failed
                    // Result the previous rows stay on screen.
                    prvViewModel.LogDataView.Clear();
                    foreach (Log item in e.Logs)
                    {
                        OperatorActivateDataView operatorActivateDataView = new OperatorActivateDataView();
                        // This lookup needs Operators to be loaded; a log that arrives before the
                        // operator reply finds no operator and shows empty operator fields.
                        var _Operator = prvViewModel.Operators == null ? null : prvViewModel.Operators.FirstOrDefault(n => n.ID == item.UserID);
                        // An ID with no match in the resource-based list leaves the column as an
                        // empty string rather than null.
                        var _Actions = prvViewModel.Actions.FirstOrDefault(A => A.ID == item.ActionID);
                        var _Entities = prvViewModel.Entities.FirstOrDefault(E => E.ID == item.EntityID);
                        operatorActivateDataView.FirstName = _Operator == null ? "" : _Operator.FirstName;
                        operatorActivateDataView.LastName = _Operator == null ? "" : _Operator.LastName;
                        operatorActivateDataView.IPAddress = item.IPAddress;
                        operatorActivateDataView.Action = _Actions == null ? "" : _Actions.Name;
                        operatorActivateDataView.Entity = _Entities == null ? "" : _Entities.Name;
                        operatorActivateDataView.ComputerName = item.ComputerName;
                        operatorActivateDataView.Date = item.LogDate;
                        operatorActivateDataView.Time = item.LogDate.ToString("HH:mm:ss");
                        operatorActivateDataView.UserID = item.UserID;
                        operatorActivateDataView.UserName = _Operator == null ? "" : _Operator.UserName;
                        operatorActivateDataView.Description = item.Description;

                        prvViewModel.LogDataView.Add(operatorActivateDataView);

                    }
                    // Set after the loop, so it counts every row added, including those with no
                    // matching operator, action or entity.
                    prvViewModel.ActivaiteCount = prvViewModel.LogDataView.Count;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            uxBusyIndicator.Hide();
        }
        #endregion

        /// <summary>
        /// Builds the optional filters from the view model. A filter left null is passed as null,
        /// and no value is taken from a filter whose switch is off.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            Nullable<int> _ActionID = null;
            Nullable<int> _EntityID = null;
            Nullable<int> _OperatorID = null;
            Nullable<DateTime> _StartDate = null;
            Nullable<DateTime> _EndDate = null;
            string _StringForSearch = null;
            // Entity, action and operator are checked in that order. The first switch that is on
            // but has no selection shows Err_CompleteData and returns before any request is sent.
            if (prvViewModel.IsEntitesEnable)
            {
                if (prvViewModel.SelectedEntity != null)
                {
                    _EntityID = prvViewModel.SelectedEntity.ID;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CompleteData, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                    return;
                }
            }
            if (prvViewModel.IsActionEnable)
            {
                if (prvViewModel.SelectedAction != null)
                {
                    _ActionID = prvViewModel.SelectedAction.ID;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CompleteData, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                    return;
                }
            }
            if (prvViewModel.IsOperatorEnable)
            {
                if (prvViewModel.SelectedOperator != null)
                {
                    _OperatorID = prvViewModel.SelectedOperator.ID;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CompleteData, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                    return;
                }
            }

            // Dates are taken as they are, with no check that the start date is before the end
            // date.
            if (prvViewModel.IsStartDateEnable)
            {
                _StartDate = prvViewModel.StartDate;
            }
            if (prvViewModel.IsEndDateEnable)
            {
                _EndDate = prvViewModel.EndDate;
            }

            if (prvViewModel.IsDescriptionEnable)
            {
                // Both a phrase and a condition are needed once the description filter is on, and
                // a missing one aborts the search like a missing selection.
                if (!String.IsNullOrEmpty(prvViewModel.DescripationPhase) && prvViewModel.ConditionDescription != null)
                {
                    // The condition ID picks the pattern sent to the server; for the phrase
                    // "door", 0 gives "%door%", 1 gives "door*" and 2 gives "*door".
                    switch (prvViewModel.ConditionDescription.ID)
                    {
                        case 0:
                            _StringForSearch = String.Format("%{0}%", prvViewModel.DescripationPhase);
                            break;
                        case 1:
                            _StringForSearch = String.Format("{0}*", prvViewModel.DescripationPhase);
                            break;
                        case 2:
                            _StringForSearch = String.Format("*{0}", prvViewModel.DescripationPhase);
                            break;
                        // Any other ID leaves _StringForSearch null, so the search runs with no
                        // description filter even though the switch is on.
                        default:
                            break;
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CompleteData, Resource.Properties.Resources.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                    return;
                }
            }

            // The reply arrives in prvClientSocket_GetLogListCompleted, which replaces the rows.
            prvClientSocket.GetLogListAsync(App.Token, _OperatorID, _EntityID, _ActionID, _StartDate, _EndDate, _StringForSearch, null);
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Clears filters, selections and rows, but not Operators or ActivaiteCount, so no new
        /// operator request follows and the count shows its last value.
        /// </summary>
        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.IsActionEnable = false;
            prvViewModel.IsDescriptionEnable = false;
            prvViewModel.IsEndDateEnable = false;
            prvViewModel.IsEntitesEnable = false;
            prvViewModel.IsOperatorEnable = false;
            prvViewModel.IsStartDateEnable = false;
            prvViewModel.SelectedAction = null;
            prvViewModel.SelectedEntity = null;
            prvViewModel.SelectedOperator = null;
            if (prvViewModel.LogDataView != null)
            {
                prvViewModel.LogDataView.Clear();
            }
            prvViewModel.StartDate = DateTime.Today;
            prvViewModel.EndDate = DateTime.Today;
            prvViewModel.ConditionDescription = null;
            prvViewModel.DescripationPhase = "";
        }

        /// <summary>
        /// Drops any cached operators and rows, then asks the server for the operator list.
        /// Operators stays null until the reply handler sets it.
        /// </summary>
        private void Resfresh()
        {
            // Skipped on first load, because Operators starts out null.
            if (prvViewModel.Operators != null)
            {
                prvViewModel.Operators.Clear();
                prvViewModel.Operators = null;
            }
            if (prvViewModel.LogDataView.Count > 0)
            {
                prvViewModel.LogDataView.Clear();
            }
            prvClientSocket.GetOperatorsAsync(App.Token, null, null, null, true, null, null, null);
            // Hidden again in prvClientSocket_GetOperatorsCompleted, whatever the reply.
            uxBusyIndicator.Show();
        }

        private void uxReceiveAll_Click(object sender, RoutedEventArgs e)
        {
            // Fetches the log with every filter null, ignoring the filter switches and selections
            // in the view model.
            prvClientSocket.GetLogListAsync(App.Token, null, null, null, null, null, null, null);
            uxBusyIndicator.Hide();
        }
    }
}
