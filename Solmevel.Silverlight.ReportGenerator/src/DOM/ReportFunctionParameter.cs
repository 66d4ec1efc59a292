using System;
using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// Report function class.
  /// </summary>
  [XmlSerializable(Name = "customfunction", ItemElementName = "parameter")]
  public class ReportCustomFunction : ReportEntityCollection<ReportFunctionParameter>
  {
    /// <summary>
    /// Initialize a new instance of ReportCustomFunction class.
    /// </summary>
    /// <param name="root">Sets the Root property with instnace.</param>
    public ReportCustomFunction(Report root)
      : base(root)
    {
    }

    /// <summary>
    /// Gets and sets the function class type.
    /// </summary>
    [TypeAttribute(Name = "type")]
    public Type Type { get; set; }

    /// <summary>
    /// Gets and sets function method name.
    /// </summary>
    [XmlAttribute(Name = "methodname")]
    public string MethodName { get; set; }

    /// <summary>
    /// Gets and sets the ID for reference to this function, special for the CustomFunctionID field in ReportContent class.
    /// </summary>
    [XmlAttribute(Name = "id")]
    public byte ID { get; set; }
  }

  /// <summary>
  /// Report function parameter class.
  /// </summary>
  [XmlSerializable(Name = "parameter")]
  public class ReportFunctionParameter : ReportEntity
  {
    /// <summary>
    /// Initialize a new instance of ReportFunctionParameter class.
    /// </summary>
    /// <param name="root">Sets the Root property with instnace.</param>
    public ReportFunctionParameter(Report root)
      : base(root)
    {
    }

    /// <summary>
    /// Gets and sets the parameter name.
    /// </summary>
    [XmlAttribute(Name = "name")]
    public string Name { get; set; }

    /// <summary>
    /// Gets and sets the content binding target file.
    /// </summary>
    [XmlAttribute(Name = "targetid")]
    public byte TargetID { get; set; }

    /// <summary>
    /// Gets and sets content type.
    /// </summary>
    [XmlAttribute(Name = "contenttype")]
    public ContentType ContentType { get; set; }

    /// <summary>
    /// Gets and sets parameter data type, it just works when ContentType is Parameter.
    /// </summary>
    [TypeAttribute(Name = "type")]
    public Type Type { get; set; }

    /// <summary>
    /// Gets and sets function type, it just works when ContentType is Function.
    /// </summary>
    [XmlAttribute(Name = "function")]
    public FunctionType? Function { get; set; }

    /// <summary>
    /// Gets and sets content.
    /// </summary>
    [XmlElementContent()]
    public string Content { get; set; }
  }
}
