/*
 * Opens an existing workbook or creates a new one through Excel interop, and exposes the rows of
 * its first worksheet as a sequence. Enumeration and cell access share one row counter, prvIndex.
 * MoveNext advances it and stops at the first row whose column 1 is null. Each ExcelRow reads and
 * writes cells at whatever row the counter holds when it is accessed. Dispose releases the sheet,
 * the workbook and the Excel process.
 */
using MSExcel = Microsoft.Office.Interop.Excel;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Walks over the rows use this class's own row index, so only one walk can run at a time.
    /// Starting a new walk resets the shared row index.
    /// </summary>
    public class ExcelContainer : IEnumerable<ExcelContainer.ExcelRow>, IEnumerator<ExcelContainer.ExcelRow>
    {
        #region Disposing
        private bool disposedValue = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }
                if (prvWorkSheet != null)
                    Marshal.ReleaseComObject(prvWorkSheet);
                if (prvWorkBook != null)
                {
                    // Passing 0 as SaveChanges closes the workbook without saving, so anything not
                    // written by Save is lost.
                    prvWorkBook.Close(0);
                    Marshal.ReleaseComObject(prvWorkBook);
                }
                if (prvApplication != null)
                {
                    prvApplication.Quit();
                    Marshal.ReleaseComObject(prvApplication);
                }

                disposedValue = true;
            }
        }
        ~ExcelContainer()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #region member
        private readonly MSExcel.Application prvApplication;
        private readonly MSExcel.Workbook prvWorkBook;
        private readonly MSExcel.Worksheet prvWorkSheet;
        private readonly string prvFilePath;

        /// <summary>
        /// Cell access always targets the current row prvIndex. Excel rows are 1-based, so the
        /// first MoveNext moves the counter from 0 to row 1.
        /// </summary>
        private dynamic this[int col]
        {
            get
            {
                dynamic Result = prvWorkSheet.Cells[prvIndex, col].Value;
                return Result;
            }
            set
            {
                prvWorkSheet.Cells[prvIndex, col].Value = value;
            }
        }
        #endregion

        #region Excel Handler
        public ExcelContainer(string filePath, bool createNew = false)
        {
            prvIndex = 0;
            prvApplication = new MSExcel.Application();
            if (createNew)
            {
                prvWorkBook = prvApplication.Workbooks.Add();
                // The path is stored only for new workbooks. Save uses it to choose SaveAs over an
                // in-place Save.
                prvFilePath = filePath;
            }
            else
            {
                prvWorkBook = prvApplication.Workbooks.Open(filePath);
            }
            // Worksheets is 1-based, so this is the first sheet.
            prvWorkSheet = prvWorkBook.Worksheets[1];
        }
        public void Save()
        {
            if (prvFilePath == null)
                prvWorkBook.Save();
            else
                prvWorkBook.SaveAs(prvFilePath);
            // Marks the workbook as having no unsaved changes.
            prvWorkBook.Saved = true;
        }
        #endregion
        #region Enumerator

        /// <summary>
        /// Holds no row number of its own. An ExcelRow kept after the walk has moved on reads and
        /// writes the new current row.
        /// </summary>
        public class ExcelRow
        {
            private readonly ExcelContainer prvExcelContainer;
            public ExcelRow(ExcelContainer container)
            {
                prvExcelContainer = container;
            }
            public dynamic this[int col]
            {
                get
                {
                    return prvExcelContainer[col];
                }
                set
                {
                    prvExcelContainer[col] = value;
                }
            }
        }
        ExcelRow IEnumerator<ExcelRow>.Current => new ExcelRow(this);
        object IEnumerator.Current => new ExcelRow(this);
        int prvIndex;

        IEnumerator<ExcelRow> IEnumerable<ExcelRow>.GetEnumerator()
        {
            prvIndex = 0;
            return WalkRows();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            prvIndex = 0;
            return WalkRows();
        }

        private IEnumerator<ExcelRow> WalkRows()
        {
            // Casting to the interface is needed because MoveNext and Current are implemented
            // explicitly.
            IEnumerator<ExcelRow> rows = this;
            while (rows.MoveNext())
                yield return rows.Current;
        }

        bool IEnumerator.MoveNext()
        {
            prvIndex++;
            // The walk ends at the first empty cell in column 1. For example, if A1 and A2 hold
            // values and A3 is empty, two rows are yielded and prvIndex is left at 3.
            return this[1] != null;
        }

        void IEnumerator.Reset()
        {
            prvIndex = 0;
        }
        #endregion

    }

}
