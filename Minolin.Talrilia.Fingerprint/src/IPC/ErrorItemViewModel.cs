/*
 * Holds one error as a short title and a description.
 */
namespace Minolin.Talrilia.Fingerprint.IPC
{
    public class ErrorItemViewModel
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
