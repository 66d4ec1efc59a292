using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace Solmevel.Silverlight
{
    /// <summary>
    /// Provides notification for changes
    /// on the objects that inherits this class.
    /// </summary>
    /// <remarks>
    /// The inherited classes may raise the Notification
    /// automatically using the NotifyPropertyChanged()
    /// method.
    /// </remarks>
    [DataContract]
    public abstract class NotifyChangedBase : INotifyPropertyChanged
    {
        #region Variables
        /// <summary>
        /// The handler list is excluded from data contract serialization, so a deserialized object
        /// starts with no subscribers.
        /// </summary>
        [IgnoreDataMember]
        private PropertyChangedEventHandler prvPropertyChangedHandlers;
        #endregion

        #region Events
        /// <summary>
        /// Notifies subscriber that a property has changed.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                prvPropertyChangedHandlers += value;
            }
            remove
            {
                prvPropertyChangedHandlers -= value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        protected NotifyChangedBase()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called when a property has changed
        /// to notify the GUI.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged()
        {
            // To get the property name
            StackFrame sf = new StackFrame(1);
            System.Reflection.MethodBase mb = sf.GetMethod();
            // Takes the caller's name, such as "set_Name", and keeps the part after the first '_',
            // giving "Name". Only call it straight from a property accessor; NoInlining keeps the
            // caller's frame as frame 1.
            String propertyName = mb.Name.Split('_')[1];

            // Then send it to notify
            OnNotifyPropertyChanged(propertyName);
        }

        /// <summary>
        /// Called when a property has changed
        /// to notify the GUI.
        /// </summary>
        /// <param name="propertyName">The property name. You can pass null.</param>
        protected virtual void OnNotifyPropertyChanged(String propertyName)
        {
            // The handler is copied to a local so that a subscriber removed between the null check
            // and the call cannot cause a null call.
            PropertyChangedEventHandler eh = prvPropertyChangedHandlers;
            if (eh != null)
                eh(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
