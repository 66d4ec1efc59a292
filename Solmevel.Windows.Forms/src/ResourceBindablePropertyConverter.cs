/*
 * A designer type converter that offers the property names of a resource class as standard values
 * for extender properties. Each method finds the owning IResourceBindableExtender through the
 * designer's reference service. When the display name splits into three space-separated words, it
 * looks up the third word by name. Otherwise the first two methods use the only reference of the
 * component type, if exactly one exists. Values are offered only when that extender has
 * ResourceBind set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
namespace Solmevel.Windows.Forms
{
	public class ResourceBindablePropertyConverter : TypeConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			if (context != null && context.GetService(typeof(IReferenceService)) is IReferenceService referenceService)
			{
				IResourceBindableExtender resourceBindableExtender = null;
				// For example, "Key on extender1" gives three words, and array[2] is "extender1".
				string[] array = context.PropertyDescriptor.DisplayName.Split(new char[]
				{
					' '
				});
				if (array.Length == 3)
				{
					resourceBindableExtender = (referenceService.GetReference(array[2]) as IResourceBindableExtender);
				}
				else
				{
					// If there are zero or several references, the extender stays null and the
					// method returns false.
					object[] references = referenceService.GetReferences(context.PropertyDescriptor.ComponentType);
					if (references.Length == 1)
					{
						resourceBindableExtender = (references[0] as IResourceBindableExtender);
					}
				}
				if (resourceBindableExtender != null)
				{
					return resourceBindableExtender.ResourceBind;
				}
			}
			return false;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			TypeConverter.StandardValuesCollection standardValuesCollection = null;
			if (context != null)
			{
				IReferenceService referenceService;
				ITypeResolutionService typeResolutionService;
				// Both services are required. If either is missing, the result is an empty
				// collection.
				if ((referenceService = (context.GetService(typeof(IReferenceService)) as IReferenceService)) != null && (typeResolutionService = (context.GetService(typeof(ITypeResolutionService)) as ITypeResolutionService)) != null)
				{
					IResourceBindableExtender resourceBindableExtender = null;
					string[] array = context.PropertyDescriptor.DisplayName.Split(new char[]
					{
						' '
					});
					if (array.Length == 3)
					{
						resourceBindableExtender = (referenceService.GetReference(array[2]) as IResourceBindableExtender);
					}
					else
					{
						object[] references = referenceService.GetReferences(context.PropertyDescriptor.ComponentType);
						if (references.Length == 1)
						{
							resourceBindableExtender = (references[0] as IResourceBindableExtender);
						}
					}
					if (resourceBindableExtender != null)
					{
						// Unlike EndInit, this uses only the DefaultCulture class and a name
						// without an assembly part, resolved through the designer's type service.
						Type type = typeResolutionService.GetType(resourceBindableExtender.ResourceNamespace + "." + resourceBindableExtender.ResourceLocalPrefix + resourceBindableExtender.DefaultCulture);
						if (type != null)
						{
							PropertyInfo[] properties = type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
							// Drops ResourceManager and Culture and sorts the rest by name. For
							// example, Title, Culture, Cancel and ResourceManager give Cancel,
							// Title.
							standardValuesCollection = new TypeConverter.StandardValuesCollection(properties.Where((PropertyInfo m) => m.Name != "ResourceManager" && m.Name != "Culture").Select((PropertyInfo n) => n.Name).OrderBy((string n) => n).ToList<string>());
						}
					}
				}
				if (standardValuesCollection == null)
				{
					// An empty list is returned instead of null whenever a context exists. A null
					// context still gives null.
					standardValuesCollection = new TypeConverter.StandardValuesCollection(new string[0]);
				}
			}
			return standardValuesCollection;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			bool flag = false;
			if (context != null && context.GetService(typeof(IReferenceService)) is IReferenceService referenceService)
			{
				string[] array = context.PropertyDescriptor.DisplayName.Split(new char[]
				{
					' '
				});
				// Only three-word display names are checked here, with no fallback to the single
				// reference.
				if (array.Length == 3 && referenceService.GetReference(array[2]) is IResourceBindableExtender resourceBindableExtender)
				{
					flag = resourceBindableExtender.ResourceBind;
				}
			}
			// While binding is on, string conversion is left to the base class.
			return (sourceType == typeof(string) && !flag) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Null and strings pass through unchanged. Any other value goes to the base converter.
			if (value == null || value is string)
			{
				return value;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
