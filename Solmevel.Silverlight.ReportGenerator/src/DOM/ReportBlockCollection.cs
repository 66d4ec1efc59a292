using System;
using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// Report blocks collcetion class.
  /// </summary>
  [XmlSerializable(Name = "blocks", ItemElementName = "block")]
  public class ReportBlockCollection : ReportEntityCollection<ReportBlock>
  {
    /// <summary>
    /// Initialize a new instance of ReportBlockCollection class.
    /// </summary>
    /// <param name="root">Sets the Root property with instnace.</param>
    /// <param name="section">Section of blocks collection.</param>
    public ReportBlockCollection(Report root, ReportSection section)
      : base(root)
    {
      // Kept so that blocks created while reading this collection belong to the same section.
      prvSection = section;
    }

    /// <summary>
    /// Creates a new instance of the object for the specified type with the default constructor.
    /// </summary>
    /// <param name="type">The Type object for creating a new instance of that type.</param>
    /// <returns>A reference to the newly created object.</returns>
    public override object CreateInstance(Type type)
    {
      // Blocks need the section as well as the root, so they are built here; every other type goes
      // to the base factory.
      if (type == typeof(ReportBlock))
      {
        return new ReportBlock(Root, prvSection);
      }
      return base.CreateInstance(type);
    }

    /// <summary>
    /// Section of blocks collection.
    /// </summary>
    private ReportSection prvSection;
  }
}
