using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// Report serializable class.
  /// </summary>
  [XmlSerializable(Name = "backgroundimage")]
  public class ReportImage : ReportEntity
  {
    /// <summary>
    /// Initialize a new instance of ReportImage class.
    /// </summary>
    /// <param name="root">Sets the Root property with instnace.</param>
    public ReportImage(Report root)
      : base(root)
    {
    }
    /// <summary>
    /// Gets and sets draw style.
    /// </summary>
    [XmlAttribute(Name = "style")]
    public ImageDrawStyle? Style { get; set; }

    /// <summary>
    /// Gets and sets draw position, it just works when image draw style is None.
    /// </summary>
    [XmlAttribute(Name = "position")]
    public ImagePosition? Position { get; set; }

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
    /// Gets and sets image content.
    /// </summary>
    [XmlBase64ElementContent]
    public byte[] Content { get; set; }
  }
}
