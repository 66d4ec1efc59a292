/*
 * Lets an operator load a spreadsheet of old-to-new employee code pairs, order them so that no
 * change takes a code another employee still holds, and send the batch to the server. The
 * constructor requests the employee list page by page, and the completion handler gathers the
 * pages in prvEmployees and fills the grid once the last page arrives. ExportExcelFile writes
 * those codes as a template. ImportExcelFile reads pairs back, rejects duplicate codes, chains
 * dependent changes through CheckEMCodeItem nodes and stores the ordered list in prvCodes. OK
 * sends prvCodes, and the reply handler writes a status into each grid row's Description.
 */
using Solmevel.Presentation;
using Microsoft.Win32;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.UI;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Minolin.DeviceConsole.UI
    {
    /// <summary>
    /// Interaction logic for BatchChangeEmployeeCode.xaml
    /// </summary>
    public partial class BatchChangeEmployeeCode : Window
        {
        private ClientSocketClass prvClientSocketClass;
        /// <summary>
        /// Grows with each page received. It is created on the first successful page and stays null
        /// if none arrives, in which case export writes only the header row.
        /// </summary>
        private List<Employee> prvEmployees;
        private BatchCECViewModle prvVM;
        /// <summary>
        /// The ordered change list from the last import that passed validation; while it is null,
        /// OK sends nothing.
        /// </summary>
        private List<ChangeEmployeeCode> prvCodes;
        public BatchChangeEmployeeCode()
            {
            InitializeComponent();
            prvVM = new BatchCECViewModle();
            this.DataContext = prvVM;
            prvClientSocketClass = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvClientSocketClass.GetSummaryEmployeesCompleted += PCSC_GetSummaryEmployeesCompleted;
            prvClientSocketClass.ChangeEmployeeCodesCompleted += PCSC_ChangeEmployeeCodesCompleted;
            // Starts paging at page 1. The completion handler casts e.UserState to int as the page
            // just received and requests the next page the same way.
            prvClientSocketClass.GetSummaryEmployeesAsync(App.Token, null, null, null, null, null, null, null, false, 1, 1);
            // The indicator stays up across all page requests and is hidden only on the last page,
            // on a failed result or on a connection error.
            uxBusyIndicator.Show();
            }

        /// <summary>
        /// Handles the server's reply to OK. On success each per-code result is matched to its grid
        /// row and turned into a status text; result codes other than Succeed and
        /// AlreadyExistEmpCode leave the row's Description as it was.
        /// </summary>
        private void PCSC_ChangeEmployeeCodesCompleted(object sender, ClientSocketClass.ChangeEmployeeCodesCompletedEventArgs e)
            {
            if (e.Error == null)
                {
                if (e.Result == Result.Succeed)
                    {
                    var result = e.ResultChanges;
                    foreach (var ResultChange in result)
                        {
                        // Rows are matched by old Code, which is unique in any list the import
                        // accepts, so at most one row fits each result.
                        var resVMitem = prvVM.EmployeeCodes.FirstOrDefault(n => n.Code == ResultChange.Code);
                        if (resVMitem != null)
                            {
                            if (ResultChange.Result == Result.Succeed)
                                resVMitem.Description = Resource.Properties.Resources.Err_Succeed;
                            else if (ResultChange.Result == Result.AlreadyExistEmpCode)
                                resVMitem.Description = Resource.Properties.Resources.Err_AlreadyExist;
                            }
                        }
                    }
                // A reply whose overall result is not Succeed only hides the indicator and sets no
                // row statuses.
                uxBusyIndicator.Hide();

                }
            else
                uxBusyIndicator.Hide("ChangeEmployeeCodeCompleted", Resource.Properties.Resources.Err_ConnectinonError);
            }

        /// <summary>
        /// Collects employee pages until IsLastPage and then rebuilds the grid from the full list.
        /// A failed result hides the indicator without a message and leaves any pages already
        /// collected in prvEmployees.
        /// </summary>
        private void PCSC_GetSummaryEmployeesCompleted(object sender, ClientSocketClass.GetSummaryEmployeesCompletedEventArgs e)
            {
            if (e.Error == null)
                {
                if (e.Result == Result.Succeed)
                    {
                    if (prvEmployees == null)
                        prvEmployees = new List<Employee>();
                    prvEmployees.AddRange(e.Employees);
                    if (!e.IsLastPage)
                        {
                        int pageIndex = (int)e.UserState;
                        // Both final arguments carry the next page number, so the following
                        // callback reads it back from UserState; after page 1, for example, the
                        // request is for page 2.
                        prvClientSocketClass.GetSummaryEmployeesAsync(App.Token, null, null, null, null, null, null, null, false, pageIndex + 1, pageIndex + 1);
                        }
                    else
                        {
                        // An existing collection is cleared rather than replaced. Rows built from
                        // the employee list carry only their current Code.
                        if (prvVM.EmployeeCodes == null)
                            prvVM.EmployeeCodes = new System.Collections.ObjectModel.ObservableCollection<EmployeeCodeChangeItem>();
                        else
                            prvVM.EmployeeCodes.Clear();
                        foreach (var Employee in prvEmployees)
                            {
                            prvVM.EmployeeCodes.Add(new EmployeeCodeChangeItem() { Code = Employee.Code });
                            }
                        uxBusyIndicator.Hide();
                        }

                    }
                else
                    uxBusyIndicator.Hide();
                }
            else
                uxBusyIndicator.Hide("GetSummaryEmployeesCompleted", Resource.Properties.Resources.Err_ConnectinonError);

            }


        /// <summary>
        /// Import from excel file
        /// </summary>
        private void ImportExcelFile(object sender, RoutedEventArgs e)
            {
            // Reads old/new code pairs from columns 1 and 2 of the first worksheet and rejects
            // duplicate old or new codes with a message. It then orders the changes so that an
            // employee whose current code is another's target is changed first. The ordered list
            // replaces the grid rows and becomes prvCodes; nothing is sent until OK.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Exel File|*.xlsx";
            openFileDialog.Title = Resource.Properties.Resources.ChangePersonnelCodeFromFile;
            if (openFileDialog.ShowDialog() == true)
                {
                List<CheckEMCodeItem> codelist = new List<CheckEMCodeItem>();
                List<ChangeEmployeeCode> resultList = new List<ChangeEmployeeCode>();
                using (System.IO.FileStream fileStream = new System.IO.FileStream(openFileDialog.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                    using (OfficeOpenXml.ExcelPackage excelPackage = new OfficeOpenXml.ExcelPackage())
                        {
                        excelPackage.Load(fileStream);
                        var workSheet = excelPackage.Workbook.Worksheets.First();
                        object cellvalue = workSheet.Cells[1, 1].Value;
                        object cellNewCode = workSheet.Cells[1, 2].Value;

                        // Row 1 is taken as data only when both cells are filled, neither holds
                        // its header text from the exported template, and both parse as long;
                        // otherwise it is skipped. Unlike later rows, a row 1 pair with equal
                        // codes is kept.
                        if (!string.IsNullOrEmpty(cellvalue?.ToString()) && !string.IsNullOrEmpty(cellNewCode?.ToString()))
                            if (cellvalue.ToString() != "Employee Code" && cellNewCode.ToString() != "New Employee Code")
                                {
                                long lOldcode = 0;
                                long lNewCode = 0;
                                if (long.TryParse(cellvalue.ToString(), out lOldcode) && long.TryParse(cellNewCode.ToString(), out lNewCode))
                                    codelist.Add(new CheckEMCodeItem() { Item = new ChangeEmployeeCode() { Code = lOldcode, NewCode = lNewCode } });
                                }
                        // Data rows start at 2 and are read up to the first row with either cell
                        // empty, so changes must sit in consecutive rows. A template row whose
                        // new-code cell is left blank ends the scan there.
                        int index = 2;
                        bool stop;
                        do
                            {
                            cellvalue = workSheet.Cells[index, 1].Value;
                            cellNewCode = workSheet.Cells[index, 2].Value;
                            // stop is true while both cells hold values, which keeps the loop
                            // going; the first row missing either value ends it.
                            stop = cellvalue != null && cellNewCode != null;
                            if (stop)
                                {
                                // Convert.ToInt64 throws on text that is not numeric.
                                try
                                    {
                                    long OldCode = Convert.ToInt64(cellvalue);
                                    long NewCode = Convert.ToInt64(cellNewCode);
                                    // Pairs whose old and new codes are equal need no change and
                                    // are dropped.
                                    if (OldCode != NewCode)
                                        codelist.Add(new CheckEMCodeItem() { Item = new ChangeEmployeeCode() { Code = OldCode, NewCode = NewCode } });
                                    }
                                catch (FormatException)
                                    {
                                    // A row with non-numeric text is skipped, as row 1 is.
                                    }
                                }
                            index++;
                            }
                        while (stop);
                        }
                    // An empty result leaves the grid and prvCodes as they were.
                    if (codelist.Count == 0)
                        return;
                    // Both orderings are lazy, so each enumeration sorts codelist as it stands at
                    // that moment. Both are enumerated only before codelist is changed below.
                    var codelistOrderByCode = codelist.OrderBy(x => x.Item.Code);
                    var codelistOrderByNewCode = codelist.OrderBy(x => x.Item.NewCode);
                    // Two pairs with the same new code would give two employees one code, so the
                    // whole import is rejected.
                    if (codelist.GroupBy(x => x.Item.NewCode).Any(g => g.Count() > 1))
                        {
                        ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.DuplicatePersonnelNewCode, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                        return;
                        }
                    // Links dependent changes. For A→B and B→C, the first gets Next pointing to
                    // the second and the second gets Back pointing to the first, because B must be
                    // vacated before it is taken. Old and new codes are each unique, so every node
                    // gets at most one Next and one Back, and the links form simple chains or
                    // cycles.
                    CheckEMCodeItem prev = null;
                    foreach (var item in codelistOrderByCode)
                        {
                        if (!item.IsDuplicate)
                            {
                            // Sorted by old code, equal codes sit next to each other, so comparing
                            // with the previous item finds any duplicate, and the import is then
                            // rejected.
                            if (prev != null && prev.Item.Code == item.Item.Code)
                                {
                                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.DuplicatePersonnelCode, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                                return;
                                }
                            // Scans changes in ascending new-code order and stops at the first new
                            // code above this item's old code, since no later one can match.
                            foreach (var nextItem2 in codelistOrderByNewCode)
                                {
                                if (!nextItem2.IsDuplicate)
                                    {
                                    if (item.Item.Code == nextItem2.Item.NewCode)
                                        {
                                        item.Back = nextItem2;
                                        nextItem2.Next = item;
                                        }
                                    else if (item.Item.Code < nextItem2.Item.NewCode)
                                        break;
                                    }
                                }
                            prev = item;
                            }
                        }

                    // Placeholder code that a cycle such as A→B with B→A is routed through, so
                    // that neither change takes a code still in use.
                    long tempNewCode = long.MinValue;
                    // Each pass takes the chain holding codelist[0], appends its changes to
                    // resultList from the end of the chain backwards, and removes them from
                    // codelist, until no change is left.
                    do
                        {
                        prev = codelist[0];
                        if (prev.Next != null)
                            {
                            // Follows Next to the chain's last change, whose new code no other
                            // pending change holds as its old code. The walk also stops when it
                            // returns to codelist[0], which marks a cycle.
                            do
                                {
                                prev = prev.Next;
                                } while (prev.Next != null && codelist[0] != prev.Next);
                            // A cycle is broken through tempNewCode. Trace A→B (codelist[0]) with
                            // B→A: the walk ends at B→A, a new node A→temp is placed after it, and
                            // codelist[0] becomes temp→B. The backward walk below then emits
                            // A→temp, B→A, temp→B.
                            if (codelist[0] == prev.Next)
                                {
                                prev.Next = new CheckEMCodeItem() { Item = new ChangeEmployeeCode() { Code = prev.Item.NewCode, NewCode = tempNewCode }, Back = prev };
                                codelist[0].Back = null;
                                prev = prev.Next;
                                codelist[0].Item = new ChangeEmployeeCode() { Code = tempNewCode, NewCode = codelist[0].Item.NewCode };
                                }
                            }
                        // Walking Back from the end emits changes in an order that frees each code
                        // before it is reused; for A→B with B→C the list gets B→C, then A→B. The
                        // node added for a cycle is not in codelist, so its Remove finds nothing.
                        if (prev.Back != null)
                            {
                            do
                                {
                                resultList.Add(prev.Item);
                                codelist.Remove(prev);
                                prev = prev.Back;
                                }
                            while (prev.Back != null);
                            // The head of the chain, which has no Back, is added after the loop.
                            resultList.Add(prev.Item);
                            codelist.Remove(prev);
                            }
                        else
                            {
                            // A change with no link on either side is emitted on its own.
                            resultList.Add(prev.Item);
                            codelist.Remove(prev);
                            }
                        } while (codelist.Count > 0);

                    // The grid shows the changes in the order they will be sent, with the
                    // placeholder code visible wherever a cycle was broken.
                    if (prvVM.EmployeeCodes == null)
                        prvVM.EmployeeCodes = new System.Collections.ObjectModel.ObservableCollection<EmployeeCodeChangeItem>();
                    else
                        prvVM.EmployeeCodes.Clear();
                    foreach (var item in resultList)
                        {
                        prvVM.EmployeeCodes.Add(new EmployeeCodeChangeItem() { Code = item.Code, NewCode = item.NewCode });
                        }
                    // Kept for OK, which sends this exact order.
                    prvCodes = resultList;

                    }
                }

            }
        /// <summary>
        /// A node in the dependency chains built by ImportExcelFile. Next is the change that must
        /// run first because its old code is this change's new code, and Back is the change that
        /// must run after this one. Item is the pair itself and is replaced when a cycle is broken.
        /// </summary>
        internal class CheckEMCodeItem
            {
            public CheckEMCodeItem Back { get; set; }
            public CheckEMCodeItem Next { get; set; }
            public ChangeEmployeeCode Item { get; set; }
            public bool IsDuplicate { get; set; }
            }

        /// <summary>
        /// Export to excel file
        /// </summary>
        private void ExportExcelFile(object sender, RoutedEventArgs e)
            {
            // Writes a template whose header row ImportExcelFile recognises and skips, with each
            // loaded employee code in column 1 and column 2 left empty for the new code.
            OfficeOpenXml.Style.ExcelHorizontalAlignment horizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Exel File|*.xlsx";
            saveFileDialog.Title = Resource.Properties.Resources.ChangePersonnelCodeFromFile;
            if (saveFileDialog.ShowDialog() == true)
                {
                using (OfficeOpenXml.ExcelPackage excelPackage = new OfficeOpenXml.ExcelPackage())
                    {
                    var worksheet = excelPackage.Workbook.Worksheets.Add("Employee");
                    int rowIndex = 1;

                    worksheet.DefaultColWidth = 20;
                    worksheet.Cells[rowIndex, 1].Value = "Employee Code";
                    worksheet.Cells[rowIndex, 2].Value = "New Employee Code";
                    worksheet.Cells[rowIndex, 1].Style.HorizontalAlignment = horizontalAlignment;
                    worksheet.Cells[rowIndex, 2].Style.HorizontalAlignment = horizontalAlignment;
                    rowIndex++;
                    // If no employee page has loaded yet, only the header row is written.
                    foreach (var employee in prvEmployees ?? new List<Employee>())
                        {
                        worksheet.Cells[rowIndex, 1].Value = employee.Code;
                        worksheet.Cells[rowIndex, 1].Style.HorizontalAlignment = horizontalAlignment;
                        worksheet.Cells[rowIndex, 2].Style.HorizontalAlignment = horizontalAlignment;
                        rowIndex++;
                        }
                    excelPackage.SaveAs(new System.IO.FileInfo(saveFileDialog.FileName));
                    }
                }

            }
        /// <summary>
        /// Sends the list from the last accepted import; the reply handler hides the indicator.
        /// </summary>
        private void OK(object sender, RoutedEventArgs e)
            {
            if (prvCodes != null)
                {
                prvClientSocketClass.ChangeEmployeeCodesAsync(App.Token, prvCodes);
                uxBusyIndicator.Show();
                }
            }


        private void Cancel(object sender, RoutedEventArgs e)
            {
            this.DialogResult = false;
            }
        }
    }
