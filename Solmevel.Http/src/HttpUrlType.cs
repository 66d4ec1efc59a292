namespace Solmevel.Http {
    /// <summary>
    /// http url wild card type or explict host name
    /// </summary>
    public enum HttpUrlType {
        /// <summary>
        /// The host "+" maps to StrongWildCard and "*" maps to WeakWildCard in both Parse and the
        /// constructor.
        /// </summary>
        StrongWildCard, Explicit, Ip, WeakWildCard
    }
}
