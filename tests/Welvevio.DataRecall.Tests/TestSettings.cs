using Xunit;

// The program's Application is one static instance with its own registry settings and folders,
// so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
