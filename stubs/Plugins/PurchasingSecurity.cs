// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security): the validator accepts only the
// receipts the stand-in store issued (StandardPurchasingModule.TestPay) and throws IAPSecurityException for any other.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public enum GooglePurchaseState
	{
		Purchased,
	}

	public class GooglePlayReceipt : IPurchaseReceipt
	{
		public string productID { get; private set; }
		public string transactionID { get; private set; }
		public string packageName { get; private set; }
		public string purchaseToken { get; private set; }
		public DateTime purchaseDate { get; private set; }
		public GooglePurchaseState purchaseState { get; private set; }

		public GooglePlayReceipt(string productID, string transactionID, string packageName, string purchaseToken, DateTime purchaseTime, GooglePurchaseState purchaseState)
		{
			this.productID = productID;
			this.transactionID = transactionID;
			this.packageName = packageName;
			this.purchaseToken = purchaseToken;
			this.purchaseDate = purchaseTime;
			this.purchaseState = purchaseState;
		}
	}

	public class IAPSecurityException : Exception
	{

		public IAPSecurityException(string message) : base(message) { }
	}

	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			IPurchaseReceipt receipt = IssuedReceipts.find(unityIAPReceipt);
			if (receipt == null)
			{
				throw new IAPSecurityException("The receipt was not issued by this store.");
			}
			return new IPurchaseReceipt[] { receipt };
		}
	}

	// The receipts the stand-in store issued, with what they hold.
	static class IssuedReceipts
	{
		static readonly Dictionary<string, IPurchaseReceipt> receipts = new Dictionary<string, IPurchaseReceipt>();

		internal static void add(string receipt, IPurchaseReceipt contents)
		{
			lock (receipts)
			{
				receipts[receipt] = contents;
			}
		}

		internal static IPurchaseReceipt find(string receipt)
		{
			if (receipt == null)
			{
				return null;
			}
			lock (receipts)
			{
				IPurchaseReceipt contents;
				return receipts.TryGetValue(receipt, out contents) ? contents : null;
			}
		}
	}
}
