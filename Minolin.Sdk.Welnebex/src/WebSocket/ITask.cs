/*
 * Awaiter contract: await checks IsCompleted, registers OnCompleted, then calls GetResult.
 */
using System.Runtime.CompilerServices;

namespace Minolin.Sdk.Welnebex.WebSocket
{
    interface ITask<T> : INotifyCompletion
    {
        T GetResult();
        bool IsCompleted { get; }
    }
}
