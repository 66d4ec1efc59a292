using Xunit;

// LocalSetting keeps one file beside the program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
