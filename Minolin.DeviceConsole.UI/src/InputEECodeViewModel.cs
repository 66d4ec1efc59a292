/*
 * Builds a de-duplicated list of positive numeric codes for a dialog window. Codes can be typed
 * one at a time, read from a chosen column of the first worksheet of an .xlsx file, split out of a
 * text file, or taken from the clipboard. The Excel, text and multi-value clipboard imports each
 * take two calls: the first loads the source and sets a flag in State, and the second parses it
 * with the user's chosen column or separator, adds the codes and clears the flag. Every added
 * CodeRefrence has RemoveCode attached to its Remove event, so executing it as a command takes it
 * off the list. SearchECode filters the list by moving non-matching codes into a private buffer,
 * and OK puts them back before closing the window with a true result.
 */
using Solmevel;
using Solmevel.Presentation;
using Microsoft.Win32;
using OfficeOpenXml;
using Minolin.DeviceConsole.Resource.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace Minolin.DeviceConsole.UI
{
    public class InputEECodeViewModel : PresentationEntity
    {
        /// <summary>
        /// Keeps the window so OK and Cancel can set its DialogResult. The SplitTexts indices 1 to
        /// 4 are the ones the switches in OpenText and ReadClipbord map to newline, tab, space and
        /// comma.
        /// </summary>
        public InputEECodeViewModel(Window w)
        {
            this.prvWindow = w;
            this.Codes = new ObservableCollection<CodeRefrence>();
            this.SplitTexts = new ObservableCollection<STIndex>();
            this.ColumnHeaders = new ObservableCollection<STIndex>();
            this.prvBuffer = new List<CodeRefrence>();            
            this.SplitTexts.Add(new STIndex(1, "Enter"));
            this.SplitTexts.Add(new STIndex(2, "Tab"));
            this.SplitTexts.Add(new STIndex(3, "Space"));
            this.SplitTexts.Add(new STIndex(4, "comma (,)"));
        }

        public long Code
        {
            get { return GetValue<long>(); }
            set { SetValue(value); }
        }
        public string SearchCode
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// A chosen preset separator. When it is set, it wins over the free-text SplitText in
        /// OpenText and ReadClipbord.
        /// </summary>
        public STIndex SplitTextSeleted
        {
            get { return GetValue<STIndex>(); }
            set { SetValue(value); }
        }
        public string SplitText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public ObservableCollection<CodeRefrence> Codes
        {
            get { return GetValue<ObservableCollection<CodeRefrence>>(); }
            set { SetValue(value); }
        }
        public IList<STIndex> SplitTexts
        {
            get { return GetValue<IList<STIndex>>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Filled by the first OpenExcel call; ColumnHeader, picked from these, is the column the
        /// second call reads.
        /// </summary>
        public ObservableCollection<STIndex> ColumnHeaders
        {
            get { return GetValue<ObservableCollection<STIndex>>(); }
            set { SetValue(value); }
        }
        public STIndex ColumnHeader
        {
            get { return GetValue<STIndex>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Flags that record which import has loaded its source and is waiting for its parsing
        /// step.
        /// </summary>
        public InputEECodeState State
        {
            get { return GetValue<InputEECodeState>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Zero, negative and already listed values are ignored without notice. The duplicate check
        /// looks only at Codes, not at entries held in prvBuffer by an active search.
        /// </summary>
        public void AddCode()
        {
            if (this.Code > 0)
                if (!this.Codes.Any(n => n.Code == this.Code))
                {
                    var code = new CodeRefrence(this.Code);
                    code.Remove += this.RemoveCode;
                    this.Codes.Add(code);
                }
        }
        public void OpenExcel()
        {
            // Second step: the workbook from the earlier call is still open and only needs a
            // column to read.
            if (this.State.HasFlag(InputEECodeState.OpenExcel))
            {
                // With no column chosen nothing happens, and the package, stream and flag all stay
                // as they were.
                if (this.ColumnHeader != null)
                {
                    // Counts consecutive blank cells. Reading stops on the 31st blank in a row, so
                    // gaps of up to 30 rows are stepped over. For example, with codes in rows 1 to
                    // 5 only, empty reaches 31 at row 36 and the loop ends.
                    int empty = 0;
                    var workSheet = this.Excel.Workbook.Worksheets.First();
                    // Starts at row 1, so a header row is read too. Its text fails to parse,
                    // leaves code at 0 and is skipped.
                    int indexRow = 1;
                    while (true)
                    {
                        var range = workSheet.Cells[indexRow, this.ColumnHeader.Index];
                        if (range.Value != null)
                        {
                            empty = 0;
                            long code = 0;
                            // Text cells are parsed from their displayed text, and a failed parse
                            // leaves 0. Numeric cells arrive as double and Convert.ToInt64 rounds
                            // them to the nearest whole number, so 12345.6 becomes 12346. Other
                            // value types leave code at 0.
                            if (range.Value is string)
                            {
                                long.TryParse(range.Text, out code);
                            }
                            if (range.Value is double)
                            {
                                code = Convert.ToInt64(range.Value);
                            }
                            if (code > 0)
                                if (!this.Codes.Any(n => n.Code == code))
                                {
                                    var rcode = new CodeRefrence(code);
                                    rcode.Remove += this.RemoveCode;
                                    this.Codes.Add(rcode);
                                }
                        }
                        else
                        {
                            empty++;
                        }

                        if (empty > 30)
                        {
                            break;
                        }
                        indexRow++;
                    }
                    // Releases the package and file and clears the flag, so the next call opens a
                    // new file instead of reading this one again.
                    this.Excel.Dispose();
                    this.Excel = null;
                    this.FileExcel.Dispose();
                    this.FileExcel = null;
                    this.State = this.State & ~InputEECodeState.OpenExcel;
                }
            }
            else
            {
                // First step: choose a file, keep it open, and list its columns for the user.
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "Excel File|*.xlsx";
                ofd.Title = Resources.PersonnelCode;
                if (ofd.ShowDialog() == true)
                {
                    // The stream stays open in a field until the second step disposes of it.
                    this.FileExcel = new FileStream(ofd.FileName, FileMode.Open, FileAccess.Read);
                    this.Excel = new ExcelPackage();
                    this.Excel.Load(this.FileExcel);

                    var workSheet = this.Excel.Workbook.Worksheets.First();

                    int empty = 0;
                    bool isTheHeader = true;
                    var columnHeaders = new List<STIndex>();
                    // Scans row 1 from column 1 to column 999, with the same stop after 31 blanks
                    // in a row as the data loop.
                    for (int indexCell = 1; indexCell < 1000; indexCell++)
                    {
                        var range = workSheet.Cells[1, indexCell];
                        if (range.Value != null)
                        {
                            empty = 0;
                            // Any cell in row 1 that is numeric, or text that parses as a number,
                            // marks row 1 as data rather than headers.
                            if (range.Value is string)
                            {
                                long i = 0;
                                if (long.TryParse(range.Text, out i))
                                    isTheHeader = false;
                            }
                            if (range.Value is double)
                            {
                                isTheHeader = false;
                            }
                            // Stores the cell address, such as "A1", as the column's label in case
                            // row 1 turns out not to be headers.
                            columnHeaders.Add(new STIndex(indexCell, range.Address));
                        }
                        else
                        {
                            empty++;
                        }

                        if (empty > 30)
                        {
                            break;
                        }
                    }
                    this.ColumnHeaders.Clear();
                    // Header rows give each column its cell text as the label; otherwise the
                    // column is labelled with its address.
                    if (isTheHeader)
                    {
                        foreach (var item in columnHeaders)
                        {
                            var cell = workSheet.Cells[1, item.Index];
                            this.ColumnHeaders.Add(new STIndex(item.Index, cell.Text));
                        }
                    }
                    else
                    {
                        foreach (var item in columnHeaders)
                        {
                            this.ColumnHeaders.Add(item);
                        }
                    }
                    // Set even when no columns were found, so the next call goes to the parsing
                    // branch.
                    this.State = this.State | InputEECodeState.OpenExcel;
                }
            }
        }
        public void OpenText()
        {
            if (this.State.HasFlag(InputEECodeState.OpenText))
            {
                // An index outside 1 to 4 leaves the separator empty. Because of the else-if, the
                // free-text SplitText is not tried in that case either.
                string splitText = string.Empty;
                if (this.SplitTextSeleted != null)
                {
                    switch (this.SplitTextSeleted.Index)
                    {
                        case 1:
                            splitText = "\n";
                            break;
                        case 2:
                            splitText = "\t";
                            break;
                        case 3:
                            splitText = " ";
                            break;
                        case 4:
                            splitText = ",";
                            break;
                        default:
                            break;
                    }
                }
                else if (!string.IsNullOrEmpty(this.SplitText))
                {
                    splitText = this.SplitText;
                }

                // With no separator nothing is parsed, and FileText and the flag remain set, so
                // the user can choose one and call again.
                if (!string.IsNullOrEmpty(splitText))
                {
                    // RemoveEmptyEntries drops the empty pieces left by repeated separators. With
                    // the newline separator, Windows line endings leave a trailing "\r" on each
                    // piece; long.TryParse accepts trailing whitespace, so "123\r" still yields
                    // 123.
                    var splitArray = this.FileText.Split(new string[] { splitText }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string item in splitArray)
                    {
                        // Pieces of 16 or more characters are skipped, including any sign or
                        // surrounding whitespace.
                        if (item.Length < 16)
                        {
                            long code;
                            if (long.TryParse(item, out code))
                            {
                                if (code > 0)
                                    if (!this.Codes.Any(n => n.Code == code))
                                    {
                                        var rcode = new CodeRefrence(code);
                                        rcode.Remove += this.RemoveCode;
                                        this.Codes.Add(rcode);
                                    }
                            }
                        }
                    }
                    this.FileText = null;
                    this.State = this.State & ~InputEECodeState.OpenText;
                }
            }
            else
            {
                // First step reads the whole file into memory and waits for a separator.
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "Text File|*.txt";
                ofd.Title = Resources.PersonnelCode;
                if (ofd.ShowDialog() == true)
                {
                    this.FileText = File.ReadAllText(ofd.FileName);
                    this.State = this.State | InputEECodeState.OpenText;
                }
            }
        }
        /// <summary>
        /// Does nothing in either step unless the clipboard currently holds text.
        /// </summary>
        public void ReadClipbord()
        {
            if (Clipboard.ContainsText())
            {
                if (this.State.HasFlag(InputEECodeState.ReadClipbord))
                {
                    string splitText = string.Empty;
                    if (this.SplitTextSeleted != null)
                    {
                        switch (this.SplitTextSeleted.Index)
                        {
                            case 1:
                                splitText = "\n";
                                break;
                            case 2:
                                splitText = "\t";
                                break;
                            case 3:
                                splitText = " ";
                                break;
                            case 4:
                                splitText = ",";
                                break;
                            default:
                                break;
                        }
                    }
                    else if (!string.IsNullOrEmpty(this.SplitText))
                    {
                        splitText = this.SplitText;
                    }

                    if (!string.IsNullOrEmpty(splitText))
                    {
                        var splitArray = this.ClipboardText.Split(new string[] { splitText }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string item in splitArray)
                        {
                            if (item.Length < 16)
                            {
                                long code;
                                if (long.TryParse(item, out code))
                                {
                                    if (code > 0)
                                        if (!this.Codes.Any(n => n.Code == code))
                                        {
                                            var rcode = new CodeRefrence(code);
                                            rcode.Remove += this.RemoveCode;
                                            this.Codes.Add(rcode);
                                        }
                                }
                            }
                        }
                        this.ClipboardText = null;
                        this.State = this.State & ~InputEECodeState.ReadClipbord;
                    }
                }
                else
                {
                    // Shortcut: if the whole clipboard text parses as one number, it is handled
                    // here and the method returns, even when the value is zero or negative and so
                    // not added. Text such as "12,34" fails to parse and is kept for the split
                    // step.
                    string copyText = Clipboard.GetText();
                    if (copyText.Length > 0)
                    {
                        if (copyText.Length < 16)
                        {
                            long code;
                            if (long.TryParse(copyText, out code))
                            {
                                if (code > 0)
                                    if (!this.Codes.Any(n => n.Code == code))
                                    {
                                        var rcode = new CodeRefrence(code);
                                        rcode.Remove += this.RemoveCode;
                                        this.Codes.Add(rcode);
                                    }
                                return;
                            }
                        }
                        // The split step later works on this snapshot, not on whatever the
                        // clipboard holds by then.
                        this.ClipboardText = copyText;
                        this.State = this.State | InputEECodeState.ReadClipbord;
                    }
                }
            }
        }
        /// <summary>
        /// Detaching the handler means the removed item no longer refers to this model.
        /// </summary>
        public void RemoveCode(CodeRefrence code)
        {
            code.Remove -= this.RemoveCode;
            this.Codes.Remove(code);
        }
        /// <summary>
        /// Detaches and removes each item in turn. Codes hidden in prvBuffer by a search are left
        /// alone and come back when the search is cleared.
        /// </summary>
        public void ClearList()
        {
            while (this.Codes.Count > 0)
            {
                this.Codes.First().Remove -= this.RemoveCode;
                this.Codes.Remove(this.Codes.First());
            }
        }
        /// <summary>
        /// Matches by substring on the decimal text of each code. For Codes {101, 202, 310}: search
        /// "1" moves 202 to the buffer; search "10" then moves 310 there too and brings nothing
        /// back; an empty search returns both. Restored codes are appended to the end of the list.
        /// </summary>
        public void SearchECode()
        {
            bool isEmpty = string.IsNullOrEmpty(this.SearchCode);
            var toBuffer = new List<CodeRefrence>();
            var fromBuffer = new List<CodeRefrence>();
            if (!isEmpty)
            {
                foreach (var code in this.Codes)
                {
                    // The items to move are collected first and removed afterwards, so Codes is
                    // not changed while it is being enumerated.
                    if (!code.Code.ToString().Contains(this.SearchCode))
                    {
                        toBuffer.Add(code);
                    }
                }
            }
            if (!isEmpty)
            {
                foreach (var code in this.prvBuffer)
                {
                    if (code.Code.ToString().Contains(this.SearchCode))
                    {
                        fromBuffer.Add(code);
                    }
                }
            }
            if (isEmpty)
            {
                foreach (var code in this.prvBuffer)
                {
                    this.Codes.Add(code);
                }
                this.prvBuffer.Clear();
            }
            else
            {
                foreach (var code in toBuffer)
                {
                    this.Codes.Remove(code);
                    this.prvBuffer.Add(code);
                }
                foreach (var code in fromBuffer)
                {
                    this.Codes.Add(code);
                    this.prvBuffer.Remove(code);
                }
            }            
        }        
        /// <summary>
        /// Clearing the search moves any buffered codes back, so Codes holds the full list when the
        /// dialog closes.
        /// </summary>
        public void OK()
        {
            this.SearchCode = null;
            this.SearchECode();
            this.prvWindow.DialogResult = true;
        }
        /// <summary>
        /// Leaves Codes as it is, including anything hidden by a search.
        /// </summary>
        public void Cancel()
        {
            this.prvWindow.DialogResult = false;
        }

        /// <summary>
        /// Holds clipboard text between the two ReadClipbord calls.
        /// </summary>
        private string ClipboardText;
        private string FileText;
        /// <summary>
        /// Open only between the two OpenExcel calls.
        /// </summary>
        private FileStream FileExcel;
        private ExcelPackage Excel;
        /// <summary>
        /// Codes hidden by the current search; SearchECode moves entries between this list and
        /// Codes.
        /// </summary>
        private List<CodeRefrence> prvBuffer;
        private Window prvWindow;
    }
    
    /// <summary>
    /// Pairs a number with display text. Index is either a separator choice from 1 to 4 or a
    /// 1-based worksheet column number.
    /// </summary>
    public class STIndex
    {
        public STIndex(int index, string value)
        {
            this.Index = index;
            this.Value = value;
        }
        public int Index { get; }
        public string Value { get; }
    }

    /// <summary>
    /// Each code acts as its own command, so a bound button can execute it to raise Remove.
    /// CanExecute always returns true and the CanExecuteChanged accessors ignore handlers, since
    /// there is no state that could change it.
    /// </summary>
    public class CodeRefrence : ICommand
    {
        public CodeRefrence(long code)
        {
            this.Code = code;
        }
        public long Code { get; }
        public delegate void CodeRefrenceRemove(CodeRefrence Code);
        public event CodeRefrenceRemove Remove;
        event EventHandler ICommand.CanExecuteChanged
        {
            add { }
            remove { }
        }
        bool ICommand.CanExecute(object parameter)
        {
            return true;
        }
        void ICommand.Execute(object parameter)
        {
            // If nothing is subscribed, for example after RemoveCode has detached the model,
            // executing the command has no effect.
            this.Remove?.Invoke(this);
        }
    }
}
