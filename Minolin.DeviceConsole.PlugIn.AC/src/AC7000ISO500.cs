/*
 * Concrete AC7000 plug-in that differs from its siblings only in its plug-in identity, an extra
 * category and the template format it reports.
 */
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
namespace Minolin.DeviceConsole.PlugIn.AC
{
    [PlugIn("AC7000ISO500")]
    [PluginID("TM8nv3JMDS4E1YHKuc6Yo4YwSbD/J2Wined2P+bXfsVn98dJd/QtC1VBN6RKYtNvBV/ABeo9AnfWcxv9zE+44ytvT+WCQuqo1+s8b6kLlmP3V2NI3q0tXqv0KqqKhzfmt8RxHRZNyWY=")]
    [Category(6, "ISO19784-1:2005 500B", DeviceIdentificationType.Union_Gen3)]
    public class AC7000ISO500 : AC7000
    {
        /// <summary>
        /// Fixed value: every instance reports ISO_19784_1_500, and no other member is overridden.
        /// </summary>
        internal override TemplateFormat TemplateFormat
        {
            get { return TemplateFormat.ISO_19784_1_500; }
        }
    }
}
