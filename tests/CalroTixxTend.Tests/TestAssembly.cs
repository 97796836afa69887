using Xunit;

// The tests share one process-wide Mono registry, machine.config, environment and AppLog: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
