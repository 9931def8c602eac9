using Xunit;

// The engine stand-in and the editor manager are process-wide state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
