/*
 * Forwards user calls to IUserService over a WCF ClientBase channel: signing in, updating a
 * password, and reading identities, summaries and access profiles. SignIn is the only call here
 * with no token argument; every other call sends a token first.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    
    public class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        
        public UserServiceClient() {
        }
        
        public UserServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public UserIdentity GetUserIdentity(byte[] token, string personnelCode) {
            return base.Channel.GetUserIdentity(token, personnelCode);
        }
        
        /// <summary>
        /// organizationID is a byte, like WorkGroupInfo.OrganizationID. officeID and workGroupID
        /// may be null and are then sent as nil.
        /// </summary>
        public List<UserSummary> GetUserSummaries(byte[] token, byte organizationID, int? officeID, int? workGroupID) {
            return base.Channel.GetUserSummaries(token, organizationID, officeID, workGroupID);
        }
        
        public UserSummary GetUserSummary(byte[] token, int userID) {
            return base.Channel.GetUserSummary(token, userID);
        }
        
        public List<UserAccessProfile> GetUserAccessProfile(byte[] token) {
            return base.Channel.GetUserAccessProfile(token);
        }
        
        public Result SignIn(string userName, byte[] password, int id, string text) {
            return base.Channel.SignIn(userName, password, id, text);
        }
        
        /// <summary>
        /// Both passwords go out as byte arrays exactly as given; this client does no encoding or
        /// hashing.
        /// </summary>
        public Result UpdatePassword(byte[] token, byte[] oldPassword, byte[] newPassword, int userID) {
            return base.Channel.UpdatePassword(token, oldPassword, newPassword, userID);
        }
    }
}
