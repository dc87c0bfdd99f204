// Test classes run one after another: the first commit's Log keeps shared static state that parallel classes would race on.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
