// Stand-in for IIS's Microsoft.Web.Administration (ServerManager and the configuration objects
// 082 and 109 call). IIS does not run here: a server manager holds its pools, sites and
// web configuration in memory, and CommitChanges keeps them for the next manager of the process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Web.Administration
{
    public sealed class ServerManager : IDisposable
    {
        /// <summary>
        /// Shared by every manager in the process and keyed by server name without regard to case;
        /// it takes the place of the configuration files that IIS reads and writes.
        /// </summary>
        private static readonly Dictionary<string, ServerManager> Committed = new Dictionary<string, ServerManager>(StringComparer.OrdinalIgnoreCase);

        public ServerManager()
            : this("localhost")
        {
        }

        private ServerManager(string serverName)
        {
            ServerName = serverName;
            ApplicationPools = new ApplicationPoolCollection();
            Sites = new SiteCollection();
            lock (Committed)
            {
                ServerManager saved;
                if (Committed.TryGetValue(serverName, out saved))
                {
                    ApplicationPools.AddRange(saved.ApplicationPools);
                    Sites.AddRange(saved.Sites);
                }
            }
        }

        public string ServerName { get; private set; }
        public ApplicationPoolCollection ApplicationPools { get; private set; }
        public SiteCollection Sites { get; private set; }

        public static ServerManager OpenRemote(string serverName)
        {
            return new ServerManager(serverName);
        }

        /// <summary>
        /// Stores this manager under its server name instead of writing configuration. A manager
        /// made afterwards copies references to these same pool and site objects, so later edits to
        /// them show there even without another commit.
        /// </summary>
        public void CommitChanges()
        {
            lock (Committed)
                Committed[ServerName] = this;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A list of named configuration objects; the indexer answers null for an unknown name.</summary>
    public abstract class NamedCollection<T> : IEnumerable<T> where T : class
    {
        private readonly List<T> prvItems = new List<T>();

        protected abstract string NameOf(T item);

        public T this[string name]
        {
            get { return prvItems.FirstOrDefault(n => string.Equals(NameOf(n), name, StringComparison.OrdinalIgnoreCase)); }
        }

        public int Count
        {
            get { return prvItems.Count; }
        }

        public T Add(T item)
        {
            if (this[NameOf(item)] != null)
                throw new InvalidOperationException("Cannot add duplicate collection entry '" + NameOf(item) + "'.");
            prvItems.Add(item);
            return item;
        }

        internal void AddRange(IEnumerable<T> items)
        {
            prvItems.AddRange(items);
        }

        public void Remove(T item)
        {
            prvItems.Remove(item);
        }

        public void Clear()
        {
            prvItems.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return prvItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public enum ProcessModelIdentityType
    {
        LocalSystem = 0,
        LocalService = 1,
        NetworkService = 2,
        SpecificUser = 3,
        ApplicationPoolIdentity = 4
    }

    public enum ObjectState
    {
        Starting = 0,
        Started = 1,
        Stopping = 2,
        Stopped = 3,
        Unknown = 4
    }

    public sealed class ApplicationPoolProcessModel
    {
        public ProcessModelIdentityType IdentityType { get; set; }
    }

    public sealed class ApplicationPool
    {
        internal ApplicationPool(string name)
        {
            Name = name;
            ProcessModel = new ApplicationPoolProcessModel { IdentityType = ProcessModelIdentityType.ApplicationPoolIdentity };
            State = ObjectState.Started;
        }

        public string Name { get; set; }
        public bool AutoStart { get; set; }
        public string ManagedRuntimeVersion { get; set; }
        public bool Enable32BitAppOnWin64 { get; set; }
        public ApplicationPoolProcessModel ProcessModel { get; private set; }
        public ObjectState State { get; private set; }

        /// <summary>Restarts the pool's worker processes; there are none here, so the pool just stays started.</summary>
        public ObjectState Recycle()
        {
            State = ObjectState.Started;
            return State;
        }
    }

    public sealed class ApplicationPoolCollection : NamedCollection<ApplicationPool>
    {
        protected override string NameOf(ApplicationPool item)
        {
            return item.Name;
        }

        public ApplicationPool Add(string name)
        {
            return Add(new ApplicationPool(name));
        }
    }
}
