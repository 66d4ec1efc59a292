/*
 * Exposes activation operations to Silverlight clients over WCF. Each of the three activation
 * calls creates a MinolinActivationService and maps its Client.Definition.Result into a
 * Time.Framework.Result. On Success it sets IsSucceeded and carries the value. Any other code puts
 * the enum's name in Value. Exceptions inside these calls are logged, and their message is
 * returned in Value. AcquireLock and ReleaseLock wrap Global's lock, and a release also stamps the
 * current time as the activation time.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Minolin.Web.Activation.Socket;
using Minolin.Client.Definition;
using Minolin.Time.General;

namespace Minolin.Time.Silverlight.Web.Web_Services {
    /// <summary>
    /// Single instance with Multiple concurrency means one object serves all requests in parallel.
    /// The class holds no instance fields, so each call works only on its own locals.
    /// </summary>
    [ServiceContract(Namespace = "")]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ActivationService {

        [OperationContract]
        [MethodID(MethodType.GetSerialNoTwo)]
        public Time.Framework.Result GetSerialNoTwo(string serial) {
            Time.Framework.Result result = new Time.Framework.Result();
            try {
                string serialNoTwo = null;
                // serialNoTwo is used only when the result is Success.
                Client.Definition.Result serviceResult = new MinolinActivationService().GetSerialNoTwo(serial, out serialNoTwo);
                if (serviceResult != Client.Definition.Result.Success) {
                    // On failure IsSucceeded is left unset, and Value holds the code's name rather
                    // than a serial.
                    result.Value = serviceResult.ToString();
                }
                else {
                    result.IsSucceeded = true;
                    result.Value = serialNoTwo;
                }
                return result;
            }
            catch (Exception ex) {
                result.Value = ex.Message;
                // The exception is logged and then folded into the result instead of being
                // rethrown.
                Time.Framework.Result.Logger.AddLog("GetSerialNoTwo :", ex, Solmevel.LoggingLevel.DangerDevelopment);
                return result;
            }
        }

        [OperationContract]
        [MethodID(MethodType.GetActivationCode)]
        public Time.Framework.Result GetActivationCode(string serial) {
            Time.Framework.Result result = new Time.Framework.Result();
            try {
                string activationCode = null;
                Client.Definition.Result serviceResult = new MinolinActivationService().GetActivationCode(serial, out activationCode);
                if (serviceResult != Client.Definition.Result.Success) {
                    result.Value = serviceResult.ToString();
                }
                else {
                    result.IsSucceeded = true;
                    result.Value = activationCode;
                }
                return result;
            }
            catch (Exception ex) {
                result.Value = ex.Message;
                Time.Framework.Result.Logger.AddLog("GetActivationCode :", ex, Solmevel.LoggingLevel.DangerDevelopment);
                return result;
            }
        }

        [OperationContract]
        [MethodID(MethodType.CreateRegistry)]
        public Time.Framework.Result CreateRegistry(string serialOne, string serialThree, byte abilityLength) {
            try {
                Client.Definition.Result serviceResult = new MinolinActivationService().CreateRegistry(serialOne, serialThree, abilityLength);
                if (serviceResult == Client.Definition.Result.Success) {
                    // GetAbilityLimitation runs only after a successful registry creation and
                    // before success is reported; its return value is discarded.
                    Global.GetAbilityLimitation();
                    return new Time.Framework.Result {
                        IsSucceeded = true
                    };
                }
                else
                    return new Time.Framework.Result {
                        IsSucceeded = false,
                        Value = serviceResult.ToString()
                    };
            }
            catch (Exception ex) {
                Time.Framework.Result.Logger.AddLog("CreateRegistry :", ex, Solmevel.LoggingLevel.DangerDevelopment);
                return new Time.Framework.Result {
                    Value = ex.Message
                };
            }
        }

        [OperationContract]
        public Time.Framework.Result AcquireLock() {
            // IsSucceeded simply mirrors whether Global granted the lock.
            return new Time.Framework.Result { IsSucceeded = Global.AcquireLock(true) };
        }

        [OperationContract]
        public Time.Framework.Result ReleaseLock() {
            // The lock is released before the activation time is updated. Neither call is inside a
            // try block, so an exception here reaches the client as a fault instead of a failed
            // Result.
            Global.ReleaseLock();
            Global.UpdateActivationDateTime(DateTime.Now);
            return new Time.Framework.Result { IsSucceeded = true };
        }
    }
}
