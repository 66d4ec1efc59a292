namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// Indicates the result of a plug-in parameter check operation.
    /// </summary>
    public enum CheckResult
    {
        /// <summary>
        /// OK
        /// </summary>
        Ok,
        /// <summary>
        /// Invalid value for the parameter
        /// </summary>
        Invalid,
        /// <summary>
        /// The parameter value is not the same in whole parameters.
        /// </summary>
        NotTheSame,
        /// <summary>
        /// The parameter value is a repeated value and it is not allowed.
        /// </summary>
        Duplicate,
        Duplicated,
        Error,
        InUse,
        Critical,
        NotValid,
        AlreadyExists,
        Exist,
        Mandatory,
        InvalidType,
        DontExit,
        InvalidValue,
        RemoteError,
        Valid = Ok,
        Pass = Ok
    }

    /// <summary>
    /// A plugin parameter check result.
    /// </summary>
    public class ParameterCheckResult
    {
        /// <summary>
        /// Gets the result of the check.
        /// </summary>
        public CheckResult Result { get; private set; }

        /// <summary>
        /// Gets the key of the parameter.
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Key is the parameter key that failed the check, as given by the plug-in's
        /// CheckParameter.
        /// </summary>
        public ParameterCheckResult(CheckResult result, string key)
        {
            // With Ok, the key is expected to name a parameter that passed; the type itself does
            // not enforce this.
            this.Result = result;
            this.Key = key;
        }
    }
}
