// Stand-in for HashLib, the hashing library. Dbg.cs imports its namespace; the hashing the game does
// (CommonFuncs) uses .NET's own, so the namespace holds only this placeholder.
namespace HashLib
{
	internal static class HashLibPlaceholder
	{
	}
}
