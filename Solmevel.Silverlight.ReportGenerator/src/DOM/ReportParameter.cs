using System;
using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// Report parameter class.
  /// </summary>
  [XmlSerializable(Name = "parameter")]
  public class ReportParameter : ReportEntity
  {
    /// <summary>
    /// Initialize a new instance of ReportParameter class.
    /// </summary>
    /// <param name="root">Sets the Root property with instnace.</param>
    public ReportParameter(Report root)
      : base(root)
    {
    }

    /// <summary>
    /// Gets and sets parameter data type.
    /// </summary>
    [TypeAttribute(Name = "type")]
    public Type Type { get; set; }

    /// <summary>
    /// Gets and sets parameter name.
    /// </summary>
    [XmlAttribute(Name = "name")]
    public string Name { get; set; }

    /// <summary>
    /// Gets and sets parameter ID for reference.
    /// </summary>
    [XmlAttribute(Name = "id")]
    public byte ID { get; set; }
  }
}
