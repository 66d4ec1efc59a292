/*
 * Wraps IOrganizationService in a WCF ClientBase so callers can fetch the offices open to a token;
 * the call goes straight to the channel and returns the service's list as it arrives.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    
    public class OrganizationServiceClient : System.ServiceModel.ClientBase<IOrganizationService>, IOrganizationService {
        
        public OrganizationServiceClient() {
        }
        
        public OrganizationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public List<Office> GetAuthorizedOffices(byte[] token) {
            return base.Channel.GetAuthorizedOffices(token);
        }
    }
}
