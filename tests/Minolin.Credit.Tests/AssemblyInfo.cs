using Xunit;

// Mono's WCF listeners are not safe to open from parallel tests, and the Syrilin reader keeps one
// shared listener for the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
