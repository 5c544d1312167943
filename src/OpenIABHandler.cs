using UnityEngine;
using OnePF;

/// <summary>
/// Buys the store's products through OpenIAB. A paid purchase is consumed first, then its coins
/// or props are given through StorePlugin.
/// </summary>
public class OpenIABHandler : MonoBehaviour {

	private StorePlugin storePlugin;

	void Start () {
		storePlugin = GetComponent<StorePlugin>();
		OpenIAB.purchaseSucceededEvent += OnPurchaseSucceeded;
		OpenIAB.purchaseFailedEvent += OnPurchaseFailed;
		OpenIAB.consumePurchaseSucceededEvent += OnConsumeSucceeded;
	}

	void OnDestroy () {
		OpenIAB.purchaseSucceededEvent -= OnPurchaseSucceeded;
		OpenIAB.purchaseFailedEvent -= OnPurchaseFailed;
		OpenIAB.consumePurchaseSucceededEvent -= OnConsumeSucceeded;
	}

	public void PurchaseProduct(string sku){
		OpenIAB.purchaseProduct(sku);
	}

	private void OnPurchaseSucceeded(Purchase purchase){
		OpenIAB.consumeProduct(purchase);
	}

	private void OnConsumeSucceeded(Purchase purchase){
		switch (purchase.Sku) {
		case "5_pusher_coins":
			storePlugin.PurchaseSpawnerBulldozerProp("Purchase");
			break;
		case "5_shake_coins":
			storePlugin.PurchaseSpawnerShakeProp("Purchase");
			break;
		case "5_wall_coins":
			storePlugin.PurchaseSpawnerWallProp("Purchase");
			break;
		default:
			// "60_coins" gives 60 coins.
			storePlugin.CloseLoadingPurchase(int.Parse(purchase.Sku.Split('_')[0]));
			break;
		}
	}

	//购买失败或取消, 只关闭loading
	private void OnPurchaseFailed(int errorCode, string error){
		Debug.Log("purchase failed: " + error);
		storePlugin.CloseLoadingPurchase(0);
	}
}
