using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// Report embeded font class.
  /// </summary>
  [XmlSerializable(Name = "embededfont")]
  public class ReportEmbededFont : ReportEntity
  {
    /// <summary>
    /// Initialize a new instance of ReportEmbededFont class.
    /// </summary>
    /// <param name="root">Sets the Root property with instnace.</param>
    public ReportEmbededFont(Report root)
      : base(root)
    {
    }

    /// <summary>
    /// Gets and sets embeded font ID for reference.
    /// </summary>
    [XmlAttribute(Name = "id")]
    public byte ID { get; set; }

    /// <summary>
    /// Gets and sets embeded file content.
    /// </summary>
    [XmlBase64ElementContent()]
    public byte[] Content { get; set; }
  }
}
