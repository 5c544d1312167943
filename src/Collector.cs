/*
 * Handles whatever enters this object's trigger collider: coins, puzzle pieces (tag "Price") and
 * props. For each kind it plays a sound if music is on, updates the coin, experience, prize or
 * prop managers, shows a copy of a pickup animation object, and destroys the collected object.
 * Start looks up every collaborator and sound by scene object name, so it must run before the
 * first trigger. Coin pickups also add to a running total saved as a string in PlayerPrefs and
 * report that total through PlayGameHandler.
 */
using UnityEngine;


public class Collector : MonoBehaviour {

	private CoinManager coinManager;

	private PropControls propControls;

	private PrizesSpawner prizesSpawner;

	private PrizesManager prizesManager;

	private Experience experience;

    private PlaySound playSound;

    private AudioSource sGetCoin;

    private AudioSource sGetPrice;

    private AudioSource sGetShakeCoin;

    private AudioSource sGetBulldozerCoin;

    private AudioSource sGetWallCoin;

    private PlayGameHandler playGameHandler;

	// 最终获取到硬币 动画obj
	public GameObject GetCoinObj;

	//获取到的拼图奖品 动画obj
	public GameObject GetPrizesObj;

	/// <summary>
	/// Coin pickups since the last change-coin spawn; resets at 30, separately from
	/// coinManager.gainCoins, which resets at 20.
	/// </summary>
	private int GainCoinCount;

	void Start () {
        playSound = GameObject.Find ("PlaySound#").GetComponent<PlaySound> ();

        sGetCoin = GameObject.Find ("Audio/GetCoin").GetComponent<AudioSource> ();
        sGetPrice = GameObject.Find ("Audio/GetPrice").GetComponent<AudioSource> ();
        sGetShakeCoin = GameObject.Find ("Audio/GetDaoJu1").GetComponent<AudioSource> ();
        sGetBulldozerCoin = GameObject.Find ("Audio/GetDaoJu2").GetComponent<AudioSource> ();
        sGetWallCoin = GameObject.Find ("Audio/GetDaoJu3").GetComponent<AudioSource> ();

        coinManager = GameObject.Find ("ScriptObject").GetComponent<CoinManager> ();
        propControls = GameObject.Find ("ScriptObject").GetComponent<PropControls> ();
        experience = GameObject.Find ("ScriptObject").GetComponent<Experience> ();
        prizesSpawner = GameObject.Find ("ScriptObject").GetComponent<PrizesSpawner> ();
        prizesManager = GameObject.Find ("ScriptObject").GetComponent<PrizesManager> ();
        playGameHandler = GameObject.Find ("PlayGame").GetComponent<PlayGameHandler> ();

        // Seeds the saved total so the first coin pickup has a numeric string to convert.
        if (!PlayerPrefs.HasKey ("CollectCoin")) {
            PlayerPrefs.SetString ("CollectCoin", "0");
        }
	}

	private  void  OnTriggerEnter(Collider other){
		if(other.CompareTag("Coin")){

            if (playSound.musicSwitch) {
                sGetCoin.Play ();
            }

			coinManager.CoinSpawnerHandler(1);

			coinManager.gainCoins++;
			//记录获取硬币的次数
			GainCoinCount++; 
			//获取硬币一定量的时候, 获取一个拼图奖品
			if(coinManager.gainCoins >= 20){
				// coinManager.gainCoins is reset here, so a puzzle prize spawns once every 20
				// coins.
				coinManager.gainCoins = 0;
				prizesSpawner.SpawnPrizes();
			}

			//获取硬币一定次数的时候, 获取一个概率转动物的硬币
			if(GainCoinCount >= 30){
				// The two counters run independently: after 60 coins, 3 puzzle prizes and 2 change
				// coins have spawned.
				prizesSpawner.SpawnChangeCoin();
				GainCoinCount = 0;
			}

			experience.ExpHandler(1);

			//生成获取到硬币图标动画
	    	var temp = (GameObject)  Instantiate(GetCoinObj, GetCoinObj.transform.position,
								        		GetCoinObj.transform.rotation);
	    	// Instantiate copies the template's active state, so the copy is switched on
	    	// explicitly and the template itself is left as it is.
	    	temp.SetActive(true);
	    	//销毁获取到的硬币
	    	Destroy(other.gameObject);

            // The total is kept as a string and converted to long; for example "41" becomes 42, is
            // saved back as "42" and is reported as 42.
            string strValue = PlayerPrefs.GetString ("CollectCoin");
            if (strValue == null || strValue == string.Empty) {
                // An empty saved value skips both the save and the report, but the coin has
                // already been counted and destroyed above.
                return;
            }
            long collectCoinValue = System.Convert.ToInt64 (strValue);
            collectCoinValue++;

            PlayerPrefs.SetString ("CollectCoin", collectCoinValue.ToString ());

            // Reports the total across all sessions, not just this one.
            playGameHandler.ReportScore ("LEADERBOARD_ID_PLACEHOLDER", collectCoinValue);
		}
		//获取到拼图碎片
		else if(other.CompareTag("Price")){

            if (playSound.musicSwitch) {
                sGetPrice.Play ();
            }

			// The object's name tells the prize manager which puzzle piece was gained.
			prizesManager.CountGainedPriceNumber(other.name);

			// 增加经验
			experience.ExpHandler(5);
	    	//用随机出来的硬币量补充硬币
			coinManager.SpawnerCoins(5);

			//生成获取到拼图碎片的图标动画
	    	var temp = (GameObject)  Instantiate(GetPrizesObj, GetPrizesObj.transform.position,
								        		GetPrizesObj.transform.rotation);
	    	// Activated for the same reason as the coin animation copy above.
	    	temp.SetActive(true);

			//更新拼图碎片
			prizesManager.UpdateValue();

			//销毁获取到的拼图碎片
	    	Destroy(other.gameObject);
		}
		else if(other.CompareTag("Prop")){

            if (playSound.musicSwitch) {
                // The sound is chosen by the prop's object name, the same name PropAnimation uses
                // to pick its effect.
                PlayPropAudio (other.transform.name);
            }

			//执行获取道具
			propControls.PropAnimation(other.transform.name);

			//销毁获取到的道具
	    	Destroy(other.gameObject);
		}	
	}

    /// <summary>
    /// Maps the three known prop names to their sounds. Any other name plays nothing.
    /// </summary>
    private void PlayPropAudio(string name){
        switch (name) {
        case "BulldozerCoin":
            sGetBulldozerCoin.Play ();
            break;
        case "ShakeCoin":
            sGetShakeCoin.Play ();
            break;
        case "WallCoin":
            sGetWallCoin.Play ();
            break;
        }
    }
}
