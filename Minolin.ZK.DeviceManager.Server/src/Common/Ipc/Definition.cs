namespace Minolin.ZK.DeviceManager.Server.Common.Ipc
{
	/// <summary>
	/// The data contract namespace that every IPC type shares.
	/// </summary>
	public static class Definition
	{
		public const string Namespace = "http://www.vendor.example/zk/Server/definition";
	}
}
