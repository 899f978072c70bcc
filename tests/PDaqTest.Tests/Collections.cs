using Xunit;

// Windows Forms and the host's singletons are shared: the UI tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
