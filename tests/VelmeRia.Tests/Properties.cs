// The tests share one started site and database: run them one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
