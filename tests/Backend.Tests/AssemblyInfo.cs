using Xunit;

// DataAccessBase keeps one static connection: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
