/*
 * Lets the user maintain the time-ordered list of calendars assigned to one work group, where each
 * row runs from its StartDate up to its EndDate and a null EndDate leaves it open-ended. The rows
 * are loaded through WorkGroupServiceClient when the window loads. The Add, Edit and Remove
 * buttons each start an asynchronous service call, and the matching completed handler either shows
 * an error or updates the grid. Add and Remove patch the neighbouring rows locally so that each
 * row still ends where the next one starts, while Edit reloads the whole list from the server. The
 * Add and Edit buttons use their Tag as a mode flag: a first click unlocks the inputs, a second
 * click validates and saves, and ResetMode returns both buttons to the idle state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using TextResources = Minolin.Time.TextResource.Resources;

namespace Minolin.Time.Silverlight.WorkGroup
{
  public partial class CalendarChangeWindow : ChildWindow
  {
    /// <summary>
    /// Shared by every handler; the four completed events are wired once in the constructor, so
    /// each async call reports back through its matching handler.
    /// </summary>
    private WorkGroupServiceClient prvWorkGroupClient = new WorkGroupServiceClient();
    /// <summary>
    /// Rows shown in the grid; null until the first load completes, and replaced by a new sorted
    /// instance after each successful add.
    /// </summary>
    private ObservableCollection<WorkGroupCalendar> prvWorkGroupCalendarGridSource;
    /// <summary>
    /// Holds the values being entered or edited; validation and save read StartDate and CalendarID
    /// from here rather than from the controls, and the Old fields keep the row's values from
    /// before an edit.
    /// </summary>
    private WorkGroupCalendarExtend prvWorkGroupCalendar = new WorkGroupCalendarExtend();

    public CalendarChangeWindow(int workGroupID, byte organizationID)
    {
      InitializeComponent();

      //رویدادها
      prvWorkGroupClient.GetWorkGroupCalendarsCompleted += prvWorkGroupClient_GetWorkGroupCalendarsCompleted;
      prvWorkGroupClient.AddWorkGroupCalendarCompleted += prvWorkGroupClient_AddWorkGroupCalendarCompleted;
      prvWorkGroupClient.EditWorkGroupCalendarCompleted += prvWorkGroupClient_EditWorkGroupCalendarCompleted;
      prvWorkGroupClient.RemoveWorkGroupCalendarCompleted += prvWorkGroupClient_RemoveWorkGroupCalendarCompleted;

      prvWorkGroupCalendar.OrganizationID = organizationID; //برای فیلتر کردن تقویم ها
      prvWorkGroupCalendar.WorkGroupID = workGroupID;
      prvWorkGroupCalendar.FilteredCalendars = GlobalData.AuthorizedCalendars.Where(n => n.OrganizationID == organizationID).ToList(); //لیست تقویم های موجود در سازمانی که کارگروه انتخاب شده به آن تعلق دارد
      // Binding the form to this object is what lets the handlers read the entered start date and
      // chosen calendar from its properties.
      this.DataContext = prvWorkGroupCalendar;
    }

    /// <summary>
    /// تقویمی از گرید را که امروز در بازه آن قرار دارد برمی گرداند و در صورت نبود آن نال برمی گرداند
    /// </summary>
    public WorkGroupCalendar GetAvailableCalendar
    {
      get
      {
        // A row counts as current when its StartDate is today or earlier and its EndDate is null
        // or after today, so the end day belongs to the next row; with rows 10–40 and 40–open, day
        // 40 matches the second row.
        return (prvWorkGroupCalendarGridSource != null && prvWorkGroupCalendarGridSource.Count > 0) ? prvWorkGroupCalendarGridSource.FirstOrDefault(n => n.StartDate <= System.DateTime.Today && ((n.EndDate == null) || n.EndDate > System.DateTime.Today)) : null;
      }
    }

    private void ChildWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
      uxBusyIndicator.Show(TextResources.LoadingData);
      // The load completed handler hides the busy indicator, whatever the outcome.
      prvWorkGroupClient.GetWorkGroupCalendarsAsync(GlobalData.CurrentUser.Token, prvWorkGroupCalendar.WorkGroupID);
    }

    private void prvWorkGroupClient_RemoveWorkGroupCalendarCompleted(object sender, RemoveWorkGroupCalendarCompletedEventArgs e)
    {
      // Hidden before any branch, so the indicator goes away on success and on both error paths.
      this.uxBusyIndicator.Hide();
      if (e.Error == null)
      {
        if (e.Result.IsSucceeded)
        {
          // UserState is the removed row itself, passed by ApplyRemove as both argument and state,
          // so its dates are still known after it leaves the grid.
          var finalWinner = e.UserState as WorkGroupCalendar;
          // Rows are matched by StartDate, which the add and edit validations keep unique.
          prvWorkGroupCalendarGridSource.RemoveBy(n => n.StartDate == finalWinner.StartDate);
          //در صورت حذف آخرین تقویم قبلی  پایان صفر خواهد کرد
          if (prvWorkGroupCalendarGridSource.Count > 0)
          {
            // Removing the earliest row: with rows 10–40, 40–70 and 70–open, removing 10–40 leaves
            // a minimum of 40, which is greater than 10, so the row starting at 40 is moved back
            // to start at 10.
            if (prvWorkGroupCalendarGridSource.Min(n => n.StartDate) > finalWinner.StartDate)
            //حذف تقویم اتفاق افتاده اولین تقویم را آغاز گردش به تاریخ تقویمی که حذف شده تغییر میدهیم 
            {
              prvWorkGroupCalendarGridSource.First(n => n.StartDate == finalWinner.EndDate).StartDate = finalWinner.StartDate;
            }
            else
            {
              // Otherwise the preceding row absorbs the gap: removing 40–70 makes the row ending
              // at 40 end at 70, and removing 70–open makes the row ending at 70 open-ended.
              prvWorkGroupCalendarGridSource.First(n => n.EndDate == finalWinner.StartDate).EndDate = finalWinner.EndDate;
            }
          }
        }
        else
        {
          // The name of ErrorType is used as the resource key for the message text.
          SolmevelMessageBox.Show(TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
        }
      }
      else
      {
        SolmevelMessageBox.Show(TextResources.ServerConnentionError);
      }
    }

    private void prvWorkGroupClient_EditWorkGroupCalendarCompleted(object sender, EditWorkGroupCalendarCompletedEventArgs e)
    {
      if (e.Error == null)
      {
        if (e.Result.IsSucceeded)
        {
          // Edits are not patched locally; the list is reloaded, and the busy indicator stays
          // visible until the load handler hides it.
          prvWorkGroupClient.GetWorkGroupCalendarsAsync(GlobalData.CurrentUser.Token, prvWorkGroupCalendar.WorkGroupID);
          // Runs after the reload request has been issued, so clearing the form values does not
          // affect it.
          ResetMode();
        }
        else
        {
          uxBusyIndicator.Hide();
          SolmevelMessageBox.Show(TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
        }
      }
      else
      {
        uxBusyIndicator.Hide();
        SolmevelMessageBox.Show(TextResources.ServerConnentionError);
      }
    }

    private void prvWorkGroupClient_AddWorkGroupCalendarCompleted(object sender, AddWorkGroupCalendarCompletedEventArgs e)
    {
      this.uxBusyIndicator.Hide();
      if (e.Error == null)
      {
        if (e.Result.IsSucceeded)
        {
          // Stays null when the grid is empty, so the first row added is open-ended.
          DateTime? oldEndDate = null;
          if (prvWorkGroupCalendarGridSource.Count > 0)
          {
            var minStartDateGridCalendar = prvWorkGroupCalendarGridSource.Min(n => n.StartDate);
            // The new start is before every row, so the new row ends where the earliest row
            // starts; adding day 5 before a row starting at day 10 gives a row from 5 to 10.
            if (minStartDateGridCalendar > prvWorkGroupCalendar.StartDate)
            {
              oldEndDate = minStartDateGridCalendar;
            }
            else
            {
              // Otherwise the row containing the new start is split: with a row 10–40 and a new
              // start of 25, that row becomes 10–25 and the new row takes 25–40. Validation
              // refused equal start dates, so the strict comparison finds the containing row.
              var selectedCalendarGrid = prvWorkGroupCalendarGridSource.First(n => n.StartDate < prvWorkGroupCalendar.StartDate && (n.EndDate == null || n.EndDate > prvWorkGroupCalendar.StartDate));
              oldEndDate = selectedCalendarGrid.EndDate;
              selectedCalendarGrid.EndDate = prvWorkGroupCalendar.StartDate;
            }
          }
          // Built from prvWorkGroupCalendar, so it must come before ResetMode clears those values;
          // the service returns the new ID as text in Result.Value.
          prvWorkGroupCalendarGridSource.Add(new WorkGroupCalendar()
          {
            EndDate = oldEndDate,
            StartDate = prvWorkGroupCalendar.StartDate,
            CalendarID = prvWorkGroupCalendar.CalendarID,
            WorkGroupID = prvWorkGroupCalendar.WorkGroupID,
            WorkGroupCalendarID = int.Parse(e.Result.Value)
          });
          // Add appended the row at the end; rebuilding the collection sorted by StartDate
          // restores start-date order in the grid.
          this.prvWorkGroupCalendarGridSource = prvWorkGroupCalendarGridSource.OrderBy(n => n.StartDate).ToObservableCollection();
          // Cleared first so the grid rebinds to the new collection instance.
          uxCalendarDataGrid.ItemsSource = null;
          uxCalendarDataGrid.ItemsSource = prvWorkGroupCalendarGridSource;
          ResetMode();
        }
        else
        {
          SolmevelMessageBox.Show(TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
        }
      }
      else
      {
        SolmevelMessageBox.Show(TextResources.ServerConnentionError);
      }
    }

    private void prvWorkGroupClient_GetWorkGroupCalendarsCompleted(object sender, GetWorkGroupCalendarsCompletedEventArgs e)
    {
      this.uxBusyIndicator.Hide();
      if (e.Error == null)
      {
        // A single row with CalendarID -1 is the service's way of reporting a failed fetch, so
        // that row is not shown as data.
        if (e.Result.Count == 1 && e.Result[0].CalendarID == -1)
        {
          SolmevelMessageBox.Show(TextResources.FetchException);
        }
        else
        {
          prvWorkGroupCalendarGridSource = e.Result;
          uxCalendarDataGrid.ItemsSource = prvWorkGroupCalendarGridSource;
        }
      }
      else
      {
        SolmevelMessageBox.Show(TextResources.ServerConnentionError);
      }
    }

    //رویدادها
    private void uxAddButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      // A null Tag means idle, so the first click only unlocks the inputs through EnableAddMode.
      if (uxAddButton.Tag == null)
      {
        EnableAddMode();
      }
      else
      {
        //اعتبارسنجی
        var validationMessages = new List<string>();

        //چک کردن تاریخ
        if (uxStartDateBox.DateValue == null)
        {
          validationMessages.Add(TextResources.PleaseEnterDate);
        }
        else
        {
          if (uxStartDateBox.DateValue.Value < GlobalData.MinimumDate)
          {
            validationMessages.Add(TextResources.DateIsLessThanMinimumDate);
          }

          //اگر تقویمی انتخاب نشده باشد نباید چک شود
          if (uxCalendarComboBox.SelectedIndex != -1 && prvWorkGroupCalendar.FilteredCalendars.First(n => n.CalendarID == prvWorkGroupCalendar.CalendarID).CalendarYear != uxStartDateBox.ShamsiDateValue.Value.Year)
          {
            validationMessages.Add(TextResources.StartDateYearAndCalendarYearMustBeSame);
          }
        }

        //چک کردن تقویم
        if (uxCalendarComboBox.SelectedIndex == -1)
        {
          validationMessages.Add(TextResources.PleaseSelectCalendar);
        }

        //چک کردن تاریخ تکراری
        if (prvWorkGroupCalendarGridSource == null)
        {
          // The rows have not loaded yet, so overlap cannot be checked and the add is refused.
          validationMessages.Add(TextResources.FetchException);
        }
        else if (prvWorkGroupCalendarGridSource.Any(n => n.StartDate == prvWorkGroupCalendar.StartDate))
        {
          // Refusing equal start dates keeps StartDate usable as the row key in the remove
          // handler.
          validationMessages.Add(TextResources.OverlapInDateValues);
        }

        if (validationMessages.Count > 0)
        {
          uxValidationSummary.Show(validationMessages.ToArray());
        }
        else //فقط در صورتی که اعتبارسنجی پاس شده باشد انجام می گیرد
        {
          //نمایش پیام در حال ذخیره و آماده سازی تقویم برای ارسال به سرور
          uxBusyIndicator.Show(TextResources.Inserting);

          WorkGroupCalendar workGroupCalendar = new WorkGroupCalendar();
          workGroupCalendar.StartDate = prvWorkGroupCalendar.StartDate;
          workGroupCalendar.CalendarID = prvWorkGroupCalendar.CalendarID;
          workGroupCalendar.WorkGroupID = prvWorkGroupCalendar.WorkGroupID;

          //بازیابی تقویمی که تاریخ شروع جدید در بازه آن قرار دارد
          var nearestCalendar = prvWorkGroupCalendarGridSource.OrderBy(n => n.StartDate).FirstOrDefault(n => n.StartDate < prvWorkGroupCalendar.StartDate && (n.EndDate > prvWorkGroupCalendar.StartDate || n.EndDate == null));
          if (nearestCalendar == null)
          {
            // No row contains the new start, so it lies before every row, and the earliest later
            // row sets the new row's end.
            nearestCalendar = prvWorkGroupCalendarGridSource.OrderBy(n => n.StartDate).FirstOrDefault(n => n.StartDate > prvWorkGroupCalendar.StartDate && (n.EndDate > prvWorkGroupCalendar.StartDate || n.EndDate == null)); //نزدیک ترین تقویم بعد از تاریخ شروع جدید
            // When neither lookup finds a row, as with an empty grid, the row is sent open-ended
            // with calendar 0 and no neighbouring start date.
            if (nearestCalendar != null)
            {
              workGroupCalendar.EndDate = nearestCalendar.StartDate;
              prvWorkGroupClient.AddWorkGroupCalendarAsync(GlobalData.CurrentUser.Token, workGroupCalendar, nearestCalendar.CalendarID, nearestCalendar.StartDate);
            }
            else
            {
              //اگر موردی یافت نشد اسپان پارامتر را نال می فرسیتیم
              prvWorkGroupClient.AddWorkGroupCalendarAsync(GlobalData.CurrentUser.Token, workGroupCalendar, 0, null);
            }
          }
          else
          {
            workGroupCalendar.EndDate = nearestCalendar.EndDate;
            prvWorkGroupClient.AddWorkGroupCalendarAsync(GlobalData.CurrentUser.Token, workGroupCalendar, nearestCalendar.CalendarID, nearestCalendar.StartDate);
          }
        }
      }
    }

    private void uxRemoveButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      if (uxCalendarDataGrid.SelectedItems.Count > 0)
      {
        // Removing the only row would leave the work group without a calendar, so a warning comes
        // first; its callback ignores the answer and runs ApplyRemove, which still asks for
        // confirmation.
        if (prvWorkGroupCalendarGridSource.Count == 1)
        {
          SolmevelMessageBox.Show(TextResources.WorkGroupWithoutCalendarWarning, n => { ApplyRemove(); });
        }
        else
        {
          ApplyRemove();
        }
      }
      else
      {
        SolmevelMessageBox.Show(TextResources.PleaseSelectTheItem);
      }
    }

    private void uxEditButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      if (uxEditButton.Tag == null)
      {
        if (uxCalendarDataGrid.SelectedItems.Count > 0)
        {
          var currentEdit = uxCalendarDataGrid.SelectedItem as WorkGroupCalendar; //آیتم انتخاب شده

          EnableEditMode();
          //انتقال به متغیر هائی که دیتا گرید در نتیجه تغییر آنها بایند خواهد شد
          prvWorkGroupCalendar.OldCalendarID = prvWorkGroupCalendar.CalendarID = currentEdit.CalendarID;
          prvWorkGroupCalendar.OldStartDate = prvWorkGroupCalendar.StartDate = currentEdit.StartDate;
          prvWorkGroupCalendar.WorkGroupCalendarID = currentEdit.WorkGroupCalendarID;
          // EndDate is carried unchanged into the save request, because the form does not edit it.
          prvWorkGroupCalendar.EndDate = currentEdit.EndDate;

        }
        else
        {
          SolmevelMessageBox.Show(TextResources.PleaseSelectCalendar);
        }
      }
      else
      {
        //اعتبارسنجی
        var validationMessages = new List<string>();

        //چک کردن تاریخ
        if (uxStartDateBox.DateValue == null)
        {
          validationMessages.Add(TextResources.PleaseEnterDate);
        }
        else
        {
          // OldStartDate has a value here, since this Tag is set only by EnableEditMode, and the
          // caller of that method fills OldStartDate right after it.
          ShamsiDate oldStartDateShamsi = ShamsiDate.FromGregorian(this.prvWorkGroupCalendar.OldStartDate.Value);

          // The start date may move only within its own Shamsi year, and the chosen calendar must
          // belong to that same year.
          if (oldStartDateShamsi.Year != this.uxStartDateBox.ShamsiDateValue.Value.Year)
          {
            validationMessages.Add(TextResources.CannotEditCalendarStartDateToOtherYear);
          }
          else if (uxCalendarComboBox.SelectedIndex != -1 && prvWorkGroupCalendar.FilteredCalendars.First(n => n.CalendarID == prvWorkGroupCalendar.CalendarID).CalendarYear != oldStartDateShamsi.Year)
          {
            validationMessages.Add(TextResources.StartDateYearAndCalendarYearMustBeSame);
          }
        }

        //چک کردن تقویم 
        if (uxCalendarComboBox.SelectedIndex == -1)
        {
          validationMessages.Add(TextResources.PleaseSelectCalendar);
        }

        //چک کردن تاریخی که با همه تاریخ ها بجز خود تاریخی که به  آن پاس شده برابر نباشد
        if (prvWorkGroupCalendarGridSource.Any(n => n.StartDate == prvWorkGroupCalendar.StartDate && n.WorkGroupCalendarID != prvWorkGroupCalendar.WorkGroupCalendarID))
        {
          // The edited row is excluded by its WorkGroupCalendarID, so keeping the same start date
          // is allowed.
          validationMessages.Add(TextResources.OverlapInDateValues);
        }

        if (validationMessages.Count > 0)
        {
          uxValidationSummary.Show(validationMessages.ToArray());
        }
        else
        {
          uxBusyIndicator.Show(TextResources.Updating);

          prvWorkGroupClient.EditWorkGroupCalendarAsync(GlobalData.CurrentUser.Token, new WorkGroupCalendar()
          {
            CalendarID = prvWorkGroupCalendar.CalendarID,
            StartDate = prvWorkGroupCalendar.StartDate,
            WorkGroupID = prvWorkGroupCalendar.WorkGroupID,
            WorkGroupCalendarID = prvWorkGroupCalendar.WorkGroupCalendarID,
            EndDate = prvWorkGroupCalendar.EndDate,
          },
          prvWorkGroupCalendar.OldStartDate.Value);
        }
      }
    }

    private void uxCancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      ResetMode();
    }

    private void uxBackButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      // Closes the window with a false DialogResult; nothing is saved on this path.
      this.DialogResult = false;
    }

    //متدها
    private void EnableEditMode()
    {
      uxStartDateBox.IsEnabled = true;
      uxCalendarComboBox.IsEnabled = true;
      uxRemoveButton.IsEnabled = false;
      uxCancelButton.IsEnabled = true;
      uxAddButton.IsEnabled = false;
      // Marks save mode, so the next click on this button validates and saves instead of starting
      // a new edit.
      uxEditButton.Tag = true;
      uxEditButton.Content = TextResources.Save;
    }

    private void ResetMode()
    {
      uxStartDateBox.ClearValue();
      prvWorkGroupCalendar.WorkGroupCalendarID = 0;
      prvWorkGroupCalendar.OldCalendarID = prvWorkGroupCalendar.CalendarID = 0;
      prvWorkGroupCalendar.OldStartDate = prvWorkGroupCalendar.StartDate = prvWorkGroupCalendar.EndDate = null;
      uxRemoveButton.IsEnabled = true;
      uxCancelButton.IsEnabled = false;
      uxAddButton.IsEnabled = true;
      uxEditButton.IsEnabled = true;
      uxStartDateBox.IsEnabled = false;
      uxCalendarComboBox.IsEnabled = false;
      // With both Tags null, the next click on Add or Edit enters that mode again instead of
      // saving.
      uxEditButton.Tag = uxAddButton.Tag = null;
      uxEditButton.Content = TextResources.Edit;
      uxAddButton.Content = TextResources.New;
    }

    private void EnableAddMode()
    {
      uxStartDateBox.IsEnabled = uxCalendarComboBox.IsEnabled = true;
      uxAddButton.Tag = true;
      uxRemoveButton.IsEnabled = false;
      uxCancelButton.IsEnabled = true;
      uxEditButton.IsEnabled = false;
      uxAddButton.Content = TextResources.Save;

      //در صورتی که تنها یک گزینه بعنوان تقویم سال جاری موجود شد آن را به عنوان تقویم جاری انتخاب می کنیم
      var currentYearCalendarCount = prvWorkGroupCalendar.FilteredCalendars.Where(n => n.CalendarYear == ShamsiDate.Today.Year).Count();
      if (currentYearCalendarCount == 1)
      {
        prvWorkGroupCalendar.CalendarID = prvWorkGroupCalendar.FilteredCalendars.First(n => n.CalendarYear == ShamsiDate.Today.Year).CalendarID;
      }
    }

    private void ApplyRemove()
    {
      SolmevelMessageBox.Show(TextResources.ConfirmRemove, TextResources.Warning, MessageBoxButtons.YesNo, r =>
      {
        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
        {
          // The selection is read only after the Yes answer, so it is the row that is selected
          // when the dialog closes.
          var currentDelete = uxCalendarDataGrid.SelectedItem as WorkGroupCalendar;
          uxBusyIndicator.Show(TextResources.Removing);
          prvWorkGroupClient.RemoveWorkGroupCalendarAsync(GlobalData.CurrentUser.Token, currentDelete, currentDelete);
        }
      });
    }
  }
}
