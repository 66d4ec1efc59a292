/*
 * A minimal plug-in for the plug-in manager tests. Its two parameters, an IPv4 address and a
 * ushort port, are declared with defaults by attributes and read back through GetValue to build
 * its key and address.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Solmevel;
using Solmevel.PlugInManagement;

namespace Minolin.Solmevel.Tests.PlugIn
{
    /// <summary>
    /// A device-style plug-in with a caption field and typed parameters, as the device plug-ins
    /// declare them.
    /// </summary>
    [PlugIn("Sample")]
    [PlugInParameter("IPAddress", typeof(IPv4), "IP Address", DefaultValue = "127.0.0.1")]
    [PlugInParameter("Port", typeof(ushort), "Port", DefaultValue = "4370")]
    public class SamplePlugIn : global::Solmevel.PlugInManagement.PlugIn
    {
        /// <summary>
        /// The caption is bound to a resource text.
        /// </summary>
        [ResourceBound("Sample device")]
        public string Caption;

        public override Version Version
        {
            get { return new Version(1, 0); }
        }

        public override string UniqueKey
        {
            // The key joins the address and the port, so two instances on the same address and
            // port share one key.
            get { return GetValue("IPAddress") + ":" + GetValue("Port"); }
        }

        public IPv4 Address
        {
            // The cast holds only because IPAddress is declared with type IPv4.
            get { return (IPv4)GetValue("IPAddress"); }
        }

        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            // Any parameter values are accepted: the result list is always empty.
            checkResults = new List<ParameterCheckResult>();
        }
    }
}
