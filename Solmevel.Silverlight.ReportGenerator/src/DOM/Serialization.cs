using System;
using Solmevel.Silverlight.Serialization;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// Use this attribute to select a formatter for Report Type.
  /// </summary>
  public class TypeAttributeAttribute : XmlAttributeAttribute
  {
    /// <summary>
    /// Gets and sets formatter class type.
    /// </summary>
    public override Type FormatterParser
    {
      // The setter throws so every property marked with this attribute is always parsed and
      // written by TypeFormatterParser.
      get { return typeof(TypeFormatterParser); }
      set { throw new NotSupportedException(); }
    }
  }

  /// <summary>
  /// The formatter parser for type serialization.
  /// </summary>
  public class TypeFormatterParser : ICustomFormatterParser, System.ICustomFormatter
  {
    /// <summary>
    /// Parses the format.
    /// </summary>
    /// <param name="format">The format string.</param>
    /// <param name="arg">The parsing argument.</param>
    /// <param name="formatProvider">The format provider.</param>
    /// <returns></returns>
    /// <exception cref="System.FormatException">
    /// Can not create Type:  '{0}'.
    /// or
    /// Type '{0}' not found
    /// </exception>
    public object Parse(string format, string arg, IFormatProvider formatProvider)
    {
      Type typ = null;
      try
      {
        // GetType returns null for a name it cannot resolve and throws for a null or malformed
        // one; a name without an assembly resolves only against the calling assembly and mscorlib.
        typ = Type.GetType(arg);
      }
      catch (Exception ex)
      {
        if (arg == null) arg = "NULL";
        throw new FormatException("Can not create Type: '" + arg + "'.", ex);
      }
      if (typ == null)
        throw new FormatException("Type '" + arg + "' not found");
      return typ;
    }

    /// <summary>
    /// Currently not supported.
    /// </summary>
    /// <param name="format">The format.</param>
    /// <param name="arg">The arg.</param>
    /// <param name="formatProvider">The format provider.</param>
    /// <param name="instance">The instance.</param>
    /// <returns></returns>
    public bool TryParse(string format, string arg, IFormatProvider formatProvider, out object instance)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Formats the specified format.
    /// </summary>
    /// <param name="format">The format string.</param>
    /// <param name="arg">The formatting argument.</param>
    /// <param name="formatProvider">The format provider.</param>
    /// <returns></returns>
    public string Format(string format, object arg, IFormatProvider formatProvider)
    {
      if (arg == null) throw new ArgumentNullException();
      else if (arg is Type)
      {
        // "s" writes FullName without the assembly, which Parse can read back only for types found
        // by that same search; any other format writes the assembly-qualified name.
        if (format == "s")
        {
          return ((Type)arg).FullName;
        }
        else return ((Type)arg).AssemblyQualifiedName;
      }
      else throw new InvalidOperationException("Invalid arg Type.");
    }
  }
}
