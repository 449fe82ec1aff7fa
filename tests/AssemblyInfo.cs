using Xunit;

// The stand-in's scene, time and input are static, as the engine's are: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
