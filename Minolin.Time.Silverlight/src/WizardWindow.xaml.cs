/*
 * Runs an eight-step setup wizard inside one window, where a 1-based step index picks the editing
 * control hosted in uxWizardBorder and the matching uxBorderN and uxTextBlockN elements mark the
 * current step. Next and Previous each first validate the step being left, then move the index,
 * then highlight the new step and rebuild its control. Validation records one flag per step in a
 * shared eight-entry array and paints that step's label red or black. The last step's flag is only
 * set when Next is pressed on step 8, where the button acts as a finish button, and any incomplete
 * step triggers a Yes/No prompt before the dialog closes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.Organization;
using Minolin.Time.Silverlight.Setting;
using Minolin.Time.Silverlight.Shift;
using Minolin.Time.Silverlight.User;
using Minolin.Time.Silverlight.WorkGroup;

namespace Minolin.Time.Silverlight
{
    /// <summary>
    /// پنجره مربوط به جادوگر تعریف سیستم
    /// </summary>
    public partial class WizardWindow
    {

        #region Fields

        /// <summary>
        /// اندیس مربوط به گام قبلی
        /// </summary>
        private int prvIndex;

        /// <summary>
        /// لیست مربوط به وضیعت تکمیل شدن گام ها
        /// </summary>
        private bool[] prvCompletedStatuses = new bool[8];
        #endregion Fields

        #region Initalizer

        /// <summary>
        /// Starts on step 1; the index must be set before GetControl runs, because GetControl picks
        /// the control from it.
        /// </summary>
        public WizardWindow()
        {
            this.InitializeComponent();
            prvIndex = 1;
            // Loads the organization chart list as the first step's content.
            uxWizardBorder.Child = GetControl();
        }

        #endregion Initalizer

        #region Events Handler

        /// <summary>
        /// رویداد مربوط به دکمه لغو
        /// </summary>
        /// <param name="sender">کنترل</param>
        /// <param name="e">رویداد</param>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window with a false result and skips all step validation.
            this.DialogResult = false;
        }

        /// <summary>
        /// رویداد مربوط به دکمه قبلی
        /// </summary>
        /// <param name="sender">کنترل</param>
        /// <param name="e">رویداد</param>
        private void uxPreviousButton_Click(object sender, RoutedEventArgs e)
        {
            // A non-null Tag means the window is on step 8 with Next shown as the end button, so
            // leaving it restores the normal Next caption and clears the red mark on step 8's
            // label.
            if (uxNextButton.Tag != null)
            {
                uxNextButton.Tag = null;
                uxNextButton.Content = Minolin.Time.TextResource.Resources.NextButton;
                uxTextBlock8.Foreground = new SolidColorBrush(Colors.Black);
            }

            // Un-highlights the step being left: its uxBorderN becomes visible again and its label
            // returns to normal weight. The XAML must define uxBorder1 to uxBorder8 and
            // uxTextBlock1 to uxTextBlock8, or the cast result is null and the next line throws.
            FrameworkElement element = (FrameworkElement)FindName("uxBorder" + prvIndex.ToString());
            element.Visibility = Visibility.Visible;
            TextBlock textBlock = (TextBlock)FindName("uxTextBlock" + prvIndex.ToString());
            textBlock.FontWeight = FontWeights.Normal;

            // With isPrevious true, every validated step counts as complete and its label turns
            // black. Its real check runs again when the user passes it forward with Next. On step
            // 8 nothing happens, because ValidateControl has no case 8.
            ValidateControl(true);

            // Previous is disabled on reaching step 1, so the index never drops below 1.
            prvIndex--;
            if (prvIndex == 1)
            {
                uxPreviousButton.IsEnabled = false;
            }

            element = (FrameworkElement)FindName("uxBorder" + prvIndex.ToString());
            element.Visibility = Visibility.Collapsed;
            textBlock = (TextBlock)FindName("uxTextBlock" + prvIndex.ToString());
            textBlock.FontWeight = FontWeights.Bold;
            // Replaces the hosted control with a new one for the earlier step, so edits shown
            // there come from whatever the new control loads.
            uxWizardBorder.Child = GetControl();
            uxNextButton.IsEnabled = true;
        }

        /// <summary>
        /// رویداد مربوط به دکمه بعدی
        /// </summary>
        /// <param name="sender">کنترل</param>
        /// <param name="e">رویداد</param>
        private void uxNextButton_Click(object sender, RoutedEventArgs e)
        {
            // A null Tag means a normal forward move. Step 8 sets Tag to true, which turns this
            // button into the finish action.
            if (uxNextButton.Tag == null)
            {
                FrameworkElement element = (FrameworkElement)FindName("uxBorder" + prvIndex.ToString());
                element.Visibility = Visibility.Visible;
                TextBlock textBlock = (TextBlock)FindName("uxTextBlock" + prvIndex.ToString());
                textBlock.FontWeight = FontWeights.Normal;

                // Must run before the index changes and before the hosted control is replaced,
                // since cases 6 and 7 read the ShiftList that is still shown. For example, Next on
                // step 3 checks offices, moves to 4, collapses uxBorder4, bolds uxTextBlock4 and
                // shows a CalendarList.
                ValidateControl(false);
                prvIndex++;
                uxNextButton.Tag = null;
                // Step 8 is the last one, so the caption switches to the end text and Tag marks
                // the finish state.
                if (prvIndex == 8)
                {
                    uxNextButton.Tag = true;
                    uxNextButton.Content = Minolin.Time.TextResource.Resources.End;
                }

                element = (FrameworkElement)FindName("uxBorder" + prvIndex.ToString());
                element.Visibility = Visibility.Collapsed;
                textBlock = (TextBlock)FindName("uxTextBlock" + prvIndex.ToString());
                textBlock.FontWeight = FontWeights.Bold;
                // Enables Previous, because after any forward move the index is at least 2.
                uxWizardBorder.Child = GetControl();
                uxPreviousButton.IsEnabled = true;
            }
            else
            {
                #region MyRegion

                // Step 8 counts as complete only if at least one work-group row has a user count
                // above zero. If the hosted control is not a UserList, the step is treated as
                // complete.
                UserList userList = uxWizardBorder.Child as UserList;
                if (userList != null && !userList.WorkGroupGridSource.Any(n => n.UserCount > 0))
                {
                    uxTextBlock8.Foreground = new SolidColorBrush(Colors.Red);
                    prvCompletedStatuses[7] = false;
                }
                else
                {
                    uxTextBlock8.Foreground = new SolidColorBrush(Colors.Black);
                    prvCompletedStatuses[7] = true;
                }

                #endregion MyRegion

                // Checks all eight flags, including those set when leaving earlier steps
                // backwards.
                if (prvCompletedStatuses.Any(n => n == false))
                {
                    // Asks whether to finish anyway; only Yes closes with a true result, while No
                    // leaves the window open on step 8.
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.WizardNotCompletedAllSection, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, n =>
                        {
                            if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                            {
                                this.DialogResult = true;
                            }
                        });
                }
                else
                {
                    this.DialogResult = true;
                }
            }
        }

        /// <summary>
        /// بازگرداندن کنترل مربوط به فرم
        /// </summary>
        /// <returns>کنترل</returns>
        private UserControl GetControl()
        {
            // Maps each step index to a new editing control; steps 6 and 7 both use ShiftList and
            // differ only in its second argument.
            switch (prvIndex)
            {
                case 1:
                    return new OrganizationChartList();

                case 2:
                    return new ZoneList(true);

                case 3:
                    return new OfficeList(true);

                case 4:
                    return new CalendarList(true);

                case 5:
                    return new WorkGroupList(true);

                case 6:
                    return new ShiftList(true, false);

                case 7:
                    return new ShiftList(true, true);

                case 8:
                    return new UserList(true);

                // Any index outside 1 to 8 yields no control.
                default:
                    return null;
            }
        }

        /// <summary>
        /// اعتبار سنجی کنترل
        /// </summary>
        /// <param name="isPrevious">قبلی</param>
        private void ValidateControl(bool isPrevious)
        {
            // Flag index is step minus one, so step 1 writes prvCompletedStatuses[0]; only steps 1
            // to 7 have a case here.
            switch (prvIndex)
            {
                #region Case 1

                case 1:
                    {
                        // Steps 1 to 5 test global collections rather than the hosted control; an
                        // empty collection on a forward move marks the step incomplete.
                        if (GlobalData.AuthorizedPositions.Count == 0 && !isPrevious)
                        {
                            uxTextBlock1.Foreground = new SolidColorBrush(Colors.Red);
                            prvCompletedStatuses[0] = false;
                        }
                        else
                        {
                            uxTextBlock1.Foreground = new SolidColorBrush(Colors.Black);
                            prvCompletedStatuses[0] = true;
                        }
                    }
                    break;

                #endregion Case 1

                #region Case 2

                case 2:
                    {
                        if (GlobalData.AuthorizedZones.Count == 0 && !isPrevious)
                        {
                            uxTextBlock2.Foreground = new SolidColorBrush(Colors.Red);
                            prvCompletedStatuses[1] = false;
                        }
                        else
                        {
                            uxTextBlock2.Foreground = new SolidColorBrush(Colors.Black);
                            prvCompletedStatuses[1] = true;
                        }
                    }
                    break;

                #endregion Case 2

                #region Case 3

                case 3:
                    {
                        if (GlobalData.AuthorizedOffices.Count == 0 && !isPrevious)
                        {
                            uxTextBlock3.Foreground = new SolidColorBrush(Colors.Red);
                            prvCompletedStatuses[2] = false;
                        }
                        else
                        {
                            uxTextBlock3.Foreground = new SolidColorBrush(Colors.Black);
                            prvCompletedStatuses[2] = true;
                        }
                    }
                    break;

                #endregion Case 3

                #region Case 4

                case 4:
                    {
                        if (GlobalData.AuthorizedCalendars.Count == 0 && !isPrevious)
                        {
                            uxTextBlock4.Foreground = new SolidColorBrush(Colors.Red);
                            prvCompletedStatuses[3] = false;
                        }
                        else
                        {
                            uxTextBlock4.Foreground = new SolidColorBrush(Colors.Black);
                            prvCompletedStatuses[3] = true;
                        }
                    }
                    break;

                #endregion Case 4

                #region Case 5

                case 5:
                    {
                        if (GlobalData.AuthorizedWorkGroups.Count == 0 && !isPrevious)
                        {
                            uxTextBlock5.Foreground = new SolidColorBrush(Colors.Red);
                            prvCompletedStatuses[4] = false;
                        }
                        else
                        {
                            uxTextBlock5.Foreground = new SolidColorBrush(Colors.Black);
                            prvCompletedStatuses[4] = true;
                        }
                    }
                    break;

                #endregion Case 5

                #region Case 6

                case 6:
                    {
                        // Step 6 reads ShiftInfos from the ShiftList still hosted; a step counts
                        // as incomplete only when no shift exists and the move is forward.
                        ShiftList shiftList = uxWizardBorder.Child as ShiftList;
                        if (shiftList != null && shiftList.ShiftInfos.Count == 0 && !isPrevious)
                        {
                            uxTextBlock6.Foreground = new SolidColorBrush(Colors.Red);
                            prvCompletedStatuses[5] = false;
                        }
                        else
                        {
                            uxTextBlock6.Foreground = new SolidColorBrush(Colors.Black);
                            prvCompletedStatuses[5] = true;
                        }
                    }
                    break;

                #endregion Case 6

                #region Case 7

                case 7:
                    {
                        ShiftList shiftList = uxWizardBorder.Child as ShiftList;
                        // Step 7 requires at least one shift whose IsUsed is true; a hosted
                        // control that is not a ShiftList is treated as complete.
                        if (shiftList != null && !shiftList.ShiftInfos.Any(n => n.IsUsed) && !isPrevious)
                        {
                            uxTextBlock7.Foreground = new SolidColorBrush(Colors.Red);
                            prvCompletedStatuses[6] = false;
                        }
                        else
                        {
                            uxTextBlock7.Foreground = new SolidColorBrush(Colors.Black);
                            prvCompletedStatuses[6] = true;
                        }
                    }
                    break;

                #endregion Case 7
            }
        }


        #endregion Events Handler
    }
}
