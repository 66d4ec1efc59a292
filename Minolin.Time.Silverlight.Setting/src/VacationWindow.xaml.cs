/*
 * A child dialog for adding a new vacation law or editing an existing one, bound to a
 * VacationLawItem through DataContext. The OK handler trims and validates the title, unit type,
 * interval and the total of occurrences times duration, and shows every failure together in the
 * validation summary. When nothing fails, it shows the busy indicator and sends the law's Items to
 * the general service. Add or edit is chosen by whether LawID is zero. The matching completion
 * handler hides the indicator, updates the cached request types in GlobalData and closes the
 * dialog with a true result, or shows the server's error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.TextResource;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace Minolin.Time.Silverlight.Setting
{
    public partial class VacationWindow : ChildWindow
    {
        /// <summary>
        /// One service client serves the whole dialog; both completion handlers are attached to it
        /// once in the constructor, before any OK click can start a call.
        /// </summary>
        private GeneralServiceClient prvGeneralClient = new GeneralServiceClient();

        public VacationLawItem VacationLawItem;

        public VacationWindow(VacationLawItem vacationLawItem)
        {
            InitializeComponent();

            prvGeneralClient.AddVacationLawCompleted += new EventHandler<AddVacationLawCompletedEventArgs>(prvGeneralClient_AddVacationLawCompleted);
            prvGeneralClient.EditVacationLawCompleted += new EventHandler<EditVacationLawCompletedEventArgs>(prvGeneralClient_EditVacationLawCompleted);

            // A null argument means insert mode with a fresh item. Otherwise the passed item
            // itself is bound and edited in place.
            if (vacationLawItem == null)
                VacationLawItem = new VacationLawItem();
            else
            {
                VacationLawItem = vacationLawItem;

                // In edit mode, duration and interval can no longer be changed; only the other
                // bound fields stay editable.
                uxDurationNumericUpDown.IsEnabled = uxTimeIntervalNumericUpDown.IsEnabled = false;
            }

            this.DataContext = VacationLawItem;
        }

        private void prvGeneralClient_EditVacationLawCompleted(object sender, EditVacationLawCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The request type cached for this law shares its ID with LawID, matching the
                    // ids[0] used as RequestTypeID on insert, so the renamed title shows up
                    // without reloading. If none matches, the rename is skipped.
                    RequestType requestType = GlobalData.RequestTypes.FirstOrDefault(n => n.RequestTypeID == this.VacationLawItem.LawID);

                    if (requestType != null)
                        requestType.RequestTypeName = this.VacationLawItem.Title;

                    this.DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(Time.TextResource.Resources.ServerConnentionError);
        }

        private void prvGeneralClient_AddVacationLawCompleted(object sender, AddVacationLawCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The server returns the new IDs as one string separated by ';'. Each part
                    // goes through int.Parse, so a part that is not a number throws here.
                    var ids = e.Result.Value.Split(';').Select(n => int.Parse(n)).ToList();

                    // AcceptChanges receives the new IDs, and the first ID becomes the cached
                    // request type's ID.
                    this.VacationLawItem.AcceptChanges(ids);

                    // The new law is also registered as a request type in GlobalData. Only unit
                    // type 2 turns on its from and to time fields.
                    GlobalData.RequestTypes.Add(new RequestType
                    {
                        ParentID = 7,
                        RequestTypeID = ids[0],
                        IsGroup = false,
                        EditableForTarget = true,
                        FromDate = true,
                        ToDate = true,
                        ToDateEnability = true,
                        FromTime = (this.VacationLawItem.DurationUnitTypeID == 2),
                        ToTime = (this.VacationLawItem.DurationUnitTypeID == 2),
                        RequestTypeName = this.VacationLawItem.Title,
                        Value = false,
                        MonthList = false,
                        TrafficList = false
                    });

                    this.DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(Time.TextResource.Resources.ServerConnentionError);
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // The pattern is read from resources on each click, and any title it matches is
            // rejected.
            var illegalRegex = new Regex(Time.TextResource.Resources.IllegalKeywords);

            List<string> errors = new List<string>();

            if (VacationLawItem.Title == null || VacationLawItem.Title.Trim() == string.Empty)
                errors.Add(Time.TextResource.Resources.PleaseEnterTitle);
            else
            {
                // The trimmed title is written back onto the item, so the value checked and later
                // sent has no surrounding spaces.
                VacationLawItem.Title = VacationLawItem.Title.Trim();

                if (illegalRegex.IsMatch(VacationLawItem.Title))
                    errors.Add(Time.TextResource.Resources.NotIllegalKeywordsDueToUsed);
            }

            // A zero here and at the interval check means nothing has been selected. Both checks
            // still run, so every problem is listed together.
            if (VacationLawItem.DurationUnitTypeID == 0)
                errors.Add(Time.TextResource.Resources.PleaseSelectUnitType);

            if (VacationLawItem.MaxOccuringInterval == 0)
                errors.Add(Time.TextResource.Resources.PleaseSelectInterval);

            if (VacationLawItem.MaxOccuringInterval > 0 && VacationLawItem.DurationUnitTypeID > 0)
            {
                // When the unit type ID is larger than the interval ID, the limits below are not
                // checked.
                if (VacationLawItem.DurationUnitTypeID > VacationLawItem.MaxOccuringInterval)
                    errors.Add(Time.TextResource.Resources.DurationIsGreaterThanMaxOccuring);
                else
                {
                    // The checked total is times multiplied by duration. For example, 3 times of
                    // 10 gives 30.
                    int intervalDuration = VacationLawItem.MaxOccuringTimes * VacationLawItem.Duration;

                    if (VacationLawItem.DurationUnitTypeID == 2) //ساعت
                    {
                        switch (VacationLawItem.MaxOccuringInterval)
                        {
                            case 5:
                                // Each case rejects a total that reaches the number shown in the
                                // message. For example, 8 × 3 = 24 is over 23, so the message
                                // reports 24.
                                if (intervalDuration > 23)
                                    errors.Add(string.Format(Time.TextResource.Resources.LawVacationValidation, 24));
                                break;
                            case 6:
                                if (intervalDuration > 167)
                                    errors.Add(string.Format(Time.TextResource.Resources.LawVacationValidation, 168));
                                break;
                            case 7:
                                if (intervalDuration > 719)
                                    errors.Add(string.Format(Time.TextResource.Resources.LawVacationValidation, 720));
                                break;
                        }
                    }
                    else
                    {
                        switch (VacationLawItem.MaxOccuringInterval)
                        {
                            case 6:
                                if (intervalDuration > 6)
                                    errors.Add(string.Format(Time.TextResource.Resources.LawVacationValidation, 7));
                                break;
                            case 7:
                                // Tracing the earlier example, 30 is over 28 under interval 7, so
                                // the message reports 29. Intervals with no case here pass without
                                // a limit.
                                if (intervalDuration > 28)
                                    errors.Add(string.Format(Time.TextResource.Resources.LawVacationValidation, 29));
                                break;
                            case 8:
                                if (intervalDuration > 364)
                                    errors.Add(string.Format(Time.TextResource.Resources.LawVacationValidation, 365));
                                break;
                        }
                    }
                }
            }

            if (errors.Count > 0)
                uxValidationSummary.Show(errors.ToArray());
            else
            {
                // A LawID of zero marks an item that has not been saved yet. The add handler fills
                // in its IDs after the server replies.
                if (VacationLawItem.LawID == 0) //INSERT
                {
                    uxBusyIndicator.Show(Time.TextResource.Resources.Inserting);

                    // Only the first law in Items is flagged, so Items must hold at least one
                    // element here.
                    this.VacationLawItem.Items[0].IsIrregular = true;

                    // The busy indicator stays up until the completion handler hides it, whether
                    // the call succeeds or fails.
                    prvGeneralClient.AddVacationLawAsync(GlobalData.CurrentUser.Token,
                        new ObservableCollection<Law>(this.VacationLawItem.Items));
                }
                else
                {
                    uxBusyIndicator.Show(Time.TextResource.Resources.Updating);

                    prvGeneralClient.EditVacationLawAsync(GlobalData.CurrentUser.Token,
                        new ObservableCollection<Law>(this.VacationLawItem.Items));
                }
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to false closes the dialog without calling the service. Changes
            // already bound into an item passed in for editing stay on that item.
            this.DialogResult = false;
        }
    }
}
