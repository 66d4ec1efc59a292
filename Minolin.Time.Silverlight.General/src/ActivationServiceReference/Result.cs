namespace Minolin.Time.Silverlight.General.ActivationServiceReference {
    /// <summary>
    /// The outcome the Activation service returns (the server's Minolin.Time.Framework.Result): whether it
    /// succeeded, the error when it did not, and a value (usually the new row's ID) as text.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="Result", Namespace="http://schemas.datacontract.org/2004/07/Minolin.Time.Framework")]
    public partial class Result : Solmevel.Silverlight.CommonBase {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ErrorType ErrorType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSucceeded { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value { get; set; }
    }
}
