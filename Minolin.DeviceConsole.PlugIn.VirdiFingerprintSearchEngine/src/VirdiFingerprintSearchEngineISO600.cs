/*
 * Registers the search engine for ISO_600 templates under category 7; it only selects the format
 * and category, while all matching comes from the base class. CheckParameter reports no check
 * results for any parameter table.
 */
using System.Collections.Generic;
using System.Data;
using Minolin.DeviceConsole.Service.PlugIn;
using Solmevel.PlugInManagement;
using Minolin.Utility.Fingerprint.Union;

namespace Minolin.DeviceConsole.PlugIn.VirdiFingerprintSearchEngine
{
    [Solmevel.PlugInManagement.PlugInAttribute("VirdiFingerprintSearchEngineISO600")]
    public class VirdiFingerprintSearchEngineISO600 : VirdiFingerprintSearchEngine
    {
        public override int SupportedCategoryID => 7;

        protected override TemplateFormat TemplateFormat => TemplateFormat.ISO_600;

        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            checkResults = new List<ParameterCheckResult>();
        }
    }
}
