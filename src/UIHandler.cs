using UnityEngine;

/// <summary>
/// Opens and closes the dialogs of the game screen; they are the same objects that CoinSpawner
/// checks before it drops a coin.
/// </summary>
public class UIHandler : MonoBehaviour {

	//硬币不足, 去商店 弹窗
	public GameObject GMDialog;
	public GameObject ShopDialog;
	public GameObject PrizesDialog;
	public GameObject TipsWelcomeDialog;
	public GameObject QuitMaskObj;

	//离线期间增加的硬币
	public UILabel lab_addCoins;

	public void ShowGoShop(){
		GMDialog.SetActive(true);
	}

	public void HideGoShop(){
		GMDialog.SetActive(false);
	}

	public void ShowQuitDialog(){
		QuitMaskObj.SetActive(true);
	}

	public void CloseQuitDialog(){
		QuitMaskObj.SetActive(false);
	}

	/// <summary>
	/// When not loaded, the tips also show the coins added while the game was away.
	/// </summary>
	public void ShowTipsWelcome(bool loaded, int addCoins){
		TipsWelcomeDialog.SetActive(true);
		lab_addCoins.gameObject.SetActive(!loaded);
		lab_addCoins.text = "+" + addCoins;
	}

	public void ShopClose(){
		ShopDialog.SetActive(false);
	}

	public void PrizesClose(){
		PrizesDialog.SetActive(false);
	}
}
