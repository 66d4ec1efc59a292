using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// A class which is used to implement a plug-in.
    /// </summary>
    public abstract class PlugIn : IAdvancedPlugIn
    {
        /// <summary>
        /// There is one manager per assembly simple name, shared by all plug-in types and instances
        /// of that assembly. Access is guarded by locking the collection's SyncRoot.
        /// </summary>
        static Dictionary<string, ResourceManager> ResourceManagers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// The resources are expected under "&lt;AssemblyName&gt;.Properties.Resources". For
        /// example, an assembly named Drv uses "Drv.Properties.Resources".
        /// </summary>
        static ResourceManager GetResourceManager(Type t)
        {
            Assembly obj = t.Assembly;
            string name = obj.GetName().Name;
            ResourceManager manager;
            // A plain Dictionary is not thread-safe, so the check and the add happen inside one
            // lock. Without it, two threads could both miss and then Add the same key, which
            // throws.
            lock (((System.Collections.ICollection)ResourceManagers).SyncRoot)
            {
                if (ResourceManagers.ContainsKey(name))
                {
                    manager = ResourceManagers[name];
                }
                else
                {
                    manager = new ResourceManager(obj.GetName().Name + ".Properties.Resources", obj);
                    ResourceManagers.Add(name, manager);
                }
            }

            return manager;
        }

        #region Events

        /// <summary>
        /// This is implemented explicitly, so hosts can subscribe only through the IAdvancedPlugIn
        /// interface. Derived classes raise the event through SendMessage.
        /// </summary>
        event EventHandler<MessageEventArgs> IAdvancedPlugIn.Message
        {
            add
            {
                this.prvMessageDelegate += value;
            }
            remove
            {
                this.prvMessageDelegate -= value;
            }
        }

        event EventHandler<SaveValueEventArgs> IAdvancedPlugIn.SaveValue
        {
            add
            {
                this.prvSaveValueDelegate += value;
            }
            remove
            {
                this.prvSaveValueDelegate -= value;
            }
        }

        event EventHandler<LoadValueEventArgs> IAdvancedPlugIn.LoadValue
        {
            add
            {
                this.prvLoadValueDelegate += value;
            }
            remove
            {
                this.prvLoadValueDelegate -= value;
            }
        }

        event EventHandler IAdvancedPlugIn.Disposed
        {
            add
            {
                this.prvDisposed += value;
            }
            remove
            {
                this.prvDisposed -= value;
            }
        }

        EventHandler<MessageEventArgs> prvMessageDelegate;
        EventHandler<SaveValueEventArgs> prvSaveValueDelegate;
        EventHandler<LoadValueEventArgs> prvLoadValueDelegate;
        EventHandler prvDisposed;

        #endregion

        #region Fields

        string prvKey;
        Dictionary<string, object> prvParameterValues;
        #endregion

        /// <summary>
        /// Indicates the formal type information of plug-in parameters.
        /// </summary>
        protected readonly Dictionary<string, PlugInParameterAttribute> ParameterTypes;

        /// <summary>
        /// Gets the user defined object for this instance.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Creates a plug-in. This constructor must be called in derived constructors.
        /// </summary>
        public PlugIn()
        {
            Type type = this.GetType();

            // Without a PlugInAttribute, prvKey stays null. The description lookup then uses the
            // name ".Description".
            var plugInAttributes = type.GetCustomAttributes(typeof(PlugInAttribute), true);
            if (plugInAttributes.Length != 0)
            {
                this.prvKey = ((PlugInAttribute)plugInAttributes[0]).Key;
            }

            // Parameter names are lower-cased so that every lookup is case-insensitive. Two
            // attributes whose names differ only by case make ToDictionary throw.
            this.ParameterTypes = type.GetCustomAttributes(typeof(PlugInParameterAttribute), true).Select(n => (PlugInParameterAttribute)n).ToDictionary(a => a.ParameterName.ToLower(), b => b);
            // ChangeType is virtual and is called here from the base constructor, before the
            // derived constructor body has run. Default values are converted once; a null default
            // keeps the value null.
            this.prvParameterValues = ParameterTypes.ToDictionary(a => a.Key, b => b.Value.DefaultValue == null ? null : ChangeType(b.Value.DefaultValue, b.Value.ParameterType));
        }

        /// <summary>
        /// Sends a message to host
        /// </summary>
        /// <param name="text">
        /// Text message to be sent to host.
        /// </param>
        /// <param name="type">
        /// Type fo the message.
        /// </param>
        protected void SendMessage(string text, MessageType type)
        {
            if (this.prvMessageDelegate != null)
                this.prvMessageDelegate(this, new MessageEventArgs(text, type, this.UniqueKey));
        }

        /// <summary>
        /// Sends a message to host
        /// </summary>
        /// <param name="text">
        /// Text message to be sent to host.
        /// </param>
        /// <param name="type">
        /// Type fo the message.
        /// </param>
        /// <param name="ex">
        ///  the exception that the message based on.
        /// </param>
        protected void SendMessage(string text, MessageType type, Exception ex)
        {
            // Without subscribers the exception is not even formatted.
            if (this.prvMessageDelegate != null)
            {
                if (ex != null)
                {
                    // The inner exception is appended using its ToString, which includes its own
                    // stack trace.
                    string innerException = ex.InnerException != null ? String.Format("InnerException : {0}", ex.InnerException) : "";
                    text += String.Format("Exception : {0}\n\r StackTrace:{1} {2}", ex.Message, ex.StackTrace, innerException);
                }

                this.prvMessageDelegate(this, new MessageEventArgs(text, type, this.UniqueKey));
            }
        }


        /// <summary>
        /// This method uses to save a key-value pair trough plug-in host.
        /// </summary>
        /// <param name="key">
        /// Key of the value to be saved.
        /// </param>
        /// <param name="value">
        /// Value to be saved by plug-in host.
        /// </param>
        protected void SaveValue(string key, string value)
        {
            var args = new SaveValueEventArgs(key, value);
            args.UniqueKey = this.UniqueKey;
            // There is no null check here, unlike SendMessage. A plug-in that has not been created
            // through AdvancedPlugInFactory, or has no subscriber, throws NullReferenceException.
            this.prvSaveValueDelegate(this, args);
        }

        /// <summary>
        /// This method uses to load a value trough plug-in host.
        /// </summary>
        /// <param name="key">
        /// Key of the value to be loaded.
        /// </param>
        protected string LoadValue(string key)
        {
            var args = new LoadValueEventArgs(key);
            args.UniqueKey = this.UniqueKey;
            // The host has to assign args.Value synchronously in the handler. Otherwise null is
            // returned.
            this.prvLoadValueDelegate(this, args);
            return args.Value;
        }

        /// <summary>
        /// Gets the description of this plug-in.
        /// </summary>
        public virtual string Description
        {
            get
            {
                return this.GetDescription(null);
            }
        }

        /// <summary>
        /// Gets the descrtiption for the specified culture.
        /// </summary>
        /// <param name="culture">
        /// Language and cultural information identifier.
        /// </param>
        public string GetDescription(string culture)
        {
            var resourceManager = GetResourceManager(this.GetType());
            // A null culture uses the ResourceManager's current UI culture. The culture name must
            // be valid for CultureInfo, or the call throws.
            return culture == null ? resourceManager.GetString(prvKey + ".Description") : resourceManager.GetString(prvKey + ".Description", new CultureInfo(culture));
        }

        /// <summary>
        /// Returns a list of parameters for this plug-in.
        /// </summary>
        public virtual ParameterInfo[] GetParameterNames()
        {
            return this.GetParameterNames(null);
        }

        /// <summary>
        /// Returns a list of parameters for this plug-in.
        /// </summary>
        public virtual ParameterInfo[] GetParameterNames(string culture)
        {
            var resourceManager = this.GetResourceManager();
            // An explicit Description in the attribute wins over the resource lookup; only a null
            // Description triggers it. The key given out is the lower-cased name.
            return this.ParameterTypes.Select(n => new ParameterInfo(n.Key, n.Value.Description == null ? culture == null ? resourceManager.GetString(n.Value.ParameterName) : resourceManager.GetString(n.Value.ParameterName, new CultureInfo(culture)) : n.Value.Description, n.Value.DefaultValue, n.Value.UIHandler == null ? null : n.Value.UIHandler)).ToArray();
        }

        /// <summary>
        /// Creates the plug-in parameter description resource manager.
        /// </summary>
        /// <returns></returns>
        protected ResourceManager GetResourceManager()
        {
            return PlugIn.GetResourceManager(this.GetType());
        }

        /// <summary>
        /// Retrives the value of the specified parameter.
        /// </summary>
        /// <param name="key">
        /// name of the parameter.
        /// </param>
        protected virtual object GetValue(string key)
        {
            // An unknown key throws KeyNotFoundException. The name is lower-cased to match the
            // dictionary keys.
            return this.prvParameterValues[key.ToLower()];
        }

        /// <summary>
        /// Converts a string to the specified type. Use this method to 
        /// convert settings from string form.
        /// </summary>
        /// <param name="value">
        /// string representation of the value.
        /// </param>
        /// <param name="targetType">
        /// Type to be converted to.
        /// </param>
        /// <returns></returns>
        protected virtual object ChangeType(string value, Type targetType)
        {
            // The null culture is passed straight to the ChangeTypeTo extension. Override this to
            // handle types or formats it does not support.
            return value.ChangeTypeTo(targetType, (CultureInfo)null);
        }

        /// <summary>
        /// Converts the value to a string presentation.
        /// </summary>
        /// <param name="value">
        /// An object that indicates the value of a parameter.
        /// </param>
        protected virtual string ChangeTypeBack(object value)
        {
            if (value == null)
                return "";
            return value.ToString();
        }

        /// <summary>
        /// Sets value of a parameter.
        /// </summary>
        public virtual void SetParameterVaue(string name, string value)
        {
            // An unknown name throws KeyNotFoundException before any value changes. The value is
            // stored in its converted type, not as a string.
            var targetType = this.ParameterTypes[name.ToLower()].ParameterType;
            this.prvParameterValues[name.ToLower()] = this.ChangeType(value, targetType);
        }

        /// <summary>
        /// Gets value of a parameter
        /// </summary>
        /// <param name="name">
        /// Name of the parameter.
        /// </param>
        public virtual string GetParameterValue(string name)
        {
            return this.ChangeTypeBack(this.prvParameterValues[name.ToLower()]);
        }

        /// <summary>
        /// Gets the plugin Key. This is an unchangable property.
        /// </summary>
        public virtual string PlugInKey
        {
            get { return this.prvKey; }
        }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        public abstract Version Version { get; }

        /// <summary>
        /// Carries out the tests against this plugi-n parameter values.
        /// </summary>
        /// <param name="parameterValues">
        /// Parameter values.
        /// </param>
        /// <param name="checkResults">
        /// A list containing the result of the check operation.
        /// </param>
        public abstract void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults);

        /// <summary>
        /// Gets unique key of this plug-in instance.
        /// </summary>
        public abstract string UniqueKey { get; }

        /// <summary>
        /// Performs cleanups.
        /// </summary>
        public virtual void Dispose()
        {
            // This only notifies subscribers; AdvancedPlugInFactory detaches its handlers in
            // response. Overrides must call the base method to keep that unsubscription.
            if (this.prvDisposed != null)
                this.prvDisposed(this, EventArgs.Empty);
        }
    }
}
