/*
 * Lists imported users with StatusID 3 and revives the selected ones through the user service, one
 * request at a time. ReviveUsers starts the chain. Each completion marks its user done and sends
 * the next request. The stored callback gets null when all succeed, or a message on the first
 * failure.
 */
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.TextResource;
using User6 = Minolin.Time.Silverlight.General.UserServiceReference.User;

namespace Minolin.Time.Silverlight.User
{
	public partial class UserImportRevive : UserControl
	{
		private UserServiceClient prvUserClient = new UserServiceClient();
		private ImportExtend prvImportExtend;
		private Action<string> prvCallBack;

		public UserImportRevive(ImportExtend import)
		{
			InitializeComponent();
			prvUserClient.RecoverUserCompleted += prvUserClient_RecoverUserCompleted;
			prvImportExtend = import;
		}

		private void prvUserClient_RecoverUserCompleted(object sender, RecoverUserCompletedEventArgs e)
		{
			if (e.Error == null)
			{
				var user = e.UserState as ImportUser;
				if (e.Result.IsSucceeded)
				{
					user.IsApplySelected = false;
					user.StatusID = 6;
					// The finished user was deselected above, so this picks the next one instead
					// of resending the same user.
					var importUser = prvImportExtend.Users.FirstOrDefault(n => n.IsApplySelected);
					if (importUser != null)
					{
						prvUserClient.RecoverUserAsync(GlobalData.CurrentUser.Token, importUser.PersonelCode, importUser);
					}
					else
					{
						uxBusyIndicator.Hide();
						prvCallBack(null);
					}
				}
				else
				{
					uxBusyIndicator.Hide();
					// The error type's name serves as the resource key. A failure ends the chain,
					// so later selected users are not sent.
					prvCallBack(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
				}
			}
			else
			{
				uxBusyIndicator.Hide();
				prvCallBack(Minolin.Time.TextResource.Resources.ServerConnentionError);
			}
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			uxUsersDataGrid.ItemsSource = prvImportExtend.Users.Where(n => n.StatusID == 3);
		}

		public void ReviveUsers(Action<string> callback)
		{
			prvCallBack = callback;
			// First throws when no user is selected, so callers must select at least one.
			var user = prvImportExtend.Users.First(n => n.IsApplySelected);
			uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);
			prvUserClient.RecoverUserAsync(GlobalData.CurrentUser.Token, user.PersonelCode, user);
		}
	}
}
