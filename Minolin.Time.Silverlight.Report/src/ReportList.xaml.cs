/*
 * A Silverlight user control that lists report templates grouped by their report, shows the
 * columns of the selected template, and lets the user add, edit or remove templates through an
 * asynchronous report service. Loading runs as a chain: the refresh handler asks for report infos,
 * and that callback stores them and then asks for template infos, whose callback stores the
 * templates and rebuilds the grouped grid. Selecting a row starts a separate fetch of that
 * template's detail into the output grid, and editing depends on that detail being loaded. The
 * busy indicator is shown before each service call and hidden in the matching callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ReportServiceReference;

namespace Minolin.Time.Silverlight.Report
{
    public partial class ReportList : UserControl
    {
        /// <summary>
        /// One client is shared by all calls, and its completion handlers are attached once in the
        /// constructor, so each response arrives at the same handler no matter which action started
        /// it.
        /// </summary>
        private ReportServiceClient prvReportServiceClient;
        /// <summary>
        /// The collection of templates behind the grouped grid; add, edit and remove change it in
        /// place, and RefreshReportList wraps it in a new view.
        /// </summary>
        private ObservableCollection<ReportTemplateInfo> prvReportTemplateGridSource;
        /// <summary>
        /// Report infos from the first step of loading; they go to the add/edit dialog and supply
        /// the group header names, so they are null until that first response succeeds.
        /// </summary>
        private ObservableCollection<ReportInfo> prvReportInfos;

        public ReportList()
        {
            InitializeComponent();

            this.prvReportServiceClient = new ReportServiceClient();
            this.prvReportServiceClient.GetReportTemplateInfosCompleted += new EventHandler<GetReportTemplateInfosCompletedEventArgs>(this.prvReportServiceClient_GetReportTemplateInfosCompleted);
            this.prvReportServiceClient.GetReportTemplateCompleted += new EventHandler<GetReportTemplateCompletedEventArgs>(this.prvReportServiceClient_GetReportTemplateCompleted);
            this.prvReportServiceClient.RemoveReportTemplateCompleted += new EventHandler<RemoveReportTemplateCompletedEventArgs>(this.prvReportServiceClient_RemoveReportTemplateCompleted);
            this.prvReportServiceClient.GetReportInfosCompleted += new EventHandler<GetReportInfosCompletedEventArgs>(this.prvReportServiceClient_GetReportInfosCompleted);

            // Whether adding is allowed comes from a global product flag.
            this.uxAddButton.IsEnabled = GlobalData.ProductAblities[5];
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Skipping the load while logging off avoids a service call with the current user's
            // token at that point; the refresh handler is called directly with nulls because it
            // ignores its arguments.
            if (!GlobalData.IsLoggingOff)
            {
                this.uxRefreshButton_Click(null, null);
            }
        }
        
        #region ReportService
        void prvReportServiceClient_GetReportInfosCompleted(object sender, GetReportInfosCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A result holding exactly one entry with ReportID -1 is how this response reports
                // a server-side failure, not real data.
                if (e.Result.Count == 1 && e.Result[0].ReportID == -1)
                {
                    this.uxBusyIndicator.Hide();
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    this.prvReportInfos = e.Result;
                    // The template request is started only after report infos arrive, so
                    // prvReportInfos is set before any group headers are built. On an error, only
                    // the busy indicator is hidden and no message is shown.
                    prvReportServiceClient.GetReportTemplateInfosAsync(GlobalData.CurrentUser.Token);
                }
            }
            else
            {
                this.uxBusyIndicator.Hide();
            }
        }

        private void prvReportServiceClient_RemoveReportTemplateCompleted(object sender, RemoveReportTemplateCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The template passed as user state in uxRemoveButton_Click comes back here,
                    // so the exact instance shown in the grid is the one removed from the source.
                    var rpti = e.UserState as ReportTemplateInfo;
                    prvReportTemplateGridSource.Remove(rpti);
                    // Clearing the detail grid keeps the removed template's columns from staying
                    // visible. It also makes a later edit fail the ID check until another row is
                    // selected.
                    this.uxTemplateOutputDataGrid.DataContext = null;

                    RefreshReportList();
                }
                else
                {
                    if (e.Result.ErrorType == ErrorType.ReportTemplateIDNotValid)
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.RemoveFailure);
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.RemoveException);
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.RemoveException);
            }
        }

        private void prvReportServiceClient_GetReportTemplateCompleted(object sender, GetReportTemplateCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                // Here the failure marker is a single template whose Count is 1 and whose
                // ReportTemplateID is -1.
                if (e.Result.Count == 1 && e.Result.ReportTemplateID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    // The loaded ReportTemplate becomes the detail grid's DataContext, and
                    // uxEditButton_Click reads it back from there.
                    this.uxTemplateOutputDataGrid.DataContext = e.Result;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void prvReportServiceClient_GetReportTemplateInfosCompleted(object sender, GetReportTemplateInfosCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // Same one-entry -1 failure marker as the report-info response.
                if (e.Result.Count == 1 && e.Result[0].ReportTemplateID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    // The service result replaces the grid source outright, so edits made on the
                    // client before a refresh are dropped.
                    this.prvReportTemplateGridSource = e.Result;
                    RefreshReportList();
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        #endregion

        #region Events

        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            this.uxBusyIndicator.Show(TextResource.Resources.Loading);
            this.prvReportServiceClient.GetReportInfosAsync(GlobalData.CurrentUser.Token);
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // Passing null as the template opens the dialog in create mode; the report infos let
            // the user choose which report the template belongs to.
            var form = new DynamicReportChildWindow(null, this.prvReportInfos);
            form.Closed += (s, ee) =>
            {
                if (form.DialogResult.Value)
                {
                    // The new row is built on the client from the dialog's values instead of being
                    // fetched again. ReportID comes from the chosen report so the row falls into
                    // the right group.
                    this.prvReportTemplateGridSource.Add(new ReportTemplateInfo()
                    {
                        Count = form.ReportTemplateExtend.SelectedColumns.Count,
                        ReportTemplateName = form.ReportTemplateExtend.ReportTemplateName,
                        ReportTemplateID = form.ReportTemplateExtend.ReportTemplateID,
                        IsPortrait = form.ReportTemplateExtend.IsPortrait,
                        ReportID = form.ReportTemplateExtend.Report.ReportID,
                        ShowTrafficType = form.ReportTemplateExtend.ShowTrafficType
                    });
                   
                    RefreshReportList();
                }
            };
            form.Show();
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.uxReportTemplateDataGrid.SelectedItems.Count > 0)
            {
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                {
                    if (r == DialogResult.Yes)
                    {
                        this.uxBusyIndicator.Show(TextResource.Resources.Loading);
                        // SelectedItem is the row that gets removed. It is also passed as user
                        // state so the completion handler can remove that same object.
                        var rptl = this.uxReportTemplateDataGrid.SelectedItem as ReportTemplateInfo;
                        this.prvReportServiceClient.RemoveReportTemplateAsync(GlobalData.CurrentUser.Token, rptl.ReportTemplateID, rptl);
                    }
                });
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
            }
        }
        
        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.uxReportTemplateDataGrid.SelectedItems.Count > 0)
            {
                // Relies on the template detail already loaded by SelectionChanged, and only
                // proceeds when that detail belongs to the selected row.
                var reportTemplate = this.uxTemplateOutputDataGrid.DataContext as ReportTemplate;
                var selectedInfo = this.uxReportTemplateDataGrid.SelectedItem as ReportTemplateInfo;
                // A late response from an earlier selection, or a detail cleared after a remove,
                // would otherwise open the dialog on the wrong template.
                if (reportTemplate == null || selectedInfo == null || reportTemplate.ReportTemplateID != selectedInfo.ReportTemplateID)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                    return;
                }
                var form = new DynamicReportChildWindow(reportTemplate, this.prvReportInfos);
                form.Closed += (s, ee) =>
                {
                    if (form.DialogResult.Value)
                    {
                        // First expects the edited template's ID to still be in the grid source.
                        var rptl = this.prvReportTemplateGridSource.First(n => n.ReportTemplateID == reportTemplate.ReportTemplateID);
                        rptl.Count = form.ReportTemplateExtend.SelectedColumns.Count;
                        rptl.ReportTemplateName = form.ReportTemplateExtend.ReportTemplateName;
                        rptl.IsPortrait = form.ReportTemplateExtend.IsPortrait;
                        rptl.ShowTrafficType = form.ReportTemplateExtend.ShowTrafficType;

                        // The object that is already bound to the detail grid is updated in place,
                        // so the change shows without another fetch.
                        var rptll = this.uxTemplateOutputDataGrid.DataContext as ReportTemplate;
                        rptll.ReportTemplateName = form.ReportTemplateExtend.ReportTemplateName;
                        rptll.TemplateOutputs = form.ReportTemplateExtend.SelectedColumns;
                        rptll.IsPortrait = form.ReportTemplateExtend.IsPortrait;
                        rptll.ShowTrafficType = form.ReportTemplateExtend.ShowTrafficType;
                        // A null field separator ID means no export settings were chosen, so any
                        // existing ExportTemplate is dropped.
                        if (form.ReportTemplateExtend.FieldSeparatorTypeID != null)
                        {
                            rptll.ExportTemplate = new ExportTemplate();
                            rptll.ExportTemplate.DateFormatTypeID = form.ReportTemplateExtend.DateFormatTypeID;
                            // Separator IDs are one-based indexes into the global tables; for
                            // example, ID 3 reads entry 2. ID 7 is treated separately: it leaves
                            // FieldSeparator null and fills PaddingChar instead.
                            rptll.ExportTemplate.FieldSeparator = form.ReportTemplateExtend.FieldSeparatorTypeID != 7 ?
                                GlobalData.FieldSeparatorTypes[(int)form.ReportTemplateExtend.FieldSeparatorTypeID - 1].ToString()
                                : null;
                            rptll.ExportTemplate.PaddingChar = form.ReportTemplateExtend.FieldSeparatorTypeID == 7 ?
                                GlobalData.PaddingCharTypes[(int)form.ReportTemplateExtend.PaddingCharID - 1].ToString() : null;
                            rptll.ExportTemplate.PaddingType = form.ReportTemplateExtend.PaddingType;
                            // RecordSeparator is null when its ID is 7 or null; any other ID is
                            // looked up one-based in RecordSeparatorTypes.
                            rptll.ExportTemplate.RecordSeparator = form.ReportTemplateExtend.RecordSeparatorTypeID != 7 ?
                                form.ReportTemplateExtend.RecordSeparatorTypeID == null ? null
                                : GlobalData.RecordSeparatorTypes[(int)form.ReportTemplateExtend.RecordSeparatorTypeID - 1].ToString() : null;
                            rptll.ExportTemplate.TimeFormatTypeID = form.ReportTemplateExtend.TimeFormatTypeID;
                        }
                        else
                        {
                            rptll.ExportTemplate = null;
                        }

                        RefreshReportList();
                    }
                };

                form.Show();
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void uxReportTemplateDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // RefreshReportList clears the selection, which also raises this event; the count
            // check keeps that from starting a fetch.
            if (this.uxReportTemplateDataGrid.SelectedItems.Count > 0)
            {
                var rptl = this.uxReportTemplateDataGrid.SelectedItem as ReportTemplateInfo;
                this.uxBusyIndicator.Show(TextResource.Resources.Loading);
                // Responses come to the shared GetReportTemplateCompleted handler. If the
                // selection changes quickly, the last response to arrive sets the detail grid.
                this.prvReportServiceClient.GetReportTemplateAsync(GlobalData.CurrentUser.Token, rptl.ReportTemplateID);
            }
        }

        private void uxReportTemplateDataGrid_GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            // Groups are keyed by ReportID (see RefreshReportList), so the group name is cast to
            // int and matched against the loaded report infos. If no report matches, the header
            // text is left as it is.
            var report = this.prvReportInfos.FirstOrDefault(n => n.ReportID == (int)e.CollectionViewGroup.Name);
            if (report != null)
            {
                // The header shows the converted report name and the row count, for example "Sales
                // (4)" for a group of four templates.
                e.HeaderText = GlobalData.XmlConverter.Convert(report.ReportName) + " (" + e.CollectionViewGroup.ItemCount.ToString() + ")";
            }
        }

        #endregion

        #region Private Methods

        private void RefreshReportList()
        {
            // A new PagedCollectionView is built on each refresh, so grouping also covers rows
            // added or changed since the last one.
            var pcv = new PagedCollectionView(prvReportTemplateGridSource);
            pcv.GroupDescriptions.Add(new PropertyGroupDescription("ReportID"));
            this.uxReportTemplateDataGrid.ItemsSource = pcv;
            // Clearing the selection leaves no row selected after the rebuild, and
            // SelectionChanged then skips the detail fetch.
            this.uxReportTemplateDataGrid.SelectedIndex = -1;
        }

        #endregion
    }
}
