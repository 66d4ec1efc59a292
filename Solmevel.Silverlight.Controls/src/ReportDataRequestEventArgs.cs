using System;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// Arguments of ReportDataRequestEventHandler.
    /// </summary>
    public class ReportDataRequestEventArgs : EventArgs
    {
    }
}
