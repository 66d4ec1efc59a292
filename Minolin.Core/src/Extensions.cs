using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text.Json;

namespace Minolin.Core;

public static class Extensions
{
	public static object ChangeTypeTo(this object value, Type type) => ChangeTypeTo(value, type, CultureInfo.InvariantCulture);

	/// <summary>
	/// Converts a value to type: strings are parsed with the culture (enums by name or number,
	/// types with a TypeConverter through it), JSON elements are deserialized, other values go
	/// through Convert. Null or "" gives null for reference and nullable types, else the default.
	/// </summary>
	public static object ChangeTypeTo(this object value, Type type, CultureInfo culture)
	{
		var target = Nullable.GetUnderlyingType(type) ?? type;
		if (value == null || (value is string e && e.Length == 0 && target != typeof(string)))
			return type.IsValueType && target == type ? Activator.CreateInstance(type) : null;
		if (type.IsInstanceOfType(value))
			return value;
		if (value is JsonElement element)
			return element.ValueKind == JsonValueKind.String && target != typeof(string) ? ChangeTypeTo(element.GetString(), type, culture) : element.Deserialize(type);
		if (value is string s)
		{
			if (target.IsEnum)
				return Enum.Parse(target, s.Trim(), true);
			var converter = TypeDescriptor.GetConverter(target);
			if (converter.CanConvertFrom(typeof(string)))
				return converter.ConvertFromString(null, culture, s);
		}
		if (target.IsEnum)
			return Enum.ToObject(target, value);
		return Convert.ChangeType(value, target, culture);
	}

	/// <summary>
	/// ChangeTypeTo that answers false instead of throwing when the value does not convert.
	/// </summary>
	public static bool TryChangeTypeTo(this object value, Type type, CultureInfo culture, out object result)
	{
		try
		{
			result = ChangeTypeTo(value, type, culture);
			return true;
		}
		catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException or ArgumentException or NotSupportedException or JsonException)
		{
			result = null;
			return false;
		}
	}

	/// <summary>
	/// Removes every item that matches the predicate.
	/// </summary>
	public static int RemoveBy<T>(this List<T> list, Predicate<T> match) => list.RemoveAll(match);
}
