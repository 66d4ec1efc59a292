using System;
using System.IO;

namespace Minolin.Core;

/// <summary>
/// Appends log lines to "&lt;name&gt;.log" in the application folder.
/// </summary>
public class FileLogger : LoggerBase
{
	private readonly string prvFile;

	public FileLogger(LoggingLevel level, bool enableLogging, string name) : base(level, enableLogging)
	{
		prvFile = Path.Combine(AppContext.BaseDirectory, name + ".log");
	}

	public string FilePath => prvFile;

	public override void LogAvailable(string log, bool hasMore)
	{
		lock (prvFile)
			File.AppendAllText(prvFile, log + Environment.NewLine);
	}
}
