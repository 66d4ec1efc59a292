using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// Report block content class.
  /// </summary>
  [XmlSerializable(Name = "content")]
  public class ReportBlockContent : ReportEntity
  {
    /// <summary>
    /// Initialize a new instance of ReportBlockContent class.
    /// </summary>
    /// <param name="root">Sets the Root property with instnace.</param>
    public ReportBlockContent(Report root)
      : base(root)
    {
    }

    /// <summary>
    /// Gets and sets content vertical align.
    /// </summary>
    [XmlAttribute(Name = "verticalalign")]
    public VerticalAlign? VerticalAlign { get; set; }

    /// <summary>
    /// Gets and sets content horizonal align.
    /// </summary>
    [XmlAttribute(Name = "horizontalalign")]
    public HorizontalAlign? HorizontalAlign { get; set; }

    /// <summary>
    /// Gets and sets content type.
    /// </summary>
    [XmlAttribute(Name = "contenttype")]
    public ContentType ContentType { get; set; }

    /// <summary>
    /// Gets and sets content binding target file or parameter ID, it just works when ContentType is DataBound or parameter.
    /// </summary>
    [XmlAttribute(Name = "targetid")]
    public byte? TargetID { get; set; }

    /// <summary>
    /// Gets and sets function type, it just works when ContentType is Function.
    /// </summary>
    [XmlAttribute(Name = "function")]
    public FunctionType? Function { get; set; }

    /// <summary>
    /// Gets and sets formatter ID, it just works when ContentType is Function or Aggregate.
    /// </summary>
    [XmlAttribute(Name = "formatterid")]
    public byte? FormatterID { get; set; }

    /// <summary>
    /// Gets and sets source file loading orientation, it just works when ContentType is DataBound.
    /// </summary>
    [XmlAttribute(Name = "orientation")]
    public ushort? Orientation { get; set; }

    /// <summary>
    /// Gets and sets content formatting .
    /// </summary>
    [XmlAttribute(Name = "formatting")]
    public string Formatting { get; set; }

    /// <summary>
    /// Gets and sets the custom function ID, it just works when ContentType is Function and Function is Custom.
    /// </summary>
    [XmlAttribute(Name = "customfunctionid")]
    public byte? CustomFunctionID { get; set; }

    /// <summary>
    /// Gets and sets text wrapping option.
    /// </summary>
    [XmlAttribute(Name = "textwrapping")]
    public bool? TextWrapping { get; set; }

    /// <summary>
    /// Gets and sets content.
    /// </summary>
    [XmlElementContent()]
    public string Content { get; set; }
  }
}
