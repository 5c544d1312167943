/*
 * Wraps the Google Play Games social platform behind a singleton that is created on first use and
 * kept across scenes. Start activates the platform. ShowLeaderboardOrInit signs the user in on
 * first use, then opens the achievements and leaderboard screens and starts achievements on the
 * Experience component. Score and progress reports are sent only while the user is signed in and
 * are dropped otherwise; their results are only logged.
 */
using UnityEngine;
using GooglePlayGames;

public class PlayGameHandler : MonoBehaviour {

	private static PlayGameHandler mInstance = null;

	private PlayGameHandler() {}

	/// <summary>
	/// First access builds a new GameObject carrying this component and keeps it across scene
	/// loads, so later calls return the same instance.
	/// </summary>
	public static PlayGameHandler GetInstance {
		get {
				if (mInstance == null) {
		    		GameObject singleton = new GameObject();
		    		mInstance = singleton.AddComponent<PlayGameHandler>();
					DontDestroyOnLoad(singleton);
				}
				return mInstance;
		}
	}
	// Use this for initialization
	void Start () {
		PlayGamesPlatform.Activate();
	}
	
	public void ShowLeaderboardOrInit(){
		if (!Social.localUser.authenticated) {
			Debug.Log ("Authenticating...");
			// Authenticate
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					ShowLeaderboard();
					Debug.Log ("Successfully authenticated");
					// Requires a scene object named ScriptObject that has an Experience component.
					GameObject scriptObject = GameObject.Find("ScriptObject");
					Experience exp = scriptObject.GetComponent<Experience>();
					exp.initAchievement();
				} else {
			// authentication failed, we could try again, but no guarantees
					Debug.Log ("Authentication failed.");
				}		
		});
		} else {
			ShowLeaderboard();
		}
		
	}
	private void ShowLeaderboard(){
		Social.ShowAchievementsUI();
		Social.ShowLeaderboardUI();
	}
	
	
	public void ReportScore(string leaderboardId, long score){
		if (Social.localUser.authenticated) {
			Debug.Log("****Start ReportScore");
			Social.ReportScore(score, leaderboardId,HandleScoreReported);
		}
	}
	
	 public void HandleScoreReported(bool success)
    {
		Debug.Log ("*** HandleScoreReported: success = " + success);
    }
	
	public void ReportProgress(string achievementId, double progress){
		if (Social.localUser.authenticated) {
			Debug.Log ("*** Start ReportProgress");
			Social.ReportProgress(achievementId, progress, HandleProgressReported);
		}
	}
	
	private void HandleProgressReported(bool success){
		Debug.Log ("*** HandleProgressReported: success = " + success);
	}
}
