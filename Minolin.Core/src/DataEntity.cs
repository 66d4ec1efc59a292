/*
 * Keeps property values in a per-instance dictionary keyed by name, while a per-type cache of
 * public read-write, non-indexed properties backs the name indexer and enumeration. Subclass
 * setters call SetValue, which raises PropertyChanging first so a handler can cancel or replace
 * the value, then stores it and raises PropertyChanged.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Minolin.Core;

/// <summary>
/// An object whose properties keep their values in a store keyed by property name, raising
/// PropertyChanging (which a handler may cancel or alter) and PropertyChanged. Enumerating it gives
/// the property names; the indexer reads and writes a property by name, converting the value.
/// </summary>
public abstract class DataEntity : INotifyPropertyChanged, IEnumerable<string>
{
	/// <summary>
	/// Shared by all instances and threads, so each concrete type is reflected once.
	/// </summary>
	private static readonly ConcurrentDictionary<Type, Dictionary<string, PropertyInfo>> prvProperties = new();
	private readonly Dictionary<string, object> prvValues = new();

	public event PropertyChangedEventHandler PropertyChanged;

	public event PropertyChangingEventHandler PropertyChanging;

	public Dictionary<string, PropertyInfo> GetProperties() =>
		prvProperties.GetOrAdd(GetType(), t => t.GetProperties(BindingFlags.Instance | BindingFlags.Public)
			.Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
			.ToDictionary(p => p.Name));

	public object this[string propertyName]
	{
		get => GetProperties()[propertyName].GetValue(this);
		set
		{
			var property = GetProperties()[propertyName];
			// ChangeTypeTo is an extension method, so a null value still converts: it gives null,
			// or default for a non-nullable value type.
			property.SetValue(this, value.ChangeTypeTo(property.PropertyType));
		}
	}

	/// <summary>
	/// A missing key and a stored value of another type both give default(T).
	/// </summary>
	protected T GetValue<T>([CallerMemberName] string propertyName = null) =>
		prvValues.TryGetValue(propertyName, out var value) && value is T t ? t : default;

	protected void SetValue<T>(T value, [CallerMemberName] string propertyName = null)
	{
		object newValue = value;
		if (PropertyChanging != null)
		{
			var args = new PropertyChangingEventArgs(propertyName, value, typeof(T));
			PropertyChanging(this, args);
			if (args.Cancel)
				return;
			newValue = args.Value;
		}
		// Compared after PropertyChanging, so a handler that turns the value into the stored one
		// suppresses PropertyChanged. The first set of a name always stores and raises it, even
		// for default.
		if (prvValues.TryGetValue(propertyName, out var old) && Equals(old, newValue))
			return;
		prvValues[propertyName] = newValue;
		OnPropertyChanged(propertyName);
	}

	protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

	protected virtual DataEntity CreateInstance() => (DataEntity)Activator.CreateInstance(GetType(), true);

	public IEnumerator<string> GetEnumerator() => GetProperties().Keys.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
