/*
 * Runs a Silverlight child window in which the user creates or edits a report template: choosing a
 * report, choosing, ordering and sizing its output columns, and optionally setting a text export
 * format. The constructor wires the service callbacks and binds the ReportTemplateExtend view
 * model as DataContext, and the Loaded handler copies an existing template into it. A change of
 * the view model's Report resets the column lists and fetches that report's outputs
 * asynchronously; the completion handler then fills OptionalColumns and SelectedColumns. The
 * button handlers move columns between those two collections and recompute TotalWidth. OK
 * validates the input, and Apply renumbers the columns, builds the export settings and calls the
 * add or edit service, whose completion closes the window on success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Markup;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
namespace Minolin.Time.Silverlight.Report
{
    public partial class DynamicReportChildWindow : ChildWindow
    {
        /// <summary>
        /// Limits compared in uxOKButton_Click against the sum of the non-mandatory column widths,
        /// chosen by IsPortrait.
        /// </summary>
        private const float PortraitReportPaperWidth = 19.8f;
        private const float LandscapeReportPaperWidth = 28.5f;
        /// <summary>
        /// View model that holds all editable state and is the DataContext; after an add succeeds
        /// it also carries the new ReportTemplateID.
        /// </summary>
        public ReportTemplateExtend ReportTemplateExtend { get; private set; }
        /// <summary>
        /// Template passed in for editing; when it is null the Loaded handler copies nothing and
        /// the outputs callback builds default column lists.
        /// </summary>
        ReportTemplate prvReportTemplate;
        /// <summary>
        /// Non-mandatory outputs from the latest fetch; uxRemoveButton_Click looks up a removed
        /// column here to restore the server's default caption, size and width.
        /// </summary>
        ObservableCollection<TemplateOutput> prvDefaultOutput;
        ReportServiceClient prvReportClient = new ReportServiceClient();
        ItemConverter prvDateFormatTypeConverter, prvTimeFormatTypeConverter;

        /// <summary>
        /// Group header names for the optional grid, made of resource entries followed by the
        /// request types added in the constructor.
        /// </summary>
        List<NameIDPair> prvOutputTypes;
        public DynamicReportChildWindow(ReportTemplate reportTemplate, ObservableCollection<ReportInfo> reportInfos)
        {
            InitializeComponent();
            // Each completion handler hides the busy indicator shown before its matching async
            // call.
            prvReportClient.GetReportOutputsCompleted += new EventHandler<GetReportOutputsCompletedEventArgs>(prvReportClient_GetReportOutputsCompleted);
            prvReportClient.AddReportTemplateCompleted += new EventHandler<AddReportTemplateCompletedEventArgs>(prvReportClient_AddReportTemplateCompleted);
            prvReportClient.EditReportTemplateCompleted += new EventHandler<EditReportTemplateCompletedEventArgs>(prvReportClient_EditReportTemplateCompleted);

            ReportTemplateExtend = new ReportTemplateExtend(GlobalData.DateFormats, GlobalData.TimeFormats);
            ReportTemplateExtend.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(prvReportTemplateExtend_PropertyChanged);

            ReportTemplateExtend.Reports = reportInfos;
            prvReportTemplate = reportTemplate;

            // Both keys must exist in Resources as ItemConverter; otherwise the `as` casts yield
            // null and the Source assignments below throw.
            prvTimeFormatTypeConverter = Resources["TimeFormatTypeConverter"] as ItemConverter;
            prvDateFormatTypeConverter = Resources["DateFormatTypeConverter"] as ItemConverter;

            prvTimeFormatTypeConverter.Source = ReportTemplateExtend.TimeFormatTypes;
            prvDateFormatTypeConverter.Source = ReportTemplateExtend.DateFormatTypes;

            DataContext = ReportTemplateExtend;

            prvOutputTypes = ResourceUtility.CreateNameIDPair(this, "OutputTypes", 0, ExtractType.None, '/').ToList();

            // Request types with ParentID 8 and FromTime true get the negative ID
            // -(RequestTypeID*50), e.g. RequestTypeID 3 becomes -150, which
            // uxOptionalDataGrid_GroupHeaderRequest matches against group names.
            prvOutputTypes.AddRange(GlobalData.RequestTypes
                .Where(n => n.ParentID == 8 && n.FromTime == true).Select(n => new NameIDPair(-(n.RequestTypeID * 50), n.RequestTypeName)).ToList());
        }
        /// <summary>
        /// Copies an existing template into the view model; Report is assigned last, so its change
        /// handler clears the columns and starts the output fetch only after everything else is
        /// set.
        /// </summary>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (prvReportTemplate != null)
            {
                ReportTemplateExtend.ReportTemplateName = prvReportTemplate.ReportTemplateName;

                ReportTemplateExtend.ReportTemplateID = prvReportTemplate.ReportTemplateID;

                ReportTemplateExtend.IsPortrait = prvReportTemplate.IsPortrait;

                ReportTemplateExtend.ShowTrafficType = prvReportTemplate.ShowTrafficType;

                if (prvReportTemplate.ExportTemplate != null)
                {
                    // Maps the separator string to a 1-based ID: one at index 2 gives 3, and a
                    // string not in the list gives IndexOf -1, so ID 0.
                    if (prvReportTemplate.ExportTemplate.FieldSeparator != null && (prvReportTemplate.ExportTemplate.FieldSeparator != string.Empty))
                        ReportTemplateExtend.FieldSeparatorTypeID = (byte)(GlobalData.FieldSeparatorTypes.IndexOf(prvReportTemplate.ExportTemplate.FieldSeparator) + 1);
                    else if (prvReportTemplate.ExportTemplate.PaddingChar != null)
                    {
                        // ID 7 marks padded export with no field separator; Apply turns it back
                        // into a null FieldSeparator plus a PaddingChar.
                        ReportTemplateExtend.FieldSeparatorTypeID = (byte)(7);
                        ReportTemplateExtend.PaddingType = prvReportTemplate.ExportTemplate.PaddingType;
                        ReportTemplateExtend.PaddingCharID = (byte)(GlobalData.PaddingCharTypes.IndexOf(prvReportTemplate.ExportTemplate.PaddingChar) + 1);
                    }
                    // An empty record separator is stored as ID 7, which Apply converts back to a
                    // null RecordSeparator.
                    if (prvReportTemplate.ExportTemplate.RecordSeparator != null && (prvReportTemplate.ExportTemplate.RecordSeparator != string.Empty))
                        ReportTemplateExtend.RecordSeparatorTypeID = (byte)(GlobalData.RecordSeparatorTypes.IndexOf(prvReportTemplate.ExportTemplate.RecordSeparator) + 1);
                    else
                        ReportTemplateExtend.RecordSeparatorTypeID = (byte)(7);

                    ReportTemplateExtend.DateFormatTypeID = prvReportTemplate.ExportTemplate.DateFormatTypeID;
                    // These assignments run after FieldSeparatorTypeID is set, so its change
                    // handler, which clears padding for non-7 separators, does not erase the
                    // values copied here.
                    if (prvReportTemplate.ExportTemplate.PaddingChar != null && (prvReportTemplate.ExportTemplate.PaddingChar != string.Empty))
                        ReportTemplateExtend.PaddingCharID = (byte)(GlobalData.PaddingCharTypes.IndexOf(prvReportTemplate.ExportTemplate.PaddingChar) + 1);
                    ReportTemplateExtend.PaddingType = prvReportTemplate.ExportTemplate.PaddingType;
                    ReportTemplateExtend.TimeFormatTypeID = prvReportTemplate.ExportTemplate.TimeFormatTypeID;
                }

                // First throws if the template's ReportID is not among Reports, so the caller must
                // pass a list containing it.
                ReportTemplateExtend.Report = ReportTemplateExtend.Reports.First(n => n.ReportID == prvReportTemplate.ReportID);

            }
        }

        /// <summary>
        /// Keeps dependent settings consistent: a new Report empties both column lists and
        /// refetches outputs, and FieldSeparatorTypeID decides which export fields stay valid.
        /// </summary>
        void prvReportTemplateExtend_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var sndr = sender as ReportTemplateExtend;

            if (e.PropertyName == "Report")
            {
                if (sndr.SelectedColumns != null)
                    sndr.SelectedColumns.Clear();
                if (sndr.OptionalColumns != null)
                    sndr.OptionalColumns.Clear();
                if (sndr.Report != null)
                {
                    // Hidden again in prvReportClient_GetReportOutputsCompleted, whether the call
                    // succeeds or fails.
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                    prvReportClient.GetReportOutputsAsync(GlobalData.CurrentUser.Token, sndr.Report.ReportID);
                }
            }
            if (e.PropertyName == "FieldSeparatorTypeID")
            {
                // A null separator means no export, so every other export setting is cleared.
                if (sndr.FieldSeparatorTypeID == null)
                {
                    sndr.RecordSeparatorTypeID = null;
                    sndr.PaddingCharID = null;
                    sndr.PaddingType = null;
                    sndr.DateFormatTypeID = null;
                    sndr.TimeFormatTypeID = null;
                }
                else if (sndr.FieldSeparatorTypeID == (byte)7)
                {
                    sndr.RecordSeparatorTypeID = null;
                }
                else
                {
                    sndr.PaddingCharID = null;
                    sndr.PaddingType = null;
                }

            }

        }

        /// <summary>
        /// Closes the window with DialogResult true on success; a service failure shows the
        /// resource text named after ErrorType, and a transport error shows the connection message.
        /// </summary>
        void prvReportClient_EditReportTemplateCompleted(object sender, EditReportTemplateCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                    DialogResult = true;
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Same result handling as the edit callback, except that Result.Value carries the new
        /// template ID, which int.Parse turns into ReportTemplateID before the window closes.
        /// </summary>
        void prvReportClient_AddReportTemplateCompleted(object sender, AddReportTemplateCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    ReportTemplateExtend.ReportTemplateID = int.Parse(e.Result.Value);
                    DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        void prvReportClient_GetReportOutputsCompleted(object sender, GetReportOutputsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single output with ReportOutputID -1 is the server's signal that fetching
                // failed, so no columns are loaded.
                if (e.Result.Count == 1 && e.Result[0].ReportOutputID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    prvDefaultOutput = e.Result
                        .Where(n => n.Mandatory == false)
                        .ToObservableCollection();

                    // An existing template (ID above 0) keeps its own columns selected and offers
                    // every other output, mandatory or not, as optional.
                    if (prvReportTemplate != null && prvReportTemplate.ReportTemplateID > 0)
                    {
                        ReportTemplateExtend.OptionalColumns = e.Result.Where(n => prvReportTemplate.TemplateOutputs.Any(m => m.ReportOutputID == n.ReportOutputID) == false).ToObservableCollection();

                        // Selected columns are new TemplateOutput objects, so grid edits do not
                        // change prvReportTemplate's outputs before saving.
                        ReportTemplateExtend.SelectedColumns = prvReportTemplate.TemplateOutputs.Select(n => new TemplateOutput()
                        {
                            OutputID = n.OutputID,
                            Mandatory = n.Mandatory,
                            OutputCaption = n.OutputCaption,
                            ReportOutputID = n.ReportOutputID,
                            Sequence = n.Sequence,
                            Size = n.Size,
                            Width = n.Width,
                            IsDescend = n.IsDescend,
                            IsSorted = n.IsSorted,
                            IsVerticalColumn = n.IsVerticalColumn,
                            FieldWidth = n.FieldWidth,
                            IsExport = n.IsExport,
                            WithoutZeroValue = n.WithoutZeroValue
                        }).OrderBy(n => n.Sequence).ToObservableCollection();

                        // TotalWidth counts only non-mandatory columns, the same sum that the
                        // paper-width check in uxOKButton_Click uses.
                        ReportTemplateExtend.TotalWidth = ReportTemplateExtend.SelectedColumns.Where(n => n.Mandatory == false).Sum(n => n.Width);
                    }
                    else
                    {
                        // A new template starts with all mandatory outputs selected, ordered by
                        // Sequence, and the non-mandatory ones offered as optional.
                        ReportTemplateExtend.OptionalColumns = e.Result.Where(n => n.Mandatory == false).
                            ToObservableCollection();

                        ReportTemplateExtend.SelectedColumns = e.Result.Where(n => n.Mandatory == true).OrderBy(n => n.Sequence).ToObservableCollection();

                        ReportTemplateExtend.TotalWidth = ReportTemplateExtend.SelectedColumns.Where(o => o.Mandatory == false).Sum(n => n.Width);
                    }
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Copies each selected optional output into SelectedColumns and then removes the originals
        /// from OptionalColumns.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxOptionalDataGrid.SelectedItems.Count > 0)
            {
                List<int> lIDList = new List<int>();
                foreach (var item in uxOptionalDataGrid.SelectedItems)
                {
                    var k = item as TemplateOutput;

                    // Sequence is the count before the add, so with 3 selected columns the new one
                    // gets 3; Apply renumbers all sequences anyway.
                    ReportTemplateExtend.SelectedColumns.Add(new TemplateOutput()
                    {
                        Mandatory = k.Mandatory,
                        OutputCaption = k.OutputCaption,
                        ReportOutputID = k.ReportOutputID,
                        Size = k.Size,
                        Width = k.Width,
                        Sequence = (byte)ReportTemplateExtend.SelectedColumns.Count,
                        OutputTypeID = k.OutputTypeID,
                        OutputID = k.OutputID
                    });

                    lIDList.Add(k.ReportOutputID.Value);
                    ReportTemplateExtend.TotalWidth = ReportTemplateExtend.SelectedColumns.Where(n => n.Mandatory == false).Sum(n => n.Width);
                }

                // Removal waits until after the loop, because removing items from OptionalColumns
                // while enumerating the grid's SelectedItems could change that selection mid-loop.
                foreach (var item in lIDList)
                    ReportTemplateExtend.OptionalColumns.RemoveBy(n => n.ReportOutputID == item);

            }
        }

        /// <summary>
        /// Returns a fetched, non-mandatory column to the optional list; columns without OutputID
        /// are left to uxRemoveColumnButton_Click, and mandatory ones only show a message.
        /// </summary>
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            var item = uxSelectedDataGrid.SelectedItem as TemplateOutput;
            if (item != null)
            {
                if (item.OutputID != null)
                {
                    if (item.Mandatory == false)
                    {
                        // First throws if the column is missing from prvDefaultOutput;
                        // non-mandatory fetched outputs are always there after a successful fetch.
                        var currentItem = prvDefaultOutput.First(n => n.ReportOutputID == item.ReportOutputID);

                        ReportTemplateExtend.OptionalColumns.Add(new TemplateOutput()
                            {
                                Mandatory = currentItem.Mandatory,
                                OutputCaption = currentItem.OutputCaption,
                                ReportOutputID = currentItem.ReportOutputID,
                                Size = currentItem.Size,
                                Width = currentItem.Width,
                                OutputTypeID = currentItem.OutputTypeID
                            });

                        ReportTemplateExtend.SelectedColumns.RemoveBy(m => m.ReportOutputID == item.ReportOutputID);

                        ReportTemplateExtend.TotalWidth = ReportTemplateExtend.SelectedColumns.Where(n => n.Mandatory == false).Sum(n => n.Width);
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.UnableToRemoveIsMandatory);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selected column one place up by removing and reinserting it, then reselects it
        /// so the selection follows the item; Sequence values are fixed later in Apply.
        /// </summary>
        private void uxUpButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxSelectedDataGrid.SelectedItem != null && ReportTemplateExtend.SelectedColumns.Count > 1 && uxSelectedDataGrid.SelectedIndex > 0)
            {
                var SelectedIndex = uxSelectedDataGrid.SelectedIndex;
                var SelectedItem = this.ReportTemplateExtend.SelectedColumns[SelectedIndex];
                ReportTemplateExtend.SelectedColumns.RemoveAt(SelectedIndex);
                ReportTemplateExtend.SelectedColumns.Insert(SelectedIndex - 1, SelectedItem);
                uxSelectedDataGrid.SelectedIndex = SelectedIndex - 1;
            }

        }

        /// <summary>
        /// Mirror of uxUpButton_Click; the index guard stops the last row from moving past the end.
        /// </summary>
        private void uxDownButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxSelectedDataGrid.SelectedItem != null && ReportTemplateExtend.SelectedColumns.Count > 1 && uxSelectedDataGrid.SelectedIndex < ReportTemplateExtend.SelectedColumns.Count - 1)
            {
                var SelectedIndex = uxSelectedDataGrid.SelectedIndex;
                var SelectedItem = this.ReportTemplateExtend.SelectedColumns[SelectedIndex];
                ReportTemplateExtend.SelectedColumns.RemoveAt(SelectedIndex);
                ReportTemplateExtend.SelectedColumns.Insert(SelectedIndex + 1, SelectedItem);
                uxSelectedDataGrid.SelectedIndex = SelectedIndex + 1;
            }
        }

        /// <summary>
        /// Gathers every validation message before showing any, so the user sees all problems at
        /// once; the service is called only when the list is empty.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> lList = new List<string>();
            if (ReportTemplateExtend.Report == null)
            {
                lList.Add(TextResource.Resources.PleaseSelectReportType);
            }

            if (ReportTemplateExtend.ReportTemplateName == null || ReportTemplateExtend.ReportTemplateName.Trim() == string.Empty)
            {
                lList.Add(TextResource.Resources.PleaseEnterName);
            }
            else
            {
                ReportTemplateExtend.ReportTemplateName = ReportTemplateExtend.ReportTemplateName.Trim();
            }

            // No single column may be wider than 6, whatever its Mandatory flag.
            if (ReportTemplateExtend.SelectedColumns.Any(n => n.Width > 6))
            {
                lList.Add(TextResource.Resources.MaxReportColumnWidth);
            }

            if (ReportTemplateExtend.FieldSeparatorTypeID != null)
            {
                // Padded mode needs both a padding type and a padding character; any other
                // separator needs a record separator.
                if (ReportTemplateExtend.FieldSeparatorTypeID == (byte)7)
                {
                    if (ReportTemplateExtend.PaddingType == null)
                    {
                        lList.Add(TextResource.Resources.PleaseSelectPaddingType);
                    }

                    if (ReportTemplateExtend.PaddingCharID == null)
                    {
                        lList.Add(TextResource.Resources.PleaseSelectPaddingChar);
                    }

                }
                else
                {
                    if (ReportTemplateExtend.RecordSeparatorTypeID == null)
                    {
                        lList.Add(TextResource.Resources.PleaseSelectPaddingChar);
                    }
                }
            }

            if (lList.Count > 0)
            {
                uxValidationSummary.Show(lList.ToArray());
            }
            else
            {
                // When the non-mandatory widths exceed the paper width, e.g. 7+7+6 = 20 > 19.8 in
                // portrait, the user must confirm with Yes before Apply runs.
                var lPaperWidth = ReportTemplateExtend.IsPortrait ? PortraitReportPaperWidth : LandscapeReportPaperWidth;
                if (ReportTemplateExtend.SelectedColumns.Where(n => n.Mandatory == false).Sum(n => n.Width) > lPaperWidth)
                    SolmevelMessageBox.Show(string.Format(TextResource.Resources.SumReportColumnWidth, lPaperWidth), TextResource.Resources.Warning, MessageBoxButtons.YesNo, n =>
                        {
                            if (n == Solmevel.Silverlight.Controls.DialogResult.Yes)
                            {
                                Apply();
                            }
                        });
                else
                    Apply();
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }


        /// <summary>
        /// Builds the ReportTemplate from the view model and sends it to AddReportTemplateAsync or
        /// EditReportTemplateAsync, depending on IsNewMode.
        /// </summary>
        void Apply()
        {
            byte n = 1;
            // Renumbers Sequence from 1 in the current grid order, so the order set by the up and
            // down buttons is saved; the counter is a byte, so more than 255 columns would wrap.
            ReportTemplateExtend.SelectedColumns.ForEach(m => m.Sequence = n++);

            ExportTemplate expTemplate = null;

            if (ReportTemplateExtend.FieldSeparatorTypeID != null)
            {
                expTemplate = new ExportTemplate();
                expTemplate.DateFormatTypeID = ReportTemplateExtend.DateFormatTypeID;
                // Non-7 IDs index the 1-based lists, e.g. ID 2 reads FieldSeparatorTypes[1]; in
                // mode 7 PaddingCharID must be set, which the OK validation checks.
                expTemplate.FieldSeparator = ReportTemplateExtend.FieldSeparatorTypeID != 7 ? GlobalData.FieldSeparatorTypes[(int)(ReportTemplateExtend.FieldSeparatorTypeID) - 1].ToString() : null;
                expTemplate.PaddingChar = ReportTemplateExtend.FieldSeparatorTypeID != 7 ? null : GlobalData.PaddingCharTypes[(int)(ReportTemplateExtend.PaddingCharID) - 1].ToString();
                expTemplate.PaddingType = ReportTemplateExtend.PaddingType;
                // Both a null record ID and ID 7 produce a null RecordSeparator.
                expTemplate.RecordSeparator = ReportTemplateExtend.RecordSeparatorTypeID != 7 ? (ReportTemplateExtend.RecordSeparatorTypeID == null ? null : GlobalData.RecordSeparatorTypes[(int)(ReportTemplateExtend.RecordSeparatorTypeID) - 1].ToString()) : null;
                expTemplate.TimeFormatTypeID = ReportTemplateExtend.TimeFormatTypeID;
            }

            // An add sends ReportID but no template ID; an edit sends ReportTemplateID but no
            // ReportID.
            if (ReportTemplateExtend.IsNewMode)
            {
                uxBusyIndicator.Show(TextResource.Resources.Inserting);
                prvReportClient.AddReportTemplateAsync(GlobalData.CurrentUser.Token, new ReportTemplate()
                {
                    ReportTemplateName = ReportTemplateExtend.ReportTemplateName,
                    ReportID = ReportTemplateExtend.Report.ReportID,
                    UserID = GlobalData.CurrentUser.UserID,
                    TemplateOutputs = ReportTemplateExtend.SelectedColumns,
                    IsPortrait = ReportTemplateExtend.IsPortrait,
                    ShowTrafficType = ReportTemplateExtend.ShowTrafficType,
                    ExportTemplate = expTemplate
                });
            }
            else
            {
                uxBusyIndicator.Show(TextResource.Resources.Updating);
                prvReportClient.EditReportTemplateAsync(GlobalData.CurrentUser.Token, new ReportTemplate()
                {
                    ReportTemplateName = ReportTemplateExtend.ReportTemplateName,
                    UserID = GlobalData.CurrentUser.UserID,
                    TemplateOutputs = ReportTemplateExtend.SelectedColumns,
                    ReportTemplateID = ReportTemplateExtend.ReportTemplateID,
                    IsPortrait = ReportTemplateExtend.IsPortrait,
                    ShowTrafficType = ReportTemplateExtend.ShowTrafficType,
                    ExportTemplate = expTemplate
                });
            }
        }

        /// <summary>
        /// Group names are treated as output type IDs and shown as name plus item count, e.g. "Name
        /// (4)"; an unknown ID shows only the count.
        /// </summary>
        private void uxOptionalDataGrid_GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            var item = prvOutputTypes.FirstOrDefault(n => n.ID == (int?)e.CollectionViewGroup.Name);

            if (item != null)
                e.HeaderText = item.Name + " (" + e.CollectionViewGroup.ItemCount.ToString() + ")";
            else
                e.HeaderText = " (" + e.CollectionViewGroup.ItemCount.ToString() + ")";
        }

        /// <summary>
        /// Adds a blank custom column with no ReportOutputID or OutputID, so only
        /// uxRemoveColumnButton_Click can remove it.
        /// </summary>
        private void uxAddColumnButton_Click(object sender, RoutedEventArgs e)
        {
            ReportTemplateExtend.SelectedColumns.Add(new TemplateOutput()
            {
                Mandatory = false,
                ReportOutputID = null,
                Size = (byte)10,
                Width = 1,
                IsExport = true,
                Sequence = (byte)ReportTemplateExtend.SelectedColumns.Count
            });

            ReportTemplateExtend.TotalWidth = ReportTemplateExtend.SelectedColumns.Where(o => o.Mandatory == false).Sum(n => n.Width);
        }

        /// <summary>
        /// Removes only columns without OutputID; fetched columns go through uxRemoveButton_Click
        /// instead, but TotalWidth is recomputed either way.
        /// </summary>
        private void uxRemoveColumnButton_Click(object sender, RoutedEventArgs e)
        {
            var item = uxSelectedDataGrid.SelectedItem as TemplateOutput;
            if (item != null)
            {
                if (item.OutputID == null)
                {
                    ReportTemplateExtend.SelectedColumns.Remove(item);
                }

                ReportTemplateExtend.TotalWidth = ReportTemplateExtend.SelectedColumns.Where(o => o.Mandatory == false).Sum(n => n.Width);
            }
        }

        /// <summary>
        /// Widths can be edited in the grid, so TotalWidth is recomputed after every cell edit.
        /// </summary>
        private void uxSelectedDataGrid_CellEditEnded(object sender, DataGridCellEditEndedEventArgs e)
        {
            ReportTemplateExtend.TotalWidth = ReportTemplateExtend.SelectedColumns.Where(o => o.Mandatory == false).Sum(n => n.Width);
        }
    }

}
