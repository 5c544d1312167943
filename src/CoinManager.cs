/*
 * Keeps the player's coin count in PlayerPrefs under "coins" and shows it as a zero-padded label.
 * It also drops coin objects through a CoinSpawner at points in the scene. CoinSpawnerHandler
 * applies gains or spends, and it cancels the spawner's timer once the stored count reaches
 * autoSpawner while that timer is running. SpawnerCoins and ExchangeCoinSpawners each start a
 * coroutine that spawns one coin every 0.1 seconds at random points, and each draws from its own
 * set of five points. Start must run first to load the count and find the named points.
 */
using UnityEngine;
using System.Collections;

public class CoinManager : MonoBehaviour {
	[HideInInspector]
	public const int autoSpawner = 50;
	public UILabel CoinLable;
	public CoinSpawner coinSpawner;
	private Transform[] coinSpawnerPos,exchangeCoinPoints;
	[HideInInspector]
	public int coins;
	[HideInInspector]
	public int gainCoins;

	private int posNum=-1,posNum2=-1;

	void Start () {

		coins=PlayerPrefs.GetInt ("coins");
		CoinLable.text=coinNumStr (PlayerPrefs.GetInt ("coins"));
		coinSpawnerPos = new Transform[5];
		coinSpawnerPos[0]=GameObject.Find("CoinSpawnerPos1").GetComponent<Transform>();
		coinSpawnerPos[1]=GameObject.Find("CoinSpawnerPos2").GetComponent<Transform>();
		coinSpawnerPos[2]=GameObject.Find("CoinSpawnerPos3").GetComponent<Transform>();
		coinSpawnerPos[3]=GameObject.Find("CoinSpawnerPos4").GetComponent<Transform>();
		coinSpawnerPos[4]=GameObject.Find("CoinSpawnerPos5").GetComponent<Transform>();

		exchangeCoinPoints = new Transform[5];
		exchangeCoinPoints[0]=GameObject.Find("ExchangeCoinSpawnerPoss/CoinSpawnerPos1").GetComponent<Transform>();
		exchangeCoinPoints[1]=GameObject.Find("ExchangeCoinSpawnerPoss/CoinSpawnerPos2").GetComponent<Transform>();
		exchangeCoinPoints[2]=GameObject.Find("ExchangeCoinSpawnerPoss/CoinSpawnerPos3").GetComponent<Transform>();
		exchangeCoinPoints[3]=GameObject.Find("ExchangeCoinSpawnerPoss/CoinSpawnerPos4").GetComponent<Transform>();
		exchangeCoinPoints[4]=GameObject.Find("ExchangeCoinSpawnerPoss/CoinSpawnerPos5").GetComponent<Transform>();

	}
	
	//金币字符串
	string coinNumStr(int coinNum){
		// Pads the count to six digits, so 42 becomes 000042, and 123456 or more is shown
		// unchanged.
		if (coinNum >= 100000)
						return coinNum.ToString ();
				else if (coinNum >= 10000)
						return "0" + coinNum;
				else if (coinNum >= 1000)
						return "00" + coinNum;
				else if (coinNum >= 100)
						return "000" + coinNum;
				else if (coinNum >= 10)
						return "0000" + coinNum;
				else 
						return "00000" + coinNum;
	}
    //num硬币的增加或者减少
	public void CoinSpawnerHandler(int num){

		// A spend that would take the count below zero is ignored entirely: with 30 coins, num -50
		// changes nothing.
		if (coins + num < 0)
						return;
		coins+=num;
		PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+num);
		CoinLable.text=coinNumStr(PlayerPrefs.GetInt("coins"));
		coins=PlayerPrefs.GetInt("coins");
		if(coinSpawner.StartCoinTimer && PlayerPrefs.GetInt("coins")>=autoSpawner){
	    	//停止硬币的自动产生---硬币数目达到50的时候
			coinSpawner.CancelCoinTimer();
		}
	}
	//产生硬币---------出彩数字的硬币
	public void SpawnerCoins(int num){
		StartCoroutine (SpawnerCoin (num));
	}

	//随机产生n个硬币
	IEnumerator SpawnerCoin(int num){
		for (int i = 0; i < num; i++) {
			int numPos = Random.Range (0,coinSpawnerPos.Length);

			// Drawing again when the previous point comes up keeps two coins in a row off the same
			// point. The i-- stops the retry from counting toward num, and posNum carries over
			// between calls.
			if(numPos==posNum){
				i--;
			}
			else{
				posNum=numPos;
				coinSpawner.SpawnerCoin(coinSpawnerPos[numPos].position);
				yield return new WaitForSeconds (0.1f);
			}
		
		}
	}

	//-----兑换的硬币--------
	public void ExchangeCoinSpawners(int num){
		StartCoroutine (ExchangeCoinSpawner (num));
	}
	
	//随机产生n个硬币
	IEnumerator ExchangeCoinSpawner(int num){
		for (int i = 0; i < num; i++) {
			int numPos = Random.Range (0,exchangeCoinPoints.Length);
			
			if(numPos==posNum2){
				i--;
			}
			else{
				posNum2=numPos;
				coinSpawner.SpawnerCoin(exchangeCoinPoints[numPos].position);
				yield return new WaitForSeconds (0.1f);
			}
			
		}
	}
}
