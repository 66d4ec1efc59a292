using System;
using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// Report field class.
  /// </summary>
  [XmlSerializable(Name = "field")]
  public class ReportField : ReportEntity
  {
    /// <summary>
    /// Initialize a new instance of ReportField class.
    /// </summary>
    /// <param name="root">Sets the Root property with instnace.</param>
    public ReportField(Report root)
      : base(root)
    {
    }
    /// <summary>
    /// Gets and sets field data type.
    /// </summary>
    [TypeAttribute(Name = "type")]
    public Type Type { get; set; }

    /// <summary>
    /// Gets and sets field name.
    /// A sigle space " " will be repaced with underlined "_" when parsing file.
    /// </summary>
    [XmlAttribute(Name = "name")]
    public string Name { get; set; }

    /// <summary>
    /// Gets and sets field ID for reference, if generate fields from database it will be the column index.
    /// </summary>
    [XmlAttribute(Name = "id")]
    public byte ID { get; set; }
  }
}
