// Stand-in for the OpenIAB billing plug-in, not OpenIAB: there is no store, so it answers unpaid
// and every purchase ends in purchaseFailedEvent. Only a test's own call to PayNextForTest makes
// the next purchase succeed.
using System;

namespace OnePF {
	public class Purchase {
		public string Sku;
	}

	public static class OpenIAB {
		public static event Action<Purchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		static bool payNext;

		public static void PayNextForTest() {
			payNext = true;
		}

		public static void purchaseProduct(string sku) {
			bool paid = payNext;
			payNext = false;
			if (paid) purchaseSucceededEvent?.Invoke(new Purchase { Sku = sku });
			else purchaseFailedEvent?.Invoke(1, "not paid: no store here");
		}

		public static void consumeProduct(Purchase purchase) {
			consumePurchaseSucceededEvent?.Invoke(purchase);
		}
	}
}
