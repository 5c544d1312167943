/*
 * Lets the player drop coins by touching or clicking a collider named "CoinSpawner#". Each drop
 * spends one coin through CoinManager and parents the new coin under "SelfCoins". While the coin
 * count is below CoinManager.autoSpawner, a one-second repeating countdown from 30 grants one coin
 * each time it reaches zero. Drops are capped at five per window: inputNum counts them and is
 * reset by a three-second accumulator, and the five tuPianGameObject indicators go dark one per
 * drop. Input is ignored while any of the six dialogs is active.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour {
	
	UIHandler uiHandler;
	public CoinManager coinManager;
	private Transform Coin;
	public GameObject[] tuPianGameObject;
	private int inputNum;
	private float newTime;

	public GameObject GMDialog;
	public GameObject ShopDialog;
	public GameObject PrizesDialog;
	public GameObject TipsWelcomeDialog;
	public GameObject SettingsDialog;
	public GameObject QuitDialogObj;

	/// <summary>
	/// Gates spawning and is recomputed every frame from inputNum, so it is false only while
	/// inputNum is exactly 5.
	/// </summary>
	private bool iSProductionCoin = true;
	[HideInInspector]
	public bool StartCoinTimer;
	GameObject Tutorial_obj;

	public UILabel lab_timer;
	int CoinTimer = 30;

	void Start () {
		Tutorial_obj = GameObject.Find("UI Root/Tutorial");
		//loading coin prefab
		GameObject objectCoin = Resources.Load("Prefabs/SelfCoin") as GameObject;
		Coin = objectCoin.transform;

		//loading script
		uiHandler = GetComponent<UIHandler>();

		//coin is less than 50, doing waiting timer
			if(coinManager.coins < CoinManager.autoSpawner){
				// First tick has no delay, then one tick per second.
				InvokeRepeating("CoinCDTimer", 0 ,1);
			}
	}

	void CoinCDTimer()
	{
		StartCoinTimer = true;
		CoinTimer --;
		// Pads to two digits, so 9 shows as "09".
		if(CoinTimer < 10)
		{
			lab_timer.text = "0" + CoinTimer.ToString();
		}
		else
		{
			lab_timer.text = CoinTimer.ToString();
		}
		// At zero the countdown either grants a coin and restarts at 30, or stops once the count
		// has reached the threshold.
		if(CoinTimer == 0){
			if(coinManager.coins < CoinManager.autoSpawner)
			{
				CoinTimer = 30;
				coinManager.CoinSpawnerHandler(1);
			}
			else
			{
				CancelCoinTimer();
			}
		}
	}

	/// <summary>
	/// Resets the counter and display and stops the repeating invoke, so a later spawn can start a
	/// fresh countdown.
	/// </summary>
	public void CancelCoinTimer()
	{
		CoinTimer = 30;
		lab_timer.text = "00";
		StartCoinTimer = false;
		CancelInvoke("CoinCDTimer");
	}

	void Update () {

		if(Input.touchCount > 0)
		{
			// Returning here also skips CoinInputControl, so the burst reset does not advance
			// while a dialog is open.
			if(GMDialog.activeSelf  || ShopDialog.activeSelf || PrizesDialog.activeSelf || TipsWelcomeDialog.activeSelf ||
			   SettingsDialog.activeSelf || QuitDialogObj.activeSelf)
			   return;
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Touch touch = Input.GetTouch(0);
				Ray ray = Camera.main.ScreenPointToRay(touch.position); 
				RaycastHit hit;
				// Hits only colliders on layers 8, 9 and 11 within 200 units.
				if(Physics.Raycast (ray, out hit, 200f, 1 << 8 | 1 << 9| 1 << 11))
				{
					if(hit.collider.name == "CoinSpawner#")
					{
						if(coinManager.coins > 0)
						{
							if(iSProductionCoin == true)
							{
								Tutorial_obj.SetActive(false);
								// Spawns 0.5 above and 0.8 along z from the hit point.
								GameObject coinobj = Instantiate(Resources.Load("Prefabs/SelfCoin") as GameObject, hit.point + new Vector3(0.0f,0.5f,0.8f), Coin.rotation) as GameObject;
								coinobj.name = Coin.name;
								coinobj.transform.parent = GameObject.Find("SelfCoins").transform;
								inputNum ++;
								coinManager.CoinSpawnerHandler(-1);
								// Spending may drop the count below the threshold, so the
								// countdown is restarted unless one is already running.
								if(coinManager.coins < CoinManager.autoSpawner && !StartCoinTimer){
									InvokeRepeating("CoinCDTimer", 0 ,1);
								}
							}
						}
						else
						{
							uiHandler.ShowGoShop();
						}
					}
				}
			}
		}
		CoinInputControl();
	}

	void CoinInputControl()
	{
		// Because of the &&, newTime grows only while inputNum is above 0, measured from the first
		// drop of the burst rather than the last. After three seconds the count clears.
		if(inputNum > 0 && reback_timer(3))
		{
			inputNum = 0;
		}

		if(inputNum == 5)
		{
			iSProductionCoin = false;
		}
		else
		{
			iSProductionCoin = true;
		}
		CoinInputNum ();
	}

	bool reback_timer(float time)
	{
		newTime+= Time.deltaTime;
		if(newTime > time)
		{
			newTime = 0;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Shows 5 minus inputNum indicators. For example, inputNum 2 leaves indices 0 to 2 on and 3 to
	/// 4 off. It needs at least five entries in tuPianGameObject.
	/// </summary>
	void CoinInputNum()
	{	
		if(inputNum == 0)
		{
			for(int i = 0;i < 5;i++)
			{
			tuPianGameObject[i].SetActive(true);
			}
		}
		else if(inputNum == 1)
		{
			for(int j = 0;j < 4;j++)
			{
				tuPianGameObject[j].SetActive(true);
			}
			tuPianGameObject[4].SetActive(false);
		}
		else if(inputNum == 2)
		{
			for(int j = 0;j < 3;j++)
			{
				tuPianGameObject[j].SetActive(true);
			}
			tuPianGameObject[3].SetActive(false);
			tuPianGameObject[4].SetActive(false);
		}
		else if(inputNum == 3)
		{
			for(int j = 0;j < 2;j++)
			{
				tuPianGameObject[j].SetActive(true);
			}
			tuPianGameObject[2].SetActive(false);
			tuPianGameObject[3].SetActive(false);
			tuPianGameObject[4].SetActive(false);
		}
		else if(inputNum == 4)
		{
			for(int j = 0;j < 1;j++)
			{
				tuPianGameObject[j].SetActive(true);
			}
			tuPianGameObject[1].SetActive(false);
			tuPianGameObject[2].SetActive(false);
			tuPianGameObject[3].SetActive(false);
			tuPianGameObject[4].SetActive(false);
		}
		else if(inputNum == 5)
		{
			for(int j = 0;j < 5;j++)
			{
				tuPianGameObject[j].SetActive(false);
			}
		}
	}


	/// <summary>
	/// Mirrors the touch path for a left mouse click, with the same dialog check, ray, coin cost
	/// and five-drop gate.
	/// </summary>
	void OnMouseOver1 () {
		if (Input.GetMouseButtonDown(0)) {
				RaycastHit hit;
				float mouseX = Input.mousePosition.x;
				float mouseY = Input.mousePosition.y;
				Ray ray = Camera.main.ScreenPointToRay(new Vector3(mouseX, mouseY, 0));
			if(GMDialog.activeSelf  || ShopDialog.activeSelf || PrizesDialog.activeSelf || TipsWelcomeDialog.activeSelf
				   || SettingsDialog.activeSelf || QuitDialogObj.activeSelf)
					return;
				if (Physics.Raycast(ray, out hit,200f,1 << 8 | 1 << 9| 1 << 11)){
					if(hit.collider.name == "CoinSpawner#")
					{
						if(coinManager.coins > 0)
						{
							if(iSProductionCoin == true)
							{
								Tutorial_obj.SetActive(false);
								GameObject coinobj = Instantiate(Resources.Load("Prefabs/SelfCoin") as GameObject, hit.point + new Vector3(0.0f,0.5f,0.8f), Coin.rotation) as GameObject;
								coinobj.name = Coin.name;
								coinobj.transform.parent = GameObject.Find("SelfCoins").transform;
								inputNum ++;
								coinManager.CoinSpawnerHandler(-1);
								if(coinManager.coins < CoinManager.autoSpawner && !StartCoinTimer){
									InvokeRepeating("CoinCDTimer", 0 ,1);
								}
							}
						}
						else
						{
							uiHandler.ShowGoShop();
						}
					}


				}
			}
		}
		/// <summary>
		/// Places a coin at the given position and pushes it down with a force of 10. It does not
		/// spend coins or count toward the five-drop limit.
		/// </summary>
		public void SpawnerCoin(Vector3 postion)
		{	

			GameObject coinobj = Instantiate(Resources.Load("Prefabs/SelfCoin") as GameObject, postion, Coin.rotation) as GameObject;
			coinobj.name = Coin.name;
			coinobj.transform.parent = GameObject.Find("SelfCoins").transform;
			coinobj.rigidbody.AddForce(new Vector3(0,-1,0)*10);
		}
}
