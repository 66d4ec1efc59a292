/*
 * Relays the Message, SaveValue and LoadValue events of each plug-in it creates through its own
 * events, so a host subscribes once to the factory. Instances are wired at creation and unwired
 * when they raise Disposed.
 */
namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// A class which is used to create an advanced plug-in.
    /// </summary>
    public abstract class AdvancedPlugInFactory<T> : PlugInFactory<T> where T : class, IAdvancedPlugIn
    {
        public event System.EventHandler<MessageEventArgs> Message;
        public event System.EventHandler<SaveValueEventArgs> SaveValue;
        public event System.EventHandler<LoadValueEventArgs> LoadValue;

        /// <summary>
        /// Creates a new instance of a plugin type.
        /// </summary>
        /// <param name="name">
        /// Name of the plugin.
        /// </param>
        public override T CreatePlugInInstance(string name)
        {
            var obj = base.CreatePlugInInstance(name);

            // Handlers attach only after the base factory has run the constructor, so events
            // raised during construction reach no host.
            obj.LoadValue += this.Instance_LoadValue;
            obj.SaveValue += this.Instance_SaveValue;
            obj.Message += this.Instance_Message;
            obj.Disposed += this.Instance_Disposed;
            return obj;
        }

        void Instance_Disposed(object sender, System.EventArgs e)
        {
            var s = sender as T;
            s.LoadValue -= this.Instance_LoadValue;
            s.SaveValue -= this.Instance_SaveValue;
            s.Message -= this.Instance_Message;
            s.Disposed -= this.Instance_Disposed;
        }

        void Instance_Message(object sender, MessageEventArgs e)
        {
            // With no subscriber the event is dropped; the plug-in, not the factory, is passed on
            // as sender.
            if (this.Message != null)
                this.Message(sender, e);
        }

        void Instance_SaveValue(object sender, SaveValueEventArgs e)
        {
            if (this.SaveValue != null)
                this.SaveValue(sender, e);
        }

        void Instance_LoadValue(object sender, LoadValueEventArgs e)
        {
            // The host's handler sets e.Value, which the plug-in reads back from the same args
            // object.
            if (this.LoadValue != null)
                this.LoadValue(sender, e);
        }
    }
}
