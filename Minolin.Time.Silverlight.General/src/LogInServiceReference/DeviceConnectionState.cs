/*
 * Declares the two values a device's connection state can take, as a data contract, so the state
 * can be sent to and from the service.
 */
namespace Minolin.Time.Silverlight.General.LogInServiceReference {
    using System.Runtime.Serialization;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="DeviceConnectionState", Namespace="http://www.timeattendance.example/time/entities")]
    public enum DeviceConnectionState : int {
        /// <summary>
        /// EnumMember without a Value serializes the member's name, so renaming a member changes
        /// what goes over the wire.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Disconnected = 0,
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Connected = 1,
    }
}
