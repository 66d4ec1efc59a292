/*
 * Gives every report DOM node a reference to the tree's Report root, and creates child nodes by
 * reflection in CreateInstance. Each child it creates gets the same root, and section children
 * also get this node as their parent, so GetBorder, GetFont and GetForeColor can walk up the
 * chain.
 */
using System;
using System.Reflection;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
    /// <summary>
    /// A class inherits all report entities and holds DOM root pointer.
    /// </summary>
    public abstract class ReportEntity : Serialization.IInstanceCreateor
    {
        protected readonly Report Root;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportEntity"/> class.
        /// </summary>
        /// <param name="root">The report root.</param>
        public ReportEntity(Report root)
        {
            // Report passes null and so becomes its own root. Only an exact Report qualifies; any
            // other entity built with null, such as the scratch copies made in Translate and
            // GetFont, keeps Root null.
            if (root == null)
            {
                if (this.GetType() == typeof(Report))
                {
                    //We are a root element
                    Root = (Report)this;
                }
            }
            else
            {
                Root = root;
            }
        }

        public virtual object CreateInstance(Type type)
        {
            if (!type.IsAbstract)
            {
                // Sections are tested first because ReportSectionBase also derives from
                // ReportEntity. They need the (Report, ReportSectionBase) constructor, with this
                // node passed as the parent; other entities take only the root. Abstract types,
                // non-entity types and types without the matching constructor yield null.
                if (typeof(ReportSectionBase).IsAssignableFrom(type))
                {
                    ConstructorInfo constructor = type.GetConstructor(new Type[] { typeof(Solmevel.Silverlight.ReportGenerator.DOM.Report), typeof(Solmevel.Silverlight.ReportGenerator.DOM.ReportSectionBase) });
                    if (constructor != null)
                    {
                        return constructor.Invoke(new object[] { Root, this });
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (typeof(ReportEntity).IsAssignableFrom(type))
                {
                    ConstructorInfo constructor = type.GetConstructor(new Type[] { typeof(Solmevel.Silverlight.ReportGenerator.DOM.Report) });
                    if (constructor != null)
                    {
                        return constructor.Invoke(new object[] { Root });
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return null;
        }
    }
}
