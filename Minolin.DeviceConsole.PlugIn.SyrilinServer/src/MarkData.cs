/*
 * Plain data holder pairing a mark flag with online state, an optional traffic flag and a progress
 * reporter.
 */
namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
	using System;
	using Service.PlugIn;

	public class MarkData
	{
		public long? UNIC { get; set; }
		public bool Marked { get; set; }
		public bool IsOnline { get; set; }
		public bool? LastTraffic { get; set; }
		public IProgressReport Progress { get; set; }
	}
}
