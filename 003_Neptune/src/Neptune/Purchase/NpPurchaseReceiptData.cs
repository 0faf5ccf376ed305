/*
 * Holds a store purchase's product id, receipt and signature as plain strings.
 */
namespace Neptune.Purchase
{
	/// <summary>
	/// ストア購入のレシート
	/// </summary>
	public class NpPurchaseReceiptData
	{
		public string ProductId;
		public string Receipt;
		public string Signature;
	}
}
