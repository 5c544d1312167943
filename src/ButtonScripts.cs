/*
 * Turns parameterless UI button handlers into calls on two components on the same GameObject, plus
 * a third that Start also caches. Prize buttons send a fixed index or prop name to PropControls.
 * Purchase buttons show the StorePlugin loading indicator and then start an OpenIABHandler
 * purchase with a fixed product id. Start must run before any handler, because it fills all three
 * fields.
 */
using UnityEngine;

public class ButtonScripts : MonoBehaviour {

	private PropControls propControls;

	private StorePlugin storePlugin;

	private OpenIABHandler openIABHandler;


	/// <summary>
	/// GetComponent searches only this GameObject, so a missing component leaves its field null and
	/// breaks the handlers that use it.
	/// </summary>
	void Start () {
		openIABHandler=GetComponent<OpenIABHandler>();
		propControls = GetComponent<PropControls>();
		storePlugin = GetComponent<StorePlugin>();
	}



	//-------获得金币--------
	
	public void PrizesCoin1(){
		// The six coin prize handlers differ only in the index they pass, 0 through 5.
		propControls.ExchangeCoins(0);
	}
	public void PrizesCoin2(){
		propControls.ExchangeCoins(1);
	}
	public void PrizesCoin3(){
		propControls.ExchangeCoins(2);
	}
	public void PrizesCoin4(){
		propControls.ExchangeCoins(3);
	}
	public void PrizesCoin5(){
		propControls.ExchangeCoins(4);
	}
	public void PrizesCoin6(){
		propControls.ExchangeCoins(5);
	}
	
	//-----获得道具---------
	public void PrizesShake1(){
		// Each prop name ends in the handler's number minus one, so PrizesShake4 sends Shake_3.
		propControls.SpawnerShakeProp("Shake_0"); //摇钱树
	}
	
	public void PrizesBulldozer2(){
		propControls.SpawnerBulldozerProp("Bulldozer_1");//推土机
	}
	public void PrizesWall3(){
		propControls.SpawnerWallProp("Wall_2"); //部分遮挡板
		
	}
	public void PrizesShake4(){
		propControls.SpawnerShakeProp("Shake_3"); //摇钱树
	}
	public void PrizesBulldozer5(){
		propControls.SpawnerBulldozerProp("Bulldozer_4");//推土机
	}
	public void PrizesWall6(){
		propControls.SpawnerWallProp("Wall_5"); //部分遮挡板
		
	}


	//-------------购买金币--------------------

	public void PurchaseProduct1(){
		// The loading indicator is shown before the purchase request is made.
		storePlugin.ShowLoading ();
		openIABHandler.PurchaseProduct("60_coins");
	}
	
	public void PurchaseProduct2(){
		storePlugin.ShowLoading ();
		openIABHandler.PurchaseProduct("360_coins");
	}
	public void PurchaseProduct3(){
		storePlugin.ShowLoading ();
		openIABHandler.PurchaseProduct("900_coins");
	}
	public void PurchaseProduct4(){
		storePlugin.ShowLoading ();
		openIABHandler.PurchaseProduct("1800_coins");
	}
	public void PurchaseProduct5(){
		storePlugin.ShowLoading ();
		openIABHandler.PurchaseProduct("3000_coins");

	}
	
	public void PurchaseProduct6(){
		storePlugin.ShowLoading ();
		openIABHandler.PurchaseProduct("4500_coins");
	}


	//------------购买道具--------------
	public void PurchaseBulldozer(){
		storePlugin.ShowLoading ();
		openIABHandler.PurchaseProduct("5_pusher_coins");
	}
	public void PurchaseShake(){
		storePlugin.ShowLoading ();
		openIABHandler.PurchaseProduct("5_shake_coins");
	}
	
	public void PurchaseWall(){
		storePlugin.ShowLoading ();
		openIABHandler.PurchaseProduct("5_wall_coins");
	}


}
