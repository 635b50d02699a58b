using Xunit;

// The engine stand-in and the game's singletons are static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
