using System;
using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// Report formatter class.
  /// </summary>
  [XmlSerializable(Name = "formatter")]
  public class ReportFormatter : ReportEntity
  {
    /// <summary>
    /// Initialize a new instance of ReportFormatter class.
    /// </summary>
    /// <param name="root">Sets the Root property with instnace.</param>
    public ReportFormatter(Report root)
      : base(root)
    {
    }

    /// <summary>
    /// Formatter object type, implementing ICustomFormatter.
    /// </summary>
    [TypeAttribute(Name = "type")]
    public Type Type { get; set; }

    /// <summary>
    /// Gets and sets formatter ID for reference.
    /// </summary>
    [XmlAttribute(Name = "id")]
    public byte ID { get; set; }

    /// <summary>
    /// Creates a formatter instance from Type property.
    /// </summary>
    /// <returns>Formatter instance.</returns>
    /// <exception cref="System.InvalidOperationException">
    /// Type, has not default ctor or doesn't implement ICustomFormatter.
    /// </exception>
    internal System.ICustomFormatter CreateFormatterInstance()
    {
      // Checked first so a type of the wrong kind reports the interface error rather than the
      // constructor error.
      if (!typeof(System.ICustomFormatter).IsAssignableFrom(Type))
      {
        throw new InvalidOperationException("Formatter type '" + Type.AssemblyQualifiedName + "' must implement the ICustomFormatter interface.");
      }

      // EmptyTypes selects the public parameterless constructor only; a non-public one yields null
      // here.
      System.Reflection.ConstructorInfo ctor = this.Type.GetConstructor(Type.EmptyTypes);
      if (ctor == null)
      {
        throw new InvalidOperationException("Formatter type '" + Type.AssemblyQualifiedName + "' has not default cnstructor.");
      }
      // Every call builds a new formatter; no instance is cached.
      return (System.ICustomFormatter)ctor.Invoke(null);
    }
  }
}
