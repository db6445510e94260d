// The game keeps its state in statics (GlobalCache, models, the Unity stand-in's frame loop):
// the tests run one at a time.
using Xunit;

[ assembly: CollectionBehavior( DisableTestParallelization = true ) ]
