namespace Minolin.Time.Silverlight.General
{
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.calvitro.example/client")]
    public interface IMinolinActivation
    {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://www.calvitro.example/client/IMinolinActivation/GetActivationCode", ReplyAction = "http://www.calvitro.example/client/IMinolinActivation/GetActivationCodeResponse")]
        System.IAsyncResult BeginGetActivationCode(string serial, System.AsyncCallback callback, object asyncState);

        Result EndGetActivationCode(out string code, System.IAsyncResult result);
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calvitro.example/client/entities")]
    public enum Result : byte
    {
        [System.Runtime.Serialization.EnumMember]
        Success,
        [System.Runtime.Serialization.EnumMember]
        DatabaseException,
        [System.Runtime.Serialization.EnumMember]
        InvalidSerial,
        [System.Runtime.Serialization.EnumMember]
        NotFound,
        [System.Runtime.Serialization.EnumMember]
        AccessDenied
    }
}

namespace Minolin.Time.Silverlight.General.ActivationServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "", ConfigurationName = "ActivationServiceReference.ActivationService")]
    public interface ActivationService
    {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:ActivationService/GetSerialNoTwo", ReplyAction = "urn:ActivationService/GetSerialNoTwoResponse")]
        System.IAsyncResult BeginGetSerialNoTwo(string serial, System.AsyncCallback callback, object asyncState);

        Result EndGetSerialNoTwo(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:ActivationService/GetActivationCode", ReplyAction = "urn:ActivationService/GetActivationCodeResponse")]
        System.IAsyncResult BeginGetActivationCode(string serial, System.AsyncCallback callback, object asyncState);

        Result EndGetActivationCode(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:ActivationService/CreateRegistry", ReplyAction = "urn:ActivationService/CreateRegistryResponse")]
        System.IAsyncResult BeginCreateRegistry(string serialOne, string serialThree, byte abilityLength, System.AsyncCallback callback, object asyncState);

        Result EndCreateRegistry(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:ActivationService/AcquireLock", ReplyAction = "urn:ActivationService/AcquireLockResponse")]
        System.IAsyncResult BeginAcquireLock(System.AsyncCallback callback, object asyncState);

        Result EndAcquireLock(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:ActivationService/ReleaseLock", ReplyAction = "urn:ActivationService/ReleaseLockResponse")]
        System.IAsyncResult BeginReleaseLock(System.AsyncCallback callback, object asyncState);

        Result EndReleaseLock(System.IAsyncResult result);
    }
}
