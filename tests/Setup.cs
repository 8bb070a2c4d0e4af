// The engine stand-in is one static world: tests run one after another, each on a fresh engine.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
