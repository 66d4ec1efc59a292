/*
 * Forwards traffic queries to ITrafficeService over a WCF ClientBase channel. Two calls take a
 * user and a start and end DateTime, one takes a single DateTime, and each returns the service's
 * object or list unchanged.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    
    public class TrafficeServiceClient : System.ServiceModel.ClientBase<ITrafficeService>, ITrafficeService {
        
        public TrafficeServiceClient() {
        }
        
        public TrafficeServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// start and end are passed as given; nothing here checks that start comes before end.
        /// </summary>
        public TrafficDayInfoShiftItem GetTrafficShiftItems(byte[] token, int userID, System.DateTime start, System.DateTime end) {
            return base.Channel.GetTrafficShiftItems(token, userID, start, end);
        }
        
        public TrafficUser GetTrafficUser(byte[] token, int userID, System.DateTime dateTime) {
            return base.Channel.GetTrafficUser(token, userID, dateTime);
        }
        
        public List<TrafficImport> GetUserAllTraffics(byte[] token, int userID, System.DateTime start, System.DateTime end) {
            return base.Channel.GetUserAllTraffics(token, userID, start, end);
        }
    }
}
