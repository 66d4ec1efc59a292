/*
 * One validation message, shown as title and description in the error list.
 */
namespace Minolin.DeviceConsole.Service
{
    public class ErrorItem
    {
        public string Title { get; set; }

        public string Description { get; set; }
    }
}
