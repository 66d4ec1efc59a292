/*
 * Registers the search engine for UNION_400 templates under category 2; it only selects the format
 * and category, while all matching comes from the base class. CheckParameter reports no check
 * results for any given parameter table.
 */
using System.Collections.Generic;
using System.Data;
using Minolin.DeviceConsole.Service.PlugIn;
using Solmevel.PlugInManagement;
using Minolin.Utility.Fingerprint.Union;

namespace Minolin.DeviceConsole.PlugIn.VirdiFingerprintSearchEngine
{
    [Solmevel.PlugInManagement.PlugInAttribute("VirdiFingerprintSearchEngineUNION400")]
    public class VirdiFingerprintSearchEngineUNION400 : VirdiFingerprintSearchEngine
    {
        public override int SupportedCategoryID => 2;

        protected override TemplateFormat TemplateFormat => TemplateFormat.UNION_400;

        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            checkResults = new List<ParameterCheckResult>();
        }
    }
}
