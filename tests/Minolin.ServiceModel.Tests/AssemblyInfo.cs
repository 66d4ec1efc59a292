using Xunit;

// Mono's WCF listeners are not safe to open from parallel tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
