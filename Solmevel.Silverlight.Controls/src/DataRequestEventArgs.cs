/*
 * Carries a search expression to DataRequest handlers, which set IsHandled so SearchBox closes its
 * drop-down and shows the watermark.
 */
using System;


namespace Solmevel.Silverlight.Controls
{
    public class DataRequestEventArgs : EventArgs
    {
        public DataRequestEventArgs(string searchExpr)
        {
            this.SearchExpr = searchExpr;
        }
        public string SearchExpr { get; private set; }
        public bool IsHandled { get; set; }
    }
}
