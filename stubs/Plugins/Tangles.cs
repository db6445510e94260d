// Stand-in for Unity IAP's receipt tangles (the obfuscated store keys that CrossPlatformValidator is built with).
// There are no store keys here: the stand-in validator trusts only the receipts its own store issued.
namespace UnityEngine.Purchasing.Security
{
	public class GooglePlayTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}

	public class AppleTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}
}
