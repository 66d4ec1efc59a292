namespace Solmevel
{
    /// <summary>
    /// The level a log line is written with. The callers name it with many words; each word is
    /// kept as its own value, roughly from the most talkative to the most severe, so the name
    /// written into the log file is the one the caller used.
    /// </summary>
    public enum LoggingLevel
    {
        Verbose,
        Trace,
        Debug,
        DebuggingInfo,
        Development,
        DangerDevelopment,
        Detail,
        Details,
        Detailed,
        DetailException,
        ErrorDetails,
        Full,
        Logical,
        Operational,
        Low,
        Weak,
        Info,
        Inform,
        Information,
        Iformation,
        General,
        Overall,
        Normal,
        Default,
        Definite,
        Medium,
        Moderate,
        Important,
        Warning,
        High,
        Major,
        Serious,
        Severe,
        Error,
        Errors,
        ERROR,
        Exception,
        Exeption,
        Failure,
        Abort,
        Critical,
        Crucial,
        Fatal
    }
}
