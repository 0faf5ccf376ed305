using System;
using UnityEngine;

namespace Neptune.Purchase
{
	/// <summary>
	/// ストア課金. There is no store here: nothing is ever bought, so every request that would
	/// take payment fails, and no transaction is ever left pending.
	/// </summary>
	public class NpPurchase : NpSingleton<NpPurchase>
	{
		/// <summary>
		/// The store's status of a failed purchase, a number as the callers read it (402 cancelled,
		/// 405 unfinished, 400 failed): without a store, every purchase fails.
		/// </summary>
		private const string kNoStore = "400";

		/// <summary>
		/// Product details come back as JSON through success; without a store it is failed.
		/// </summary>
		public void RequestProducts(string[] productIds, Action<string> success, Action<string> failed)
		{
			failed(kNoStore);
		}

		public void Purchase(string productId, bool consumable, Action<NpPurchaseReceiptData> success, Action<string> failed)
		{
			Debug.Log("NpPurchase Purchase " + productId + ": " + kNoStore);
			failed(kNoStore);
		}

		/// <summary>
		/// Hands each pending transaction to success, then tells finish whether the store could be
		/// asked; there are none pending.
		/// </summary>
		public void RetryTransaction(Action<NpPurchaseReceiptData> success, Action<bool> finish)
		{
			finish(true);
		}

		/// <summary>
		/// Finishes the transaction the server has taken the receipt of. None is ever open here.
		/// </summary>
		public void SuccessPurchase(Action success, Action<string> failed)
		{
			failed(kNoStore);
		}
	}
}
