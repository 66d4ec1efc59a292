namespace Minolin.CreditManagement.Service {
    /// <summary>
    ///   The service's log texts (Strings.resx), in the form StronglyTypedResourceBuilder writes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Strings() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Minolin.CreditManagement.Service.Strings", typeof(Strings).Assembly);
                return resourceMan;
            }
        }

        internal static string FormatChargeCard {
            get { return ResourceManager.GetString("FormatChargeCard"); }
        }
    }
}
