/*
 * Wraps IWorkGroupService in a WCF ClientBase so a caller holding a token can fetch the list of
 * WorkGroupInfo the service allows; the call goes straight through to the channel.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    
    public class WorkGroupServiceClient : System.ServiceModel.ClientBase<IWorkGroupService>, IWorkGroupService {
        
        public WorkGroupServiceClient() {
        }
        
        public WorkGroupServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public List<WorkGroupInfo> GetAuthorizedWorkGroups(byte[] token) {
            return base.Channel.GetAuthorizedWorkGroups(token);
        }
    }
}
