/*
 * Binds the window directly to the shared ApplicationSettings.Instance, so every edit changes the
 * live settings immediately. OK validates the database and schedule settings, sorts the times of
 * day and saves. Cancel reloads the stored data to undo unsaved edits. All feedback goes through
 * the instance's Message and IsError properties. Adding a time of day is refused if it lies within
 * five minutes of an existing one, counting across midnight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.ZK.DeviceManager.Client.Common;

namespace Minolin.ZK.DeviceManager.Client.UI
{
	/// Interaction logic for SettingsWindow.xaml
	public partial class SettingsWindow : Window
	{
		public SettingsWindow()
		{
			this.InitializeComponent();
			// The instance outlives the window, so a message left from an earlier session is
			// cleared first.
			ApplicationSettings.Instance.Message = "";

			this.DataContext = ApplicationSettings.Instance;
		}

		private bool Validate()
		{
			// When a database is enabled, an empty connection string blocks saving.
			if (ApplicationSettings.Instance.HasDatabase)
				if (string.IsNullOrEmpty(ApplicationSettings.Instance.ConnectionString))
				{
					ApplicationSettings.Instance.Message = "تنظیمات پایگاه داده نامعتبر است";
					ApplicationSettings.Instance.IsError = true;
					return false;
				}
			if (ApplicationSettings.Instance.HasSchedule)
			{
				// PeriodType 0 is daily and needs a non-zero DayPeriod; 1 needs at least one
				// checked WeekPeriod day; 2 needs at least one checked MonthPeriod day. Once the
				// period check passes, at least one time of day is also required.
				if (ApplicationSettings.Instance.PeriodType == 0 && (ApplicationSettings.Instance.DayPeriod == null || ApplicationSettings.Instance.DayPeriod == 0))
				{
					ApplicationSettings.Instance.Message = "دوره روزانه باید بیشتر از صفر باشد.";
					ApplicationSettings.Instance.IsError = true;
					return false;
				}
				else if (ApplicationSettings.Instance.PeriodType == 1 && !ApplicationSettings.Instance.WeekPeriod.Any(n => n.Value == true))
				{
					ApplicationSettings.Instance.Message = "لطفا حداقل یک روز هفته را انتخاب کنید.";
					ApplicationSettings.Instance.IsError = true;
					return false;
				}
				else if (ApplicationSettings.Instance.PeriodType == 2 && !ApplicationSettings.Instance.MonthPeriod.Any(n => n.Value == true))
				{
					ApplicationSettings.Instance.Message = "لطفا حداقل یک روز ماه را انتخاب کنید.";
					ApplicationSettings.Instance.IsError = true;
					return false;
				}
				else if (ApplicationSettings.Instance.TimesOfTheDay.Count == 0)
				{
					ApplicationSettings.Instance.Message = "لطفا حداقل یک ساعت در روز را مشخص کنید.";
					ApplicationSettings.Instance.IsError = true;
					return false;
				}
			}
			
			return true;
		}

		private void uxOkButton_Click(object sender, RoutedEventArgs e)
		{
			if (Validate())
			{
				// The times are replaced with an ascending copy, so they are saved in order
				// whatever order they were added in.
				ApplicationSettings.Instance.TimesOfTheDay = new System.Collections.ObjectModel.ObservableCollection<TimeSpan>(ApplicationSettings.Instance.TimesOfTheDay.OrderBy(n => n));
				ApplicationSettings.Instance.SaveData();
				this.Close();
			}
		}

		private void uxCancelButton_Click(object sender, RoutedEventArgs e)
		{
			// Edits were applied live to the shared instance, so reloading is what discards them.
			ApplicationSettings.Instance.LoadData();
			this.Close();
		}

		private void uxAddTimeButton_Click(object sender, RoutedEventArgs e)
		{
			// Both hour and minute must be entered; 24:00 or a minute of 60 is rejected below.
			if (ApplicationSettings.Instance.HH.HasValue && ApplicationSettings.Instance.MM.HasValue)
			{
				byte mm = ApplicationSettings.Instance.MM.Value;
				byte hh = ApplicationSettings.Instance.HH.Value;
				if (mm > 59 || hh > 23)
				{
					ApplicationSettings.Instance.Message = "ساعت وارد شده معتبر نمی باشد.";
					ApplicationSettings.Instance.IsError = true;
				}
				else
				{
					ApplicationSettings.Instance.Message = "";
					bool b = true;
					TimeSpan newTime = new TimeSpan(hh, mm, 0);
					// The check window runs from five minutes before to five minutes after the new
					// time, with both ends excluded, so times exactly five minutes apart are
					// allowed.
					TimeSpan delta = new TimeSpan(0, 5, 0);
					TimeSpan day = new TimeSpan(1, 0, 0, 0);
					TimeSpan ts1 = newTime - delta;
					TimeSpan ts2 = newTime + delta;

					// The window starts before midnight. For 00:02, ts1 and ts2 shift to 23:57 and
					// 24:07, and existing times up to 23:55 are moved forward a day. An existing
					// 00:04 then becomes 24:04 and 23:58 stays as it is, and both fall inside the
					// window.
					if (ts1 < TimeSpan.Zero)
					{
						ts1 += day;
						ts2 += day;
						b = !ApplicationSettings.Instance.TimesOfTheDay.Select(n => n <= day - delta ? n + day : n).Any(n => ts1 < n && n < ts2);
					}
					else if (ts2 > day)
					{
						// The window passes midnight. For 23:58 the window is 23:53 to 24:03, and
						// existing times under 00:05 are moved forward a day, so 00:01 is compared
						// as 24:01 and rejected.
						b = !ApplicationSettings.Instance.TimesOfTheDay.Select(n => n < delta ? n + day : n).Any(n => ts1 < n && n < ts2);
					}
					else
					{
						b = !ApplicationSettings.Instance.TimesOfTheDay.Any(n => ts1 < n && n < ts2);
					}
					if (!b)
					{
						ApplicationSettings.Instance.Message = "ساعتی را که اکنون وارد کرده اید در محدوده مثبت و منفی پنج دقیقه ای یکی از ساعتهای موجود قرار دارد.";
						ApplicationSettings.Instance.IsError = true;
					}
					else
					{
						ApplicationSettings.Instance.TimesOfTheDay.Add(newTime);
					}
				}
			}
			else
			{
				ApplicationSettings.Instance.Message = "ساعت وارد شده معتبر نمی باشد.";
				ApplicationSettings.Instance.IsError = true;
			}
		}

		private void uxRemoveTimeButton_Click(object sender, RoutedEventArgs e)
		{
			// Removes the time selected in the list; with nothing selected it only shows a prompt.
			if (ApplicationSettings.Instance.SelectedTime != null)
			{
				ApplicationSettings.Instance.Message = "";
				ApplicationSettings.Instance.TimesOfTheDay.Remove(ApplicationSettings.Instance.SelectedTime.Value);
			}
			else
			{
				ApplicationSettings.Instance.Message = "لطفا یک ساعت را انتخاب نمایید.";
				ApplicationSettings.Instance.IsError = false;
			}
		}
	}
}
