// The versioned service namespace that IClientSocket imports; the types of this version of the
// contract live in Minolin.DeviceConsole.ClientSocket.
namespace Minolin.DeviceConsole.Socket.Service.V10
{
}
