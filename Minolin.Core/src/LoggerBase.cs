using System;
using System.Runtime.CompilerServices;

namespace Minolin.Core;

/// <summary>
/// Filters and formats log lines; a subclass decides where a line goes through LogAvailable.
/// A line is written when logging is enabled and its level is at least the logger's level.
/// </summary>
public abstract class LoggerBase
{
	protected LoggerBase(LoggingLevel level, bool enableLogging)
	{
		Level = level;
		EnableLogging = enableLogging;
	}

	public LoggingLevel Level { get; set; }

	public bool EnableLogging { get; set; }

	/// <summary>
	/// Logs at the logger's own level, so the line passes its filter.
	/// </summary>
	public void AddLog(string message) => AddLog(message, null, Level);

	public void AddLog(string message, LoggingLevel level) => AddLog(message, null, level);

	public void AddLog(string message, Exception exception) => AddLog(message, exception, LoggingLevel.Error);

	public void AddLog(string message, Exception exception, LoggingLevel level)
	{
		if (!EnableLogging || level < Level)
			return;
		var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}";
		if (exception != null)
			line += Environment.NewLine + exception;
		LogAvailable(line, false);
	}

	/// <summary>
	/// Receives each formatted line; hasMore tells that further lines follow at once.
	/// </summary>
	public abstract void LogAvailable(string log, bool hasMore);
}
