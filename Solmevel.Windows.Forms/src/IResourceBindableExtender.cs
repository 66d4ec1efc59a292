/*
 * A base class for designer extender components that find a static resource class by name and pass
 * its properties to the subclass. The class name is built from ResourceNamespace,
 * ResourceLocalPrefix and a two-letter language code. EndInit does the lookup after the designer
 * has set the properties, and only outside design mode. Subclasses decide what they extend and
 * what they do with the properties. The interface lets the property converter read these settings
 * without knowing the concrete class.
 */
using System;
using System.ComponentModel;
using System.Reflection;
namespace Solmevel.Windows.Forms
{
	public abstract class ResourceBindableExtender : Component, IResourceBindableExtender, IExtenderProvider, ISupportInitialize
	{
		private string prvResourceLocalPrefix;

		private string prvResourceNamespace;

		[Browsable(true), DefaultValue(false), Category("ResourceBinding")]
		public virtual bool ResourceBind
		{
			get;
			set;
		}

		[Browsable(true), DefaultValue(""), Category("ResourceBinding")]
		public virtual string ResourceNamespace
		{
			get
			{
				return this.prvResourceNamespace;
			}
			set
			{
				// Null becomes an empty string, so the name concatenation in EndInit never sees
				// null.
				if (value == null)
				{
					this.prvResourceNamespace = "";
					return;
				}
				this.prvResourceNamespace = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string DefaultCulture
		{
			get
			{
				// A fixed fallback language, used when no class exists for the current culture.
				return "fa";
			}
		}

		[Browsable(true), DefaultValue("M"), Category("ResourceBinding")]
		public string ResourceLocalPrefix
		{
			get
			{
				return this.prvResourceLocalPrefix;
			}
			set
			{
				if (value == null)
				{
					this.prvResourceLocalPrefix = "";
					return;
				}
				this.prvResourceLocalPrefix = value;
			}
		}

		public ResourceBindableExtender()
		{
			this.prvResourceLocalPrefix = "M";
			this.prvResourceNamespace = "";
		}

		public abstract bool CanExtend(object extendee);

		public virtual void BeginInit()
		{
		}

		public virtual void EndInit()
		{
			// Skipped in the designer and whenever binding is off.
			if (!base.DesignMode && this.ResourceBind)
			{
				// The assembly name is taken to be the namespace. For example, namespace App.Res,
				// prefix M and culture en give "App.Res.Men, App.Res".
				Type type = Type.GetType(this.ResourceNamespace + "." + this.ResourceLocalPrefix + System.Windows.Forms.Application.CurrentCulture.TwoLetterISOLanguageName + ", " + this.ResourceNamespace);
				if (type == null)
				{
					// Falls back to the class for DefaultCulture. If that is also missing, nothing
					// is bound.
					type = Type.GetType(this.ResourceNamespace + "." + this.ResourceLocalPrefix + this.DefaultCulture + ", " + this.ResourceNamespace);
				}
				if (type != null)
				{
					// Non-public static properties are included as well as public ones.
					PropertyInfo[] properties = type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
					this.InitResourceBoundProperties(properties);
				}
			}
		}

		protected abstract void InitResourceBoundProperties(PropertyInfo[] propertyInfos);
	}
	public interface IResourceBindableExtender : IExtenderProvider, ISupportInitialize, IDisposable
	{
		string DefaultCulture
		{
			get;
		}

		bool ResourceBind
		{
			get;
			set;
		}

		string ResourceLocalPrefix
		{
			get;
			set;
		}

		string ResourceNamespace
		{
			get;
			set;
		}
	}
}
