using Xunit;

// Mono's WCF listeners are not safe to open from parallel tests, and the service keeps its
// traffic queue and progress list per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
