/*
 * Sends the imported users to the user service one at a time. The constructor moves users without
 * a position out of the filtered list. On load the first remaining user is sent, and each
 * completion records that user's outcome in StatusID. The handler then sends the next user whose
 * StatusID is still 0. The chain ends with SendDone when no such user is left, or after an
 * unclassified server failure.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.TextResource;
using System.Linq;
using User6 = Minolin.Time.Silverlight.General.UserServiceReference.User;
using ErrorType = Minolin.Time.Silverlight.General.UserServiceReference.ErrorType;

namespace Minolin.Time.Silverlight.User
{
	public partial class UserImportToDB : UserControl
	{
		private GeneralServiceClient prvGeneralClient = new GeneralServiceClient();
		private UserServiceClient prvUserClient = new UserServiceClient();
		/// <summary>
		/// Shared import state, bound as DataContext; its FilteredUsers list drives the send queue.
		/// </summary>
		private ImportExtend prvImport;

		public UserImportToDB(ImportExtend import)
		{
			InitializeComponent();
			prvImport = import;
			// Whatever RemoveBy returns for users without a PositionID is appended to
			// RemovedUsers, so the PositionID.Value read in AddUserToDB is only reached for users
			// that have one.
			prvImport.RemovedUsers.AddRange(prvImport.FilteredUsers.RemoveBy(n => !n.PositionID.HasValue));
			// Subscribed here so the handler is attached before Loaded fires the first request.
			prvUserClient.AddUserCompleted += prvUserClient_AddUserCompleted;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			DataContext = prvImport;
			if (prvImport.FilteredUsers != null && prvImport.FilteredUsers.Count > 0)
				{
					AddUserToDB(prvImport.FilteredUsers.First());
				}
				else
				{
					prvImport.SendDone = true;
				}
		}

		private void prvUserClient_AddUserCompleted(object sender, AddUserCompletedEventArgs e)
		{
			if (e.Error == null)
			{
				bool next = true;
				// UserState is the ImportUser passed as the last argument of AddUserAsync, which
				// ties each reply to its user.
				var user = e.UserState as ImportUser;
				
				// Counts as success only when exactly one result came back and it succeeded.
				if (e.Result.Count == 1 && e.Result[0].IsSucceeded)
				{
					user.StatusID = 1;//ثبت موفق
				}
				else if (e.Result.Any(n => n.ErrorType == ErrorType.NationalCodeRepetitious))
				{
					user.StatusID = 2;//تکراری نهایی
				}
				else if (e.Result.Any(n => n.ErrorType == ErrorType.UserRepetitious))
				{
					user.StatusID = 3;//کاربر غیر فعال
				}
				else if (e.Result.Any(n => n.ErrorType == ErrorType.UserNameRepetitious) ||
				         e.Result.Any(n => n.ErrorType == ErrorType.PersonelCodeRepetitious))
				{
					user.StatusID = 4;//اطلاعات شخصی تکراری
				}
				else if (e.Result.Any(n => n.ErrorType == ErrorType.WorkGroupNotFound) ||
				         e.Result.Any(n => n.ErrorType == ErrorType.PositionNotFound))
				{
					user.StatusID = 5;//واحد یافت نشد
				}
				else if (e.Result.Any(n => n.ErrorType == ErrorType.AccessTemplateNotFound))
				{
					user.StatusID = 6;//دسترسی یافت نشد
				}
				else if (e.Result.Any(n => n.ErrorType == ErrorType.ResignDateNotValid))
				{
					user.StatusID = 7;//تاریخ اشتباه
				}
				else
				{
					user.StatusID = 8;//خطای سرور
					// An error outside the listed types halts the chain instead of moving on.
					next = false;
				}

				if (next)
				{
					// Every handled user now has a status from 1 to 8, so it is not picked again.
					var importUser = prvImport.FilteredUsers.FirstOrDefault(n => n.StatusID == 0);
					if (importUser != null)
					{
						AddUserToDB(importUser);
					}
					else
					{
						prvImport.SendDone = true;
					}
				}
				else
				{
					prvImport.SendDone = true;
				}
			}
			else
			{
				// No further user is sent and SendDone stays unchanged.
				SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
			}
		}

		void AddUserToDB(ImportUser user)
		{
			// The personnel code without leading zeros serves as both user name and password; for
			// example, "00123" becomes "123", which is hashed with SHA256.
			var newPass = user.PersonelCode.TrimStart('0');
			prvUserClient.AddUserAsync(GlobalData.CurrentUser.Token, new User6
			{
				TitleID = null,
				AccessTemplateID = user.AccessTemplateID.Value,
				AuthenticationTypeID = prvImport.AuthenticationTypeID,
				BodyStatusID = 1,
				EmploymentEndDate = user.EmploymentEndDate,
				EmploymentStartDate = user.EmploymentStartDate,
				EmploymentTypeID = 1,
				FirstName = user.FirstName,
				Gender = user.Gender,
				LastName = user.LastName,
				MaritalStatusID = 1,
				NationalCode = user.NationalCode,
				OfficeID = user.OfficeID.Value,
				Password = HashConverter.ComputeHash(newPass, HashType.SHA256),
				PersonelCode = user.PersonelCode,
				PositionID = user.PositionID.Value,
				RoleID = 1,
				UserName = newPass,
				UserStatusID = (byte)UserStatus.Pending,
				WorkGroupID = user.WorkGroupID.Value,
				ZoneID = GlobalData.AuthorizedOffices.First(n => n.OfficeID == user.OfficeID).ZoneID,
				FatherName = user.FatherName,
				CellPhone = user.CellPhone,
				HomePhone = user.HomePhone,
				EmergencyPhone = user.EmergencyPhone,
				Address = user.Address,
				BirthDate = user.BirthDate,
				Email = user.Email
			}, user);
		}
	}
}
