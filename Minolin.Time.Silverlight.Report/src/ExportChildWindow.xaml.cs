/*
 * Runs a three-step export wizard in a child window: prvIndex (1 to 3) picks which step control
 * GetControl puts into uxWizardBorder, and the Next and Previous handlers move that index while
 * restyling the matching uxBorderN and uxTextBlockN elements. Every step control gets the same
 * ExtendExportTemplate, so values entered on one step survive moving back and forth. On step 3 the
 * Next button's Tag is set, which turns the next click into validation of the collected settings
 * instead of another move.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ReportServiceReference;

namespace Minolin.Time.Silverlight.Report
{
    public partial class ExportChildWindow
    {
        #region Fields
        /// <summary>
        /// Settings shared by all step controls; it is created once in the constructor and never
        /// replaced, so every step edits the same instance.
        /// </summary>
        private ExtendExportTemplate prvExtendExport;
        private ReportServiceClient prvReportClient = new ReportServiceClient();
#pragma warning disable 169
        private readonly bool[] prvCompletedStatuses = new bool[8];
#pragma warning restore 169
        /// <summary>
        /// Current step, 1 to 3; the element names uxBorder1 to uxBorder3 and uxTextBlock1 to
        /// uxTextBlock3 are built from it.
        /// </summary>
        private int prvIndex;
        #endregion Fields

        #region Constructors

        public ExportChildWindow(int exportTemplateID)
        {
            InitializeComponent();
            prvExtendExport = new ExtendExportTemplate(GlobalData.DateFormats, GlobalData.TimeFormats);
        }



        #endregion Constructors

        #region EventHandling

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            prvIndex = 1;
            uxWizardBorder.Child = GetControl(false);

        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void uxNextButton_Click(object sender, RoutedEventArgs e)
        {


            // A null Tag means the wizard is before its last step, so the click advances; once
            // step 3 sets the Tag, clicks validate instead.
            if (uxNextButton.Tag == null)
            {
                try
                {
                    // The step being left gets a visible border and a normal caption, and the new
                    // step below gets a collapsed border and a bold caption, so the bold caption
                    // marks the current step.
                    var prvBorder = (FrameworkElement)FindName("uxBorder" + prvIndex);
                    prvBorder.Visibility = Visibility.Visible;

                    var prvTextBlock = (TextBlock)FindName("uxTextBlock" + prvIndex);
                    prvTextBlock.FontWeight = FontWeights.Normal;




                    prvIndex++;
                    uxNextButton.Tag = null;
                    // Reaching step 3, for example by advancing from step 2, relabels Next as End
                    // and sets its Tag, so the following click validates rather than advancing.
                    if (prvIndex == 3)
                    {
                        uxNextButton.Tag = true;
                        uxNextButton.Content = TextResource.Resources.End;
                    }

                    prvBorder = (FrameworkElement)FindName("uxBorder" + prvIndex);
                    prvBorder.Visibility = Visibility.Collapsed;
                    prvTextBlock = (TextBlock)FindName("uxTextBlock" + prvIndex);
                    prvTextBlock.FontWeight = FontWeights.Bold;


                    // Forward moves build a fresh step control with isPreview false; entered
                    // values persist in the shared settings object.
                    uxWizardBorder.Child = GetControl(false);
                    uxPreviousButton.IsEnabled = true;

                }
                catch
                {
                    throw;
                }



            }

            else
            {
                // Every failing rule adds its message rather than stopping at the first, so the
                // summary shows them all together.
                var messages = new List<string>();

                if (prvExtendExport.SelectedOrganization == null)
                {
                    messages.Add(TextResource.Resources.PleaseSelectOrganization);
                }

                if (prvExtendExport.IsDaily)
                {

                    if (prvExtendExport.FromDate == null)
                    {
                        messages.Add(TextResource.Resources.PleaseEnterStartDate);
                    }

                    if (prvExtendExport.ToDate == null)
                    {
                        messages.Add(TextResource.Resources.PleaseEnterEndDate);
                    }

                    if (prvExtendExport.ToDate != null && prvExtendExport.FromDate != null)
                    {
                        // Equal dates fail too, because FromDate must be strictly before ToDate.
                        if (prvExtendExport.FromDate >= prvExtendExport.ToDate)
                        {
                            messages.Add(TextResource.Resources.InvalidRengeDate);
                        }



                        // A range spanning two years is rejected even when it is ordered; reading
                        // Value cannot throw here because both dates were checked for null above.
                        if (prvExtendExport.FromDate.Value.Year != prvExtendExport.ToDate.Value.Year)
                        {
                            messages.Add(TextResource.Resources.DatesMustHaveSameYear);
                        }
                    }
                }
                else
                {
                    if (prvExtendExport.MonthID == null)
                    {
                        messages.Add(TextResource.Resources.PleaseSelectMonth);
                    }

                }
                if (messages.Count == 0)
                {

                }

                else
                {
                    uxValidationSummmary.Show(messages.ToArray());
                }




            }

        }

        private void uxPreviousButton_Click(object sender, RoutedEventArgs e)
        {
            // Leaving the last step clears the Tag and restores the Next caption, so Next advances
            // again.
            if (uxNextButton.Tag != null)
            {
                uxNextButton.Tag = null;
                uxNextButton.Content = TextResource.Resources.NextButton;

            }
            var prvBorder = (FrameworkElement)FindName("uxBorder" + prvIndex);
            prvBorder.Visibility = Visibility.Visible;

            var prvTextBlock = (TextBlock)FindName("uxTextBlock" + prvIndex);
            prvTextBlock.FontWeight = FontWeights.Normal;

            prvIndex--;
            if (prvIndex == 1)
            {
                uxPreviousButton.IsEnabled = false;
            }
            prvBorder = (FrameworkElement)FindName("uxBorder" + prvIndex);
            prvBorder.Visibility = Visibility.Collapsed;
            prvTextBlock = (TextBlock)FindName("uxTextBlock" + prvIndex);
            prvTextBlock.FontWeight = FontWeights.Bold;



            // Backward moves pass isPreview true, which only the selection step receives.
            uxWizardBorder.Child = GetControl(true);
            uxNextButton.IsEnabled = true;


        }

        #endregion EventHandling

        #region Tools
        /// <summary>
        /// Builds a new control for the current index on each call and returns null outside 1 to 3;
        /// only step 1 gets the report client.
        /// </summary>
        private UserControl GetControl(bool isPreview)
        {
            if (prvIndex == 1)
            {
                return new ExportSelectionWizard(prvExtendExport, prvReportClient, isPreview);
            }
            if (prvIndex == 2)
            {
                return new ExportSettingWizard(prvExtendExport);
            }
            if (prvIndex == 3)
            {
                return new UserSelectWizard(prvExtendExport);
            }

            return null;
        }
        #endregion Tools
    }
}
