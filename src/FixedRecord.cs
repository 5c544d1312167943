/*
 * Runs once per install, on Awake: when the FixedRecord flag is absent or 0, it rewrites the
 * coins, level and curExp preferences from float to int and then sets the flag to 1. It calls
 * initData on the sibling PlayerPrefsCon on every Awake.
 */
using UnityEngine;

public class FixedRecord : MonoBehaviour {

	//----------------修正舊存檔數值為整數--------------------------
	private PlayerPrefsCon playerPrefsCon;
	void Awake () {
		playerPrefsCon = GetComponent<PlayerPrefsCon>();
		if (!PlayerPrefs.HasKey("FixedRecord")){
			Debug.Log("start working...");
			PlayerPrefs.SetInt("FixedRecord",0);
		}
		if (PlayerPrefs.GetInt("FixedRecord") == 0){
			if (PlayerPrefs.HasKey("coins")){
				float fCoin = PlayerPrefs.GetFloat("coins");
				// The cast truncates toward zero, so a stored 12.9 becomes 12.
				int nCoin = (int)fCoin;
				PlayerPrefs.SetInt("coins",nCoin);
				Debug.Log("coin fixed=" + PlayerPrefs.GetInt("coins"));
			}

			if (PlayerPrefs.HasKey("level")){
				float fLevel = PlayerPrefs.GetFloat("level");
				int nLevel = (int)fLevel;
				PlayerPrefs.SetInt("level",nLevel);
				Debug.Log("Level fixed=" + PlayerPrefs.GetInt("level"));
			}
			
			if (PlayerPrefs.HasKey("curExp")){
				float fCurExp = PlayerPrefs.GetFloat("curExp");
				int nCurExp = (int)fCurExp;
				PlayerPrefs.SetInt("curExp",nCurExp);
				Debug.Log("curExp fixed=" + PlayerPrefs.GetInt("curExp"));
			}
			PlayerPrefs.SetInt("FixedRecord",1);
			Debug.Log("record fixed");
		}
		// Runs after any conversion, so initData follows the rewrite on the first run and also
		// runs when no fix was needed.
		playerPrefsCon.initData();
	}
}
