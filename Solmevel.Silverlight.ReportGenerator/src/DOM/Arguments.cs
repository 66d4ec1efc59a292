using System;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// General proposed enumeration.
  /// </summary>
  public enum SourceType
  {
    /// <summary>
    /// Local source type, the source will be located on local device.
    /// </summary>
    Local,
    /// <summary>
    /// Remote source type, the source will be located on remote server.
    /// </summary>
    Remote,
    /// <summary>
    /// Embeded source type, the source will be embeded in report file.
    /// </summary>
    Embeded
  }

  /// <summary>
  /// Table border styles.
  /// </summary>
  public enum BorderStyle
  {
    /// <summary>
    /// No borders.
    /// </summary>
    None,
    /// <summary>
    /// Solid border.
    /// </summary>
    Solid,
    /// <summary>
    /// Dashed border.
    /// </summary>
    Dash,
    /// <summary>
    /// Dotted border.
    /// </summary>
    Dot,
    /// <summary>
    /// Dashes and dots border.
    /// </summary>
    DashDot,
    /// <summary>
    /// Double border.
    /// </summary>
    Double
  }

  /// <summary>
  /// Image draw styles.
  /// </summary>
  public enum ImageDrawStyle
  {
    /// <summary>
    /// Non-stretched image draw style.
    /// </summary>
    None,
    /// <summary>
    /// Stretched image draw style.
    /// </summary>
    Stretch,
    /// <summary>
    /// Zoomed image draw style.
    /// </summary>
    Zoom,
    /// <summary>
    /// Image tiles draw style.
    /// </summary>
    Tile
  }

  /// <summary>
  /// Image positions.
  /// </summary>
  public enum ImagePosition
  {
    /// <summary>
    /// Top left image position.
    /// </summary>
    TopLeft,
    /// <summary>
    /// Top center image position.
    /// </summary>
    TopCenter,
    /// <summary>
    /// Top right image position.
    /// </summary>
    TopRight,
    /// <summary>
    /// Middle left image position.
    /// </summary>
    MiddleLeft,
    /// <summary>
    /// Middle center image position.
    /// </summary>
    MiddleCenter,
    /// <summary>
    /// Middle right image position.
    /// </summary>
    MiddleRight,
    /// <summary>
    /// Bottom left image position.
    /// </summary>
    BottomLeft,
    /// <summary>
    /// Bottom center image position.
    /// </summary>
    BottomCenter,
    /// <summary>
    /// Bottom right image position.
    /// </summary>
    BottomRight
  }

  /// <summary>
  /// Vertical align positions.
  /// </summary>
  public enum VerticalAlign
  {
    /// <summary>
    /// Top vertical align position.
    /// </summary>
    Top,
    /// <summary>
    /// Middle vertical align position.
    /// </summary>
    Middle,
    /// <summary>
    /// Bottom vertical align position.
    /// </summary>
    Bottom
  }

  /// <summary>
  /// Horizontal align positions.
  /// </summary>
  public enum HorizontalAlign
  {
    /// <summary>
    /// Left horizonal align position.
    /// </summary>
    Left,
    /// <summary>
    /// Center horizonal align position.
    /// </summary>
    Center,
    /// <summary>
    /// Right horizonal align position.
    /// </summary>
    Right,
    /// <summary>
    /// Justify horizonal align position.
    /// </summary>
    Justify
  }

  /// <summary>
  /// Report content types.
  /// </summary>
  public enum ContentType
  {
    /// <summary>
    /// The content will be readed from report file content.
    /// </summary>
    Embeded,

    /// <summary>
    /// The content will be binded to a database.
    /// </summary>
    DataBound,

    /// <summary>
    /// The content is a pre-defined function.
    /// </summary>
    Function,

    /// <summary>
    /// The content will be binded to a paramter, some functions will use parameter as arguments.
    /// </summary>
    Parameter,

    /// <summary>
    /// The content is an aggregation function, a pre-build function, inforporate to a formatter object to format result.
    /// </summary>
    Aggregate
  }

  /// <summary>
  /// Pre-defined functions.
  /// </summary>
  public enum FunctionType
  {
    /// <summary>
    /// Current date function.
    /// </summary>
    Date,

    /// <summary>
    /// Current time function.
    /// </summary>
    Time,

    /// <summary>
    /// Current date and time function.
    /// </summary>
    DateTime,

    /// <summary>
    /// Current user name function.
    /// </summary>
    UserName,

    /// <summary>
    /// Current machin name function.
    /// </summary>
    MachinName,

    /// <summary>
    /// Current machin IPv4 function.
    /// </summary>
    MachinIPv4,

    /// <summary>
    /// Current machin IPv6 function.
    /// </summary>
    MachinIPv6,

    /// <summary>
    /// Current operating system name function.
    /// </summary>
    OsName,

    /// <summary>
    /// Current operating system version function.
    /// </summary>
    OsVertion,

    /// <summary>
    /// Current operating system user agent function.
    /// </summary>
    UserAgent,

    /// <summary>
    /// Reporter runtime version function.
    /// </summary>
    RgVertion,

    /// <summary>
    /// Current page row count function.
    /// </summary>
    RowCount,

    /// <summary>
    /// Current page count function.
    /// </summary>
    PageCount,

    /// <summary>
    /// Total processed rows count function.
    /// </summary>
    TotalRows,

    /// <summary>
    /// Total pages count function.
    /// </summary>
    TotalPages,

    /// <summary>
    /// Custom function. 
    /// </summary>
    Custom,

    /// <summary>
    /// Sum of current column values aggregation function.
    /// </summary>
    Sum,

    /// <summary>
    /// Average of current column values aggregation function.
    /// </summary>
    Average,

    /// <summary>
    /// Count of current column values aggregation function.
    /// </summary>
    Count,

    /// <summary>
    /// Minimum of current column values aggregation function.
    /// </summary>
    Min,

    /// <summary>
    /// Maximum of current column values aggregation function.
    /// </summary>
    Max
  }
}
