/*
 * Lets a designer give any component a resource binding: a source name, which is a static property
 * of a resource class, and a target name, which is a property of the component and "Text" by
 * default. The bindings are stored in prvControls, keyed by component. Whichever Set method is
 * called first for a component creates its entry. Nothing is applied while the form is being
 * built. At EndInit the resource class for the current UI language is found by reflection, and
 * each bound component's target property is assigned the resource value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace Solmevel.Windows.Forms.Components
{
    [DesignTimeVisible(true)]
    [ProvideProperty("ResourceBound", typeof(System.ComponentModel.Component))]
    [ProvideProperty("TargetName", typeof(System.ComponentModel.Component))]
    [ProvideProperty("SourceName", typeof(System.ComponentModel.Component))]
    public class ResourceManagerExtender : System.ComponentModel.Component, IExtenderProvider, ISupportInitialize
    {
        public ResourceManagerExtender()
        {
            // The capacity of 20 only presizes the map; more bindings just make it grow.
            prvControls = new Dictionary<Component, ExtenderItem>(20);
        }

        public ResourceManagerExtender(System.ComponentModel.IContainer container)
            : this()
        {
            // Registering with the container makes the container own this component, so it is
            // disposed along with the form.
            container.Add(this);
        }

        #region IExtenderProvider Members

        bool IExtenderProvider.CanExtend(object extendee)
        {
            // Leaves out this extender and the two validation extenders, so those components are
            // never offered the resource-binding properties.
            return
                extendee is Component &&
                !(extendee is ResourceManagerExtender) &&
                !(extendee is ValidatorExtender) &&
                !(extendee is RequiredValidationExtender);
        }


        #endregion

        [TypeConverter(typeof(SourceNameConverter))]
        [DefaultValue("")]
        [Category("ResourceBinding")]
        public void SetSourceName(Component extendee, String value)
        {
            if (prvControls.ContainsKey(extendee))
            {
                prvControls[extendee].SourceName = value;
            }
            else
            {
                // A first call for an unbound component creates its entry, so setting only a
                // source name binds it to "Text".
                prvControls.Add(extendee, new ExtenderItem()
                {
                    TargetName = "Text",
                    SourceName = value
                });
            }
        }

        [TypeConverter(typeof(SourceNameConverter))]
        [DefaultValue("")]
        [Category("ResourceBinding")]
        public String GetSourceName(Component extendee)
        {
            if (prvControls.ContainsKey(extendee))
            {
                return prvControls[extendee].SourceName;
            }
            else
            {
                // An unbound component reports an empty source name, which matches the
                // DefaultValue, so the designer does not serialize it.
                return "";
            }
        }

        [TypeConverter(typeof(TargetNameCoverter))]
        [DefaultValue("Text")]
        [Category("ResourceBinding")]
        public void SetTargetName(Component extendee, String value)
        {
            if (prvControls.ContainsKey(extendee))
            {
                prvControls[extendee].TargetName = value;
            }
            else
            {
                prvControls.Add(extendee, new ExtenderItem()
                {
                    TargetName = value,
                    SourceName = ""
                });
            }
        }

        [TypeConverter(typeof(TargetNameCoverter))]
        [DefaultValue("Text")]
        [Category("ResourceBinding")]
        public String GetTargetName(Component extendee)
        {
            if (prvControls.ContainsKey(extendee))
            {
                return prvControls[extendee].TargetName;
            }
            else
            {
                // Uses the same default as the attribute: an unbound component is treated as
                // targeting "Text".
                return "Text";
            }

        }

        [DefaultValue(false)]
        [Category("ResourceBinding")]
        public void SetResourceBound(System.ComponentModel.Component extendee, bool value)
        {
            if (value)
            {
                // A new binding starts with an empty source name and the "Text" target; the other
                // Set methods fill these in afterwards.
                prvControls.Add(extendee, new ExtenderItem()
                {
                    SourceName = "",
                    TargetName = "Text"
                });
            }
            else
            {
                if (prvControls.ContainsKey(extendee))
                {
                    prvControls.Remove(extendee);
                }
            }
        }

        [DefaultValue(false)]
        [Category("ResourceBinding")]
        public bool GetResourceBound(System.ComponentModel.Component extendee)
        {
            // A component counts as bound exactly when it has an entry, however that entry was
            // created.
            return prvControls.ContainsKey(extendee);
        }

        [Browsable(true)]
        [DefaultValue("")]
        [Category("ResourceBinding")]
        public String ResourceNamespace
        {
            get
            {
                // The value is kept in a static field of SourceNameConverter, so every instance of
                // this extender and the converter that lists source names share it; null becomes
                // an empty string on both read and write.
                if (SourceNameConverter.ResourceNamespace == null)
                {
                    SourceNameConverter.ResourceNamespace = "";
                }
                return SourceNameConverter.ResourceNamespace;
            }
            
            set
            {
                if (value == null)
                {
                    SourceNameConverter.ResourceNamespace = "";
                }
                else
                {
                    SourceNameConverter.ResourceNamespace = value;
                }
            }
        }

        #region ISupportInitialize Members

        void ISupportInitialize.BeginInit()
        {
            //NOP
        }

        void ISupportInitialize.EndInit()
        {
            // Runs after the designer-generated code has set all properties. At design time, or
            // when there are no bindings, nothing is looked up.
            if (prvControls.Count == 0 || DesignMode)
            {
                return;
            }

            // The namespace also serves as the assembly name. With ResourceNamespace "App.Res" and
            // an English culture this asks for "App.Res.Len, App.Res". Type.GetType returns null
            // rather than throwing when the type is not found.
            Type actType = Type.GetType(ResourceNamespace + ".L" + Application.CurrentCulture.TwoLetterISOLanguageName + ", " + ResourceNamespace);

            if (actType == null)
            {
                // Falls back to the "Lfa" class when no class exists for the current language; if
                // that is missing too, the bindings are left unapplied without any error.
                actType = Type.GetType(ResourceNamespace + ".Lfa, " + ResourceNamespace);
            }
            
            if (actType==null)
            {
                return;
            }
           
            // Resources are read as static properties, public or not, which is why GetValue below
            // gets a null instance.
            PropertyInfo[] propertyInfos = actType.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (KeyValuePair<Component, ExtenderItem> item in prvControls)
            {
                PropertyInfo propInfo = propertyInfos.FirstOrDefault(n => n.Name == item.Value.SourceName);

                if (propInfo == null)
                {
                    // A source name that matches no property stops EndInit with an exception, and
                    // later bindings are not applied; an entry whose source name was never set
                    // ends here too.
                    throw new Exception("The resource name '" + item.Value.SourceName + "' not found.");
                }

                Type t2 = item.Key.GetType();
                // GetProperty looks up a public instance property by its exact name on the
                // component's runtime type.
                PropertyInfo p2 = t2.GetProperty(item.Value.TargetName);

                if (p2 == null)
                {
                    throw new Exception("Property '" + item.Value.TargetName + "' not found.");
                }

                // The resource value is assigned as it is; if its type does not fit the target
                // property, SetValue throws.
                p2.SetValue(item.Key, propInfo.GetValue(null, null), null);
            }
        }

        #endregion

        private class ExtenderItem
        {
            public String TargetName
            {
                get;
                set;
            }

            public String SourceName
            {
                get;
                set;
            }
        }

        private Dictionary<Component, ExtenderItem> prvControls;
    }
}
