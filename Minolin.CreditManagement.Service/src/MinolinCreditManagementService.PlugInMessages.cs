/*
 * Forwards the text of message events raised to the credit management service straight into the
 * program-wide logger.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using static Solmevel.ProgramHelper;
using Solmevel.ServiceModel;
using Solmevel.ServiceProcess;
using Minolin.CreditManagement.ClientSocket;
using Result = Minolin.CreditManagement.ClientSocket.Result;
using Minolin.CreditManagement.Service.PlugIn;
using Minolin.Framework;
using Minolin.Presentation.Controls;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceProcess;
using System.Timers;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        /// <summary>
        /// Event handler with the standard sender/args signature; the sender is ignored, so
        /// messages from every source it is attached to land in the same log.
        /// </summary>
        private void P_Message(object sender, MessageEventArgs e)
        {
            // Only the text is logged; the event args carry no other details into the log entry.
            Program.Logger.AddLog(e.Text);
        }
    }
}
