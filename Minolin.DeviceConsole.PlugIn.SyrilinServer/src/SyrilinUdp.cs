/*
 * Registers the UDP device plug-in on the base default port and accepts firmware 5.3 or later
 * within major version 5.
 */
namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
	using Solmevel.PlugInManagement;
	using Service.PlugIn;
	using VelteVia;

	[PlugIn("SyrilinUDP")]
	[PluginID("3hLLTY9aBQN5stpKqD/5WXslORzRn9TDJPRVKMm4zY1cBjy8RNWOENYUF5GGXniNA5yR4K/JFQRvdh7ikzAJ3gYf3sbrNGcOxSsOGg9+xtREOf+OgyXgQCpfwYiF4hS6nOhbbY3dXVxSa6BFkzEVqw==")]
	public sealed class SyrilinUdp : SyrilinUdpBase
	{
		[ResourceBound("Syrilin UDP")]
		string prvDescription = "";
		public override string Description => prvDescription;
		public override ushort PortConnection => base.PortConnection;
		public override bool IsCorrectFirmware(System.Version version)
		{
			// Logs the version seen on each check before deciding.
			SendMessage($"Show version Major: {version.Major} Minor: {version.Minor}", MessageType.Error);
			return version.Major == 5 && version.Minor >= 3;
		}
	}
}
