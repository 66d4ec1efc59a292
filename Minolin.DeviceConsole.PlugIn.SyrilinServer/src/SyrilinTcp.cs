/*
 * Registers the TCP device plug-in with a Port parameter; the connection work comes from
 * SyrilinTcpBase, and this class adds its resource-bound description and a firmware check.
 */
namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
	using Solmevel.PlugInManagement;
	using Service.PlugIn;

	[PlugIn("SyrilinTCP")]
	[PlugInParameter("Port", typeof(ushort), "Port")]
	[PluginID("3hLLTY9aBQN5stpKqD/5WXslORzRn9TDJPRVKMm4zY1cBjy8RNWOEFKganIjs8SJA5yR4K/JFQRvdh7ikzAJ3gYf3sbrNGcOxSsOGg9+xtREOf+OgyXgQCpfwYiF4hS6nOhbbY3dXVxSa6BFkzEVqw==")]
	public sealed class SyrilinTcp : SyrilinTcpBase
	{
		[ResourceBound("Syrilin TCP")]
		string prvDescription = "";
		public override string Description => prvDescription;

		public override bool IsCorrectFirmware(System.Version version)
		{
			// For example, 5.3 and 5.9 pass, while 5.2 and 6.0 fail.
			return version.Major == 5 && version.Minor >= 3;
		}
	}
}
