/*
 * Two immutable holders whose constructors reject null reference arguments. ApiInfo pairs a
 * string-keyed map of ApiMethodInfo entries with the object they belong to. DescriptorItem keeps a
 * culture name, a code page and a description.
 */
using System;
using System.Collections.Generic;
using Minolin.MicroService.ServiceModel.Classes;

namespace Minolin.MicroService.ServiceModel
{
	internal sealed class ApiInfo
	{
		public ApiInfo(Dictionary<string, ApiMethodInfo> methods, object instance)
		{
			Methods = methods ?? throw new ArgumentNullException(nameof(methods));
			Instance = instance ?? throw new ArgumentNullException(nameof(instance));
		}

		public Dictionary<string, ApiMethodInfo> Methods { get; }

		public object Instance { get; }
	}

	public class DescriptorItem
	{
		public DescriptorItem(string culture, ushort codePage, string description)
		{
			Culture = culture ?? throw new ArgumentNullException(nameof(culture));
			// Any ushort is accepted as the code page; only the two strings are checked.
			CodePage = codePage;
			Description = description ?? throw new ArgumentNullException(nameof(description));
		}

		public string Culture { get; }

		public ushort CodePage { get; }

		public string Description { get; }
	}
}
