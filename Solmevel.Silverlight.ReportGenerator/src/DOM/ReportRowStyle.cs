using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// Report row style class.
  /// </summary>
  [XmlSerializable(Name = "rowstyle")]
  public class ReportRowStyle : ReportEntity
  {
    /// <summary>
    /// Initialize a new instance of ReportRowStyle class.
    /// </summary>
    /// <param name="root">Sets the Root property with instnace.</param>
    public ReportRowStyle(Report root)
      : base(root)
    {
    }

    /// <summary>
    /// Gets and sets rows background.
    /// </summary>
    [XmlAttribute(Name = "background")]
    public string BackColor { get; set; }

    /// <summary>
    /// Gets and sets rows foreground.
    /// </summary>
    [XmlAttribute(Name = "foreground")]
    public string ForeColor { get; set; }

    /// <summary>
    /// Gets and sets rows offset.
    /// </summary>
    [XmlAttribute(Name = "offset")]
    public uint Offset { get; set; }
  }

  /// <summary>
  /// Repotr row style collection.
  /// </summary>
  [XmlSerializable(Name = "rowstyles", ItemElementName = "rowstyle")]
  public class ReportRowStyleCollection : ReportEntityCollection<ReportRowStyle>
  {
    /// <summary>
    /// Initialize a new instance of ReportRowStyleCollection class.
    /// </summary>
    /// <param name="root">Root reference instance.</param>
    public ReportRowStyleCollection(Report root)
      : base(root)
    {
    }

    /// <summary>
    /// Gets and sets background.
    /// </summary>
    [XmlAttribute(Name = "background")]
    public string BackColor { get; set; }

    /// <summary>
    /// Gets and sets foreground.
    /// </summary>
    [XmlAttribute(Name = "foreground")]
    public string ForeColor { get; set; }

    /// <summary>
    /// Gets and sets rows coefficient
    /// </summary>
    [XmlAttribute(Name = "coefficient")]
    public uint Coefficient { get; set; }
  }
}
