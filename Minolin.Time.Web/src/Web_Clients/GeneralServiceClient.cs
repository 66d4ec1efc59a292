/*
 * Forwards calls to IGeneralService over a WCF ClientBase channel and adds one helper,
 * GetUserMonthDate, which turns the Result of GetUserMonth into a start and an end DateTime. Each
 * forwarding method opens the channel on its first call and lets faults and communication errors
 * propagate. Once a ClientBase has faulted it cannot be reused, so it must be aborted and
 * replaced.
 */
namespace Minolin.Time.Web.Web_Clients {
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    
    public class GeneralServiceClient : System.ServiceModel.ClientBase<IGeneralService>, IGeneralService {
        
        /// <summary>
        /// Takes the binding and address for IGeneralService from the application configuration.
        /// </summary>
        public GeneralServiceClient() {
        }
        
        public GeneralServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public CaptchaImage GetCaptcha() {
            return base.Channel.GetCaptcha();
        }
        
        public List<Law> GetDefaultLaws(byte[] token) {
            return base.Channel.GetDefaultLaws(token);
        }
        
        public bool GetProductAbilityLimitation(out bool[] abilities, out Dictionary<string, uint> limitations, out string serial) {
            return base.Channel.GetProductAbilityLimitation(out abilities, out limitations, out serial);
        }
        
        public Dictionary<string, string> GetSettings() {
            return base.Channel.GetSettings();
        }
        
        public Result GetUserMonth(byte[] token, int userID, DateTime d) {
            return base.Channel.GetUserMonth(token, userID, d);
        }
        
        /// <summary>
        /// Returns GetUserMonth's Result unchanged. s and e both start as d and stay d when the
        /// call fails. On success, Value must hold at least two parts separated by ';': "A;B" sets
        /// s from A and e from B through DateTime.Parse under the current culture, and any further
        /// parts are ignored.
        /// </summary>
        public Result GetUserMonthDate(byte[] token, int userID, DateTime d, out DateTime s, out DateTime e) {
            Result result = this.GetUserMonth(token, userID, d);
            s = d;
            e = d;
            if (result.IsSucceeded)
            {
                string[] dates = result.Value.Split(';');
                s = DateTime.Parse(dates[0]);
                e = DateTime.Parse(dates[1]);
            }
            return result;
        }
    }
}
