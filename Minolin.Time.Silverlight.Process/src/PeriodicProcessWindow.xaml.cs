/*
 * Runs a periodic process for chosen users of an organization, one service call at a time. Fetch
 * loads user summaries for the selected organization, and optionally an office and work group,
 * into the view model, and the Select buttons then mark users. Process checks the choices, takes
 * an enumerator over the selected users and sends the first one. ProcessCompleted gets that same
 * enumerator back as UserState, updates the row, and sends the next user until the enumerator
 * ends, a failure stops the run, or a pending cancel is seen. Each path that ends a run resets
 * InProgress and re-enables the cancel button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.ProcessServiceReference;
using Minolin.Time.TextResource;
using UserSummary = Minolin.Time.Silverlight.General.UserServiceReference.UserSummary;
using ErrorType = Minolin.Time.Silverlight.General.ProcessServiceReference.ErrorType;

namespace Minolin.Time.Silverlight.Process
{
	public partial class PeriodicProcessWindow
	{
		#region Private Fields
		private ProcessViewModel prvViewModel;
		private UserServiceClient prvUserServiceClient = new UserServiceClient();
		private ProcessServiceClient prvProcessServiceClient = new ProcessServiceClient();
		/// <summary>
		/// Set by Cancel during a run and read only in ProcessCompleted, so the user already sent
		/// finishes before the run stops.
		/// </summary>
		private bool prvCancelPending;
		/// <summary>
		/// Copied from ProcessStartDate when a run begins and sent for every user of that run.
		/// </summary>
		private DateTime prvRunStartDate;
		#endregion  Private Fields

		#region Constructors
		public PeriodicProcessWindow()
		{
			InitializeComponent();
			prvUserServiceClient.GetUserSummariesCompleted += prvUserServiceClient_GetUserSummariesCompleted;
			prvProcessServiceClient.ProcessCompleted += prvProcessServiceClient_ProcessCompleted;
		}
		#endregion  Constructors

		#region Private Fields Method
		private void prvProcessServiceClient_ProcessCompleted(object sender, ProcessCompletedEventArgs e)
		{
			if (e.Error == null)
			{
				// The enumerator is the run's cursor: Current is the user whose result this is,
				// and MoveNext picks the next selected user.
				var users = (IEnumerator<UserItem>)e.UserState;
				if (e.Result.IsSucceeded)
				{
					users.Current.DoneVisibility = Visibility.Visible;
					users.Current.InProgressVisibility = Visibility.Collapsed;
					// Clearing Select drops a finished user from the next Process run, which only
					// takes selected users.
					users.Current.Select = false;
					if (prvCancelPending)
					{
						SolmevelMessageBox.Show(TextResource.Resources.ProcessCanceled);
						prvCancelPending = false;
						prvViewModel.InProgress = false;
						uxCancelButton.IsEnabled = true;
					}
					else
					{
						// The Where filter is lazy, so a user deselected before the cursor reaches
						// them is skipped here.
						if (users.MoveNext())
						{
							users.Current.InProgressVisibility = Visibility.Visible;
							users.Current.DoneVisibility = Visibility.Collapsed;
							uxUserListDataGrid.ScrollIntoView(users.Current, uxUserListDataGrid.Columns[0]);
							// The start date is taken once when the run begins, so changing it mid-run
							// does not affect the users that remain.
							prvProcessServiceClient.ProcessAsync(GlobalData.CurrentUser.Token, users.Current.UserID, prvRunStartDate, users);
						}
						else
						{
							prvViewModel.InProgress = false;
							uxCancelButton.IsEnabled = true;
						}
					}
				}
				else
				{
					if (e.Result.ErrorType == ErrorType.OrganizationException)
					{
						SolmevelMessageBox.Show(TextResource.Resources.InProcess);
					}
					else if (e.Result.ErrorType == ErrorType.PrerequisiteException)
					{
						// A prerequisite failure only flags this row; the user stays selected and
						// the run goes on to the next user.
						users.Current.UpdateHistoryVisibility = Visibility.Visible;
						users.Current.InProgressVisibility = Visibility.Collapsed;
						users.Current.DoneVisibility = Visibility.Collapsed;
						if (prvCancelPending)
						{
							SolmevelMessageBox.Show(TextResource.Resources.ProcessCanceled);
							prvCancelPending = false;
							prvViewModel.InProgress = false;
							uxCancelButton.IsEnabled = true;
						}
						else
						{
							if (users.MoveNext())
							{
								users.Current.InProgressVisibility = Visibility.Visible;
								users.Current.DoneVisibility = Visibility.Collapsed;
								uxUserListDataGrid.ScrollIntoView(users.Current, uxUserListDataGrid.Columns[0]);
								prvProcessServiceClient.ProcessAsync(GlobalData.CurrentUser.Token, users.Current.UserID, prvRunStartDate, users);
							}
							else
							{
								prvViewModel.InProgress = false;
								uxCancelButton.IsEnabled = true;
							}
						}
					}
					else
					{
						SolmevelMessageBox.Show(TextResource.Resources.Unknown);
					}
					// Every failure other than a prerequisite one ends the run here, after its
					// message is shown; the current user stays selected.
					if (e.Result.ErrorType != ErrorType.PrerequisiteException)
					{
						users.Current.InProgressVisibility = Visibility.Collapsed;
						prvViewModel.InProgress = false;
						uxCancelButton.IsEnabled = true;
					}
				}
			}
			else
			{
				// A transport error also ends the run, and the enumerator is dropped with it.
				SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
				prvViewModel.InProgress = false;
				uxCancelButton.IsEnabled = true;
			}
		}

		void prvUserServiceClient_GetUserSummariesCompleted(object sender, GetUserSummariesCompletedEventArgs e)
		{
			if (e.Error == null)
			{
				// A one-item result whose UserID is -1 is taken as the service's failure marker,
				// not as a user list.
				if (e.Result.Count == 1 && e.Result[0].UserID == -1)
				{
					SolmevelMessageBox.Show(TextResource.Resources.FetchException);
				}
				else
				{
					prvViewModel.SetUserSummeries(e.Result);
				}
			}
			else
			{
				SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
			}
			// Hidden on every path, matching the Show in the Fetch handler.
			uxBusyIndicator.Hide();
		}
		#endregion  Private Fields Method

		#region Event Handlers
		private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// The view model exists only from here on, and every button handler reads it.
			prvViewModel = new ProcessViewModel();
			DataContext = prvViewModel;
		}

		private void uxCancelButton_Click(object sender, RoutedEventArgs e)
		{
			// During a run, Cancel only asks the run to stop and stays disabled until the run
			// ends; otherwise it closes the window with DialogResult true.
			if (prvViewModel.InProgress)
			{
				prvCancelPending = true;
				uxCancelButton.IsEnabled = false;
			}
			else
			{
				DialogResult = true;
			}
		}

		private void uxProcessButton_Click(object sender, RoutedEventArgs e)
		{
			if (prvViewModel.SelectedOrganization == null)
			{
				SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectOrganization);
				return;
			}
			if (prvViewModel.ProcessStartDate == null)
			{
				SolmevelMessageBox.Show(TextResource.Resources.PleaseEnterStartDate);
				return;
			}
			if (prvViewModel.Users == null || prvViewModel.Users.Count(n => n.Select) == 0)
			{
				SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectAtLeastOneUser);
				return;
			}
			// The enumerator travels as UserState through every ProcessAsync call, so no field
			// holds the run's position.
			var users = prvViewModel.Users.Where(n => n.Select).GetEnumerator();
			if (users.MoveNext())
			{
				prvViewModel.InProgress = true;
				prvRunStartDate = prvViewModel.ProcessStartDate.Value;
				users.Current.InProgressVisibility = Visibility.Visible;
				users.Current.DoneVisibility = Visibility.Collapsed;
				uxUserListDataGrid.ScrollIntoView(users.Current, uxUserListDataGrid.Columns[0]);
				prvProcessServiceClient.ProcessAsync(GlobalData.CurrentUser.Token, users.Current.UserID, prvRunStartDate, users);
			}
		}

		private void uxSelectAllButton_Click(object sender, RoutedEventArgs e)
		{
			if (prvViewModel.SelectedOrganization == null)
			{
				SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectOrganization);
				return;
			}
			// Only users whose employment ends after the start date are selected. With no start
			// date, the lifted comparison is false and every user is cleared. Unlike the initial
			// selection, FromDate is not checked.
			if (prvViewModel.Users != null)
				prvViewModel.Users.ForEach(n => n.Select = prvViewModel.ProcessStartDate < n.EmploymentEndDate);
		}

		private void uxSelectNoneButton_Click(object sender, RoutedEventArgs e)
		{
			if (prvViewModel.SelectedOrganization == null)
			{
				SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectOrganization);
				return;
			}
			if (prvViewModel.Users != null)
				prvViewModel.Users.ForEach(n => n.Select = false);
		}

		private void uxFetchButton_Click(object sender, RoutedEventArgs e)
		{
			if (prvViewModel.SelectedOrganization == null)
			{
				SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectOrganization);
				return;
			}
			// Office and work group are optional and are sent as null when not chosen.
			int? officeId = (prvViewModel.SelectedOffice == null ? (int?)null : prvViewModel.SelectedOffice.OfficeID);
			int? workGroupId = (prvViewModel.SelectedWorkGroup == null ? (int?)null : prvViewModel.SelectedWorkGroup.WorkGroupID);
			uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
			prvUserServiceClient.GetUserSummariesAsync(GlobalData.CurrentUser.Token, prvViewModel.SelectedOrganization.OrganizationID, officeId, workGroupId);
		}

		private void uxSelectReverseButton_Click(object sender, RoutedEventArgs e)
		{
			if (prvViewModel.SelectedOrganization == null)
			{
				SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectOrganization);
				return;
			}
			// Inverts every row, including those whose IsEnabled is false.
			if (prvViewModel.Users != null)
				prvViewModel.Users.ForEach(n => n.Select = !n.Select);
		}
		#endregion  Event Handlers
	}
}
