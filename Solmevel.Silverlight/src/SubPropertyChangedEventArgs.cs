using System;
using System.Collections.Generic;

namespace Solmevel.Silverlight
{
    /// <summary>
    /// Provides data for events that notify listeners of changes to the sub properties.
    /// </summary>
    public class SubPropertyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Item 0 is the object that changed; each later item is one level further up, added as the
        /// event bubbles through parents.
        /// </summary>
        List<NotifyItem> prvHierarchy;

        /// <summary>
        /// Instantiates a new instance of the <see cref="SubPropertyChangedEventArgs"/>.
        /// </summary>
        /// <param name="parent">The object instance.</param>
        /// <param name="propertyName">The property changes.</param>
        public SubPropertyChangedEventArgs(Object parent, String propertyName)
            : this(parent, propertyName, -1)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the <see cref="SubPropertyChangedEventArgs"/>.
        /// </summary>
        /// <param name="parent">The object instance.</param>
        /// <param name="propertyName">The property changes.</param>
        public SubPropertyChangedEventArgs(Object parent, String propertyName, Int32 index)
        {
            prvHierarchy = new List<NotifyItem>();
            prvHierarchy.Add(new NotifyItem(parent, propertyName, index));
        }

        /// <summary>
        /// Adds to the property hierarchy, the stack.
        /// </summary>
        /// <param name="parent">The object instance.</param>
        /// <param name="propertyName">The property changes.</param>
        public void Add(Object parent, String propertyName, Int32 index)
        {
            prvHierarchy.Add(new NotifyItem(parent, propertyName, index));
        }

        /// <summary>
        /// Adds to the property hierarchy, the stack.
        /// </summary>
        /// <param name="parent">The object instance.</param>
        /// <param name="propertyName">The property changes.</param>
        public void Add(Object parent, String propertyName)
        {
            Add(parent, propertyName, -1);
        }

        /// <summary>
        /// Gets a stack item, one by one.
        /// </summary>
        public NotifyItem this[Int32 index]
        {
            get
            {
                return prvHierarchy[index];
            }
        }

        /// <summary>
        /// Parent is the object at this level, PropertyName the name it is known by in its parent,
        /// and Index its position in a list, or -1 when not in one.
        /// </summary>
        public class NotifyItem
        {
            public NotifyItem(Object parent, String propertyName, Int32 index)
            {
                Parent = parent;
                PropertyName = propertyName;
                Index = index;
            }
            public Object Parent
            {
                get;
                private set;
            }

            public String PropertyName
            {
                get;
                private set;
            }

            public Int32 Index
            {
                get;
                private set;
            }
        }
    }
}
