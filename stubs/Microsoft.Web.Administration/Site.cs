// Stand-in for IIS's Microsoft.Web.Administration: sites, bindings, applications and a site's
// web configuration (sections of elements with attributes), held in memory.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
    public sealed class Site
    {
        private readonly Configuration prvWebConfiguration = new Configuration();

        internal Site(string name)
        {
            Name = name;
            Bindings = new BindingCollection();
            Applications = new ApplicationCollection();
            ApplicationDefaults = new ApplicationDefaults();
        }

        public string Name { get; set; }
        public BindingCollection Bindings { get; private set; }
        public ApplicationCollection Applications { get; private set; }
        public ApplicationDefaults ApplicationDefaults { get; private set; }

        /// <summary>
        /// Returns one in-memory configuration per site object rather than reading the site's
        /// web.config, so its sections live as long as the Site does and travel with it through
        /// CommitChanges.
        /// </summary>
        public Configuration GetWebConfiguration()
        {
            return prvWebConfiguration;
        }
    }

    public sealed class SiteCollection : NamedCollection<Site>
    {
        protected override string NameOf(Site item)
        {
            return item.Name;
        }

        /// <summary>Adds a site whose root application serves physicalPath on one binding ("ip:port:host").</summary>
        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            var site = new Site(name);
            site.Bindings.Add(new Binding { Protocol = bindingProtocol, BindingInformation = bindingInformation });
            var root = new Application("/");
            root.VirtualDirectories.Add(new VirtualDirectory("/") { PhysicalPath = physicalPath });
            site.Applications.Add(root);
            return Add(site);
        }
    }

    public sealed class Binding
    {
        public string Protocol { get; set; }
        public string BindingInformation { get; set; }
    }

    public sealed class BindingCollection : IEnumerable<Binding>
    {
        private readonly List<Binding> prvItems = new List<Binding>();

        public int Count
        {
            get { return prvItems.Count; }
        }

        public Binding CreateElement()
        {
            return new Binding();
        }

        public Binding Add(Binding binding)
        {
            prvItems.Add(binding);
            return binding;
        }

        public void Clear()
        {
            prvItems.Clear();
        }

        public IEnumerator<Binding> GetEnumerator()
        {
            return prvItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class ApplicationDefaults
    {
        public string ApplicationPoolName { get; set; }
    }

    public sealed class Application
    {
        internal Application(string path)
        {
            Path = path;
            VirtualDirectories = new VirtualDirectoryCollection();
        }

        public string Path { get; set; }
        public VirtualDirectoryCollection VirtualDirectories { get; private set; }
    }

    public sealed class ApplicationCollection : NamedCollection<Application>
    {
        protected override string NameOf(Application item)
        {
            return item.Path;
        }
    }

    public sealed class VirtualDirectory
    {
        internal VirtualDirectory(string path)
        {
            Path = path;
        }

        public string Path { get; set; }
        public string PhysicalPath { get; set; }
    }

    public sealed class VirtualDirectoryCollection : NamedCollection<VirtualDirectory>
    {
        protected override string NameOf(VirtualDirectory item)
        {
            return item.Path;
        }
    }

    /// <summary>A site's web configuration: sections by path, created on first read.</summary>
    public sealed class Configuration
    {
        private readonly Dictionary<string, ConfigurationSection> prvSections = new Dictionary<string, ConfigurationSection>(StringComparer.OrdinalIgnoreCase);

        public ConfigurationSection GetSection(string sectionPath)
        {
            ConfigurationSection section;
            // An unknown section path yields a new empty section here, where IIS throws for a
            // section its schema does not declare.
            if (!prvSections.TryGetValue(sectionPath, out section))
                prvSections[sectionPath] = section = new ConfigurationSection();
            return section;
        }
    }

    public class ConfigurationElement
    {
        private readonly Dictionary<string, object> prvAttributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public ConfigurationElement(string elementTagName)
        {
            ElementTagName = elementTagName;
        }

        public string ElementTagName { get; private set; }

        public object this[string attributeName]
        {
            get { return GetAttributeValue(attributeName); }
            set { prvAttributes[attributeName] = value; }
        }

        /// <summary>
        /// Any attribute name is accepted and an unset one gives null, whereas IIS throws for a
        /// name that is not in the element's schema.
        /// </summary>
        public object GetAttributeValue(string attributeName)
        {
            object value;
            return prvAttributes.TryGetValue(attributeName, out value) ? value : null;
        }
    }

    public sealed class ConfigurationSection : ConfigurationElement
    {
        private readonly ConfigurationElementCollection prvCollection = new ConfigurationElementCollection();

        internal ConfigurationSection()
            : base("section")
        {
        }

        public ConfigurationElementCollection GetCollection()
        {
            return prvCollection;
        }
    }

    public sealed class ConfigurationElementCollection : IEnumerable<ConfigurationElement>
    {
        private readonly List<ConfigurationElement> prvItems = new List<ConfigurationElement>();

        public int Count
        {
            get { return prvItems.Count; }
        }

        public ConfigurationElement CreateElement(string elementTagName)
        {
            return new ConfigurationElement(elementTagName);
        }

        public ConfigurationElement Add(ConfigurationElement element)
        {
            prvItems.Add(element);
            return element;
        }

        public IEnumerator<ConfigurationElement> GetEnumerator()
        {
            return prvItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
