/*
 * Renders one page of a report as a string by calling, in a fixed order, abstract markup hooks
 * that a subclass implements. TransformProtected writes into a single StringBuilder in this order:
 * buffer prologue, header blocks, body prologue, one body row per data row on the page, body
 * epilogue, footer blocks, and buffer epilogue. The private row cursor is exposed through
 * CurrentRowIndex, so the base class's field and function lookups read whichever row is being
 * emitted at that moment.
 */
using System;
using System.Text;
using Solmevel.Silverlight.ReportGenerator.DOM;

namespace Solmevel.Silverlight.ReportGenerator
{
    public abstract class MarkupRenderer : Renderer<String>
    {
        #region ctor
        protected MarkupRenderer()
        { }
        #endregion

        #region DPI
        public virtual float DPI { get; set; }
        #endregion

        #region Overrides

        /// <summary>
        /// Absolute index into the loaded data rows, kept current while hooks run so data-bound
        /// blocks resolve against the right row. It is reset to 0 before the header, so header
        /// blocks that read row data see the first row of the data, not the first row of the page.
        /// </summary>
        private int prvCurrentRowIndex;

        protected override string TransformProtected(int startIndex, DOM.Report reportDOM)
        {
            StringBuilder buffer = new StringBuilder();
            prvCurrentRowIndex = 0;
            PrepareBuffer(buffer, reportDOM);
            this.GetHeaderFooter(buffer, reportDOM.Header);


            // The body is cast to ReportSimpleBody, so a template whose body is any other type
            // fails here with InvalidCastException.
            PrepareBody(buffer, (ReportSimpleBody)reportDOM.Body);
            int k = 0;
            // The end of the page is clamped to TotalRows, so the last page can be short: with
            // RowsPerPage 20, startIndex 40 and TotalRows 47, endIndex is 47 and rows 40 to 46 are
            // emitted.
            int endIndex = this.RowsPerPage + startIndex;
            if (endIndex > this.TotalRows)
                endIndex = this.TotalRows;
            // k is the row's 0-based position within the page and is passed to the hooks;
            // prvCurrentRowIndex is the row's absolute position in the data.
            for (prvCurrentRowIndex = startIndex; prvCurrentRowIndex < endIndex; prvCurrentRowIndex++)
            {
                this.GetBodyRow(buffer, k++, (ReportSimpleBody)reportDOM.Body);
            }
            FinalizeBody(buffer, (ReportSimpleBody)reportDOM.Body);

            // After the loop prvCurrentRowIndex equals endIndex, which is past the page, so step
            // back to the page's last row for data-bound footer blocks.
            prvCurrentRowIndex = Math.Max(startIndex, endIndex - 1);
            this.GetHeaderFooter(buffer, reportDOM.Footer);

            FinalizeBuffer(buffer, reportDOM);
            return buffer.ToString();
        }
        private void GetHeaderFooter(StringBuilder buffer, ReportSection headerFooter)
        {
            if (buffer == null) throw new ArgumentNullException("buffer");

            if (headerFooter == null)
                return;

            PrepareHeaderFooter(buffer, headerFooter);

            foreach (ReportBlock block in headerFooter.Blocks)
            {
                // Header and footer blocks receive index -1, which tells GetBlock that the block
                // is not part of any body row.
                this.GetBlock(buffer, -1, block);
            }
            FinalizeHeaderFooter(buffer, headerFooter);
        }
        private void GetBodyRow(StringBuilder buffer, int index, ReportSimpleBody body)
        {
            if (buffer == null) throw new ArgumentNullException("buffer");

            if (body == null)
                return;

            PrepareBodyRow(buffer, index, body);

            foreach (ReportBlock block in body.Blocks)
            {
                this.GetBlock(buffer, index, block);
            }
            FinalizeBodyRow(buffer, index, body);
        }
        #endregion

        #region Abstract Markups
        protected abstract void PrepareBuffer(StringBuilder buffer, Report reportDOM);
        protected abstract void FinalizeBuffer(StringBuilder buffer, Report reportDOM);

        protected abstract void PrepareBody(StringBuilder buffer, ReportSimpleBody body);
        protected abstract void FinalizeBody(StringBuilder buffer, ReportSimpleBody body);


        protected abstract void PrepareHeaderFooter(StringBuilder buffer, ReportSection headerFooter);
        protected abstract void FinalizeHeaderFooter(StringBuilder buffer, ReportSection headerFooter);

        protected abstract void PrepareBodyRow(StringBuilder buffer, int index, ReportSimpleBody body);
        protected abstract void FinalizeBodyRow(StringBuilder buffer, int index, ReportSimpleBody body);

        protected abstract void GetBlock(StringBuilder buffer, int index, ReportBlock block);
        #endregion

        /// <summary>
        /// Sealed so that a subclass cannot change which row field lookups and function calls read
        /// while the page is being built.
        /// </summary>
        protected sealed override int CurrentRowIndex
        {
            get { return prvCurrentRowIndex; }
        }
    }
}
