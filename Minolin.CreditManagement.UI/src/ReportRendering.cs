using System;
using System.Threading;
using System.Windows.Threading;
using Stimulsoft.Report;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// How the report windows render: on a pool thread, so the window stays responsive. The viewer,
    /// the busy indicator and the error message are WPF objects, so shown, or failed with the
    /// exception Render threw, runs back on the window's Dispatcher.
    /// </summary>
    static class ReportRendering
    {
        internal static void RenderOnPool(Dispatcher dispatcher, StiReport report, Action shown, Action<Exception> failed)
        {
            ThreadPool.QueueUserWorkItem(n =>
            {
                try
                {
                    report.Render();
                }
                catch (Exception ex)
                {
                    dispatcher.BeginInvoke(new Action(() => failed(ex)));
                    return;
                }
                dispatcher.BeginInvoke(shown);
            });
        }
    }
}
