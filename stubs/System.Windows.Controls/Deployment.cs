// Stand-in for the Silverlight System.Windows.Deployment (the XAP manifest's runtime object).
// In the WPF host the entry point is the process's entry assembly.
using System.Reflection;
using System.Windows.Threading;

namespace System.Windows
{
    public sealed class Deployment
    {
        private static readonly Deployment current = new Deployment();

        public static Deployment Current
        {
            get { return current; }
        }

        /// <summary>
        /// Simple name of the application's entry assembly.
        /// </summary>
        public string EntryPointAssembly
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly();
                return entry == null ? null : entry.GetName().Name;
            }
        }

        public Dispatcher Dispatcher
        {
            get { return Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher; }
        }
    }
}
