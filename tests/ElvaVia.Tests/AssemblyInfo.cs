using Xunit;

// The library keeps its devices, selection and log in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
