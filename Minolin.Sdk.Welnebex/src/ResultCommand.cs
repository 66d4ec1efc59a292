/*
 * Pairs a result of type T with the WelnebexCMD request it answers, and both are read-only once
 * set.
 */
namespace Minolin.Sdk.Welnebex
{
    internal class ResultCommand<T> : IResultCommand<T>
    {

        public ResultCommand(T result ,WelnebexCMD welnebexCMD)
        {
            Result = result;
            Request = welnebexCMD;
        }
        public T Result { get; }

        public WelnebexCMD Request { get; }
    }
}
