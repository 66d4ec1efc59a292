namespace Minolin.DeviceConsole.UI
{
}
