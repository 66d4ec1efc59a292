/*
 * Acts both as a completion source for an IResultCommand and as an IResultCommand itself, tagged
 * with the WelnebexCMD it waits for. IsExpected compares a reply's Request, or a given command,
 * with that tag. RunContinuationsAsynchronously keeps awaiting code off the thread that completes
 * the task.
 */
using System.Threading.Tasks;

namespace Minolin.Sdk.Welnebex
{
    internal class TaskRequest : TaskCompletionSource<IResultCommand>, IResultCommand
    {
        public TaskRequest(WelnebexCMD Expected) : base(TaskCreationOptions.RunContinuationsAsynchronously)
        {
            Request = Expected;
            Temporary = null;
        }

        public WelnebexCMD Request { get; private set; }

        public bool IsExpected(IResultCommand resultCommand)
        {
            return Request == resultCommand.Request;
        }
        public bool IsExpected(WelnebexCMD Request)
        {
            return this.Request == Request;
        }

        public object Temporary {get;set;}

    }
}
