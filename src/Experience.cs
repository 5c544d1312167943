/*
 * Tracks player level and experience and keeps them mirrored in the PlayerPrefs keys "level" and
 * "curExp", along with the level label, experience labels and progress bar. ExpHandler adds points
 * to both the in-memory and the saved value, then LevelUp checks them against the threshold
 * 30·level + level². On level-up it raises the level, reports every achievement reached, subtracts
 * the threshold and shows the level-up animation. LevelUpDisAnim, called when that animation ends,
 * hides it and spawns 20 coins.
 */
using UnityEngine;

public class Experience : MonoBehaviour {

    private PlaySound playSound;

    private CoinManager coinManager;

	[HideInInspector]
	public int curExp;

	[HideInInspector]
	public int level = 1;

	private int totalExp;

	public GameObject LevelUpObj;
	
	public UILabel level_lable;
	
	public UILabel currEXP_lable;

	public UILabel maxEXP_lable;

	public UIProgressBar currEXP_Progress;

    // Play Game Services 成就
    private int[] levelAchievement = new int[]{ 2, 3, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50 };
    /// <summary>
    /// AchievementID[i] is the achievement for reaching levelAchievement[i]; the two arrays are
    /// paired by index, 12 entries each.
    /// </summary>
    private string[] AchievementID = new string[]{
        "ACHIEVEMENT_ID_PLACEHOLDER_01",
        "ACHIEVEMENT_ID_PLACEHOLDER_02",
        "ACHIEVEMENT_ID_PLACEHOLDER_03",
        "ACHIEVEMENT_ID_PLACEHOLDER_04",
        "ACHIEVEMENT_ID_PLACEHOLDER_05",
        "ACHIEVEMENT_ID_PLACEHOLDER_06",
        "ACHIEVEMENT_ID_PLACEHOLDER_07",
        "ACHIEVEMENT_ID_PLACEHOLDER_08",
        "ACHIEVEMENT_ID_PLACEHOLDER_09",
        "ACHIEVEMENT_ID_PLACEHOLDER_10",
        "ACHIEVEMENT_ID_PLACEHOLDER_11",
        "ACHIEVEMENT_ID_PLACEHOLDER_12"
    };
    private PlayGameHandler playGameHandler;

	void Start () {
	    level_lable.text = 	LevelStr(PlayerPrefs.GetInt("level"));
		level = PlayerPrefs.GetInt("level");
	    currEXP_lable.text = PlayerPrefs.GetInt("curExp").ToString();
		maxEXP_lable.text = MaxExpStr(level);
		// The float cast avoids integer division; for example, 16 experience at level 1 gives
		// 16/31.
		currEXP_Progress.value  = PlayerPrefs.GetInt("curExp")/(float)MaxExp(level);
	
	    coinManager = GetComponent<CoinManager> ();

        playSound = GameObject.Find ("PlaySound#").GetComponent<PlaySound> ();

        playGameHandler = GameObject.Find("PlayGame").GetComponent<PlayGameHandler>();
	}

	/// <summary>
	/// Reports every achievement whose level is at most the saved level; a saved level of 12
	/// reports the first four (2, 3, 5, 10).
	/// </summary>
	public void initAchievement(){
        Debug.Log ("play game init");
		int level = PlayerPrefs.GetInt("level");
		int count = levelAchievement.Length;
        for (int i = 0; i < count; i++) {
            if(levelAchievement[i] <= level){
                playGameHandler.ReportProgress(AchievementID[i],100);
            }
        }
	}

	private string LevelStr(int level){
		// Pads single-digit levels, so 7 is shown as "07".
		if(level < 10){
			return "0"+level;
		}
		else{
			return level.ToString();
		}
	}

	private string MaxExpStr(int level){	
		int maxValue = MaxExp(level);
		string maxString = "/"+maxValue.ToString();
		return maxString;
	}


	public void ExpHandler(int num){
		
		curExp += num;

		PlayerPrefs.SetInt("curExp" , PlayerPrefs.GetInt("curExp") + num);
		
		currEXP_lable.text = PlayerPrefs.GetInt("curExp").ToString();

		LevelUp();
	}

	public  void LevelUp(){

		totalExp = MaxExp(level);

		maxEXP_lable.text =  "/"+ totalExp.ToString();

		// Example: at level 1 with 29 experience, gaining 5 gives 34, which is at least 31, so the
		// level becomes 2 and 3 experience carries over.
		if(curExp >= totalExp){
			level ++;
			PlayerPrefs.SetInt("level" , PlayerPrefs.GetInt("level") + 1);
			level_lable.text = LevelStr(PlayerPrefs.GetInt("level"));

			//增加level解锁对应的成就, 检测到level解锁对应的成就, 状态为100
			int count = levelAchievement.Length;
			for (int i = 0; i < count; i++) {
				if(levelAchievement[i] <= level){
					playGameHandler.ReportProgress(AchievementID[i],100);
				}
			}

			// A negative amount lowers both values and re-enters LevelUp at the new level, so a
			// surplus large enough for the next threshold levels up again.
			ExpHandler(-totalExp);

			playSound.PlayLevelUpAudio ();

			//升级动画
			LevelUpObj.SetActive(true);
			
		}
		currEXP_Progress.value = (float)curExp/totalExp;
	}

	private int MaxExp(int level){
		// Level 1 needs 31 experience, level 10 needs 400.
		return 30*level + (int)Mathf.Pow(level,2);
	}
///Level up回调 
	public void LevelUpDisAnim(){
		// Hiding the object lets it be shown again by the next level-up.
		LevelUpObj.SetActive(false);

		//随机分配硬币
		coinManager.SpawnerCoins(20);
		
	}

}
