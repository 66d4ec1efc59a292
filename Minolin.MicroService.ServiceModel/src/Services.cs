/*
 * Fixed GUIDs that name services. They are the same kind of ID that ServiceDiscovery reads from an
 * entry assembly's GuidAttribute and ServiceDependency attributes and uses as keys.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Minolin.MicroService.ServiceModel
{
    public static class Services
    {
        public readonly static Guid Logger = new Guid("68D4AA9D-CAD6-4BE9-8B00-8C0D2C4AEC6B");
        public readonly static Guid WorkFlow = new Guid("649E9884-4A0A-4A31-AF22-67FE47C48B82");
        public readonly static Guid UserManager = new Guid("3586B6C6-F285-4F2C-9E34-C5869C0F98D7");
        public readonly static Guid Preparation = new Guid("E0032F03-0514-4FE7-B7AB-470E91AEA042");
        public readonly static Guid Process = new Guid("1E25FC03-68EF-4F2B-A6F1-0BCC966EFF3C");
        public static class Devices
        {
            public readonly static Guid TalriliaServer = new Guid("1a824d6f-cbf2-486b-ae07-1812467dceea");
        }
    }
}
