/*
 * Runs the three prop effects (shake, bulldozer and wall), from spawning prop coins by exchange or
 * purchase to playing the effect when PropAnimation receives a prop name. Counters queue repeat
 * triggers so a running effect is extended or replayed instead of restarted. Update drives the
 * bulldozer and wall countdowns. Start expects StorePlugin, UIHandler, CoinManager and
 * PrizesManager on the same GameObject.
 */
using UnityEngine;

public class PropControls : MonoBehaviour {
    private PrizesManager prizesManager;
    private CoinManager coinManager;
    private ButtonScripts buttonScripts;
	private StorePlugin storePlugin;
	private UIHandler uiHandler;
	private PlaySound playSound;
	
	public GameObject shakePlane;
	public GameObject guiCamera;
	public GameObject mainCamera;
	
	private AudioSource SZhenDongAudio;
	private AudioSource SQiangBiAudio;
	private AudioSource SdaTuiAudio;
	
	public int shakeNum = 0;
	
	public GameObject wallProp;
	/// <summary>
	/// Shake-plane cycles left: ShakeAnimation sets this to 4 and ShakeControls counts it down.
	/// </summary>
	public float animationTimes = 5f;
	/// <summary>
	/// uptime is the number of seconds each wall trigger adds; totalTime is the raised time
	/// remaining, and upNum counts triggers since the wall last went down.
	/// </summary>
	public float uptime;
	public float totalTime;
	public float upNum;
	private bool isWallDowning;
	
	public GameObject bullDozerProp;
	public GameObject bullDozer;
	/// <summary>
	/// Seconds per bulldozer run; moveNum counts the runs still queued.
	/// </summary>
	public float moveTime = 8f;
	public float moveNum;
	
	public Transform[] props;
	private Transform clone;
	
	public Transform[] propSpawnerPos;
	
	void Start () {
		playSound = GameObject.Find("PlaySound#").GetComponent<PlaySound>();
		SQiangBiAudio = GameObject.Find("Audio/QiangBi").GetComponent<AudioSource>();
		SdaTuiAudio = GameObject.Find("Audio/DaTui").GetComponent<AudioSource>();
		SZhenDongAudio = GameObject.Find("Audio/ZhenDong").GetComponent<AudioSource>();
		storePlugin = GetComponent<StorePlugin>();
		uiHandler = GetComponent<UIHandler>();
        coinManager = GetComponent<CoinManager>();
        prizesManager = GetComponent<PrizesManager>();
    }
	
	void Update () {
		WallTimer();
		BulldozerTimer();
	}
    
    /// <summary>
    /// Spends one of each piece in the row, so counts 2,1,1,3 become 1,0,0,2. It then closes the
    /// prizes panel and has CoinManager spawn 10 coins.
    /// </summary>
    public void ExchangeCoins(int index){
        if (!prizesManager.canExchange[index]){
            return;
        }
        for (int i = 0; i < 4; i++) {
            prizesManager.puzzle_Data[index,i]--;
        }
        prizesManager.UpdateValue();
        uiHandler.PrizesClose();
        coinManager.ExchangeCoinSpawners(10);
    }
    
    /// <summary>
    /// The name Purchase spawns five props for free. Any other name carries a row index after its
    /// first underscore and spawns three props after spending that row's pieces.
    /// </summary>
    public void SpawnerShakeProp(string name){
        int lastSpawnerPos = 0;
		int n = 0;
		if (name != "Purchase") {
			string[] _name = name.Split('_');
			int a = int.Parse(_name[1]);
			if (!prizesManager.canExchange[a]){
	            return;
	        }
			for (int i = 0; i < 4; i++) {
	            prizesManager.puzzle_Data[a,i]--;
	        }
	        prizesManager.UpdateValue();
			n = 3;
		} else{
			n= 5;
		}
		storePlugin.CloseLoading(0);
		for (int i = 0; i < n; i++) {
			int pos = Random.Range(0,5);
			// Redraws until the position differs from the last one, so exactly n props appear and
			// no two in a row share a point. Because lastSpawnerPos starts at 0, the first prop
			// never uses position 0.
			if (pos == lastSpawnerPos) {
				i--;
				continue;
			}else{
				lastSpawnerPos = pos;
			}
			clone = Instantiate(props[0],propSpawnerPos[pos].position,props[0].rotation) as Transform;
			clone.name = props[0].name;
			clone.transform.parent = GameObject.Find("SelfCoins").transform;
			clone.rigidbody.angularVelocity = new Vector3(Random.Range(-1,1),Random.Range(-1,-1),Random.Range(-2,-3));
		}
    }
	
	/// <summary>
	/// Same flow as SpawnerShakeProp, but spawns props[1].
	/// </summary>
	public void SpawnerBulldozerProp(string name){
        int n = 0;
		if (name != "Purchase") {
			string[] _name = name.Split('_');
			int a = int.Parse(_name[1]);
			if (!prizesManager.canExchange[a]){
	            return;
	        }
			for (int i = 0; i < 4; i++) {
	            prizesManager.puzzle_Data[a,i]--;
	        }
	        prizesManager.UpdateValue();
			n = 3;
		} else {
			n= 5;
		}
		storePlugin.CloseLoading(0);
		int lastSpawnerPos = 0;
		for (int i = 0; i < n; i++) {
			int pos = Random.Range(0,5);
			if (pos == lastSpawnerPos) {
				i--;
				continue;
			}else{
				lastSpawnerPos = pos;
			}
			clone = Instantiate(props[1],propSpawnerPos[pos].position,props[1].rotation) as Transform;
			clone.name = props[1].name;
			clone.transform.parent = GameObject.Find("SelfCoins").transform;
			clone.rigidbody.angularVelocity = new Vector3(Random.Range(-1,1),Random.Range(-1,-1),Random.Range(-2,-3));
		}
    }
	
	/// <summary>
	/// Same flow, but spawns props[2].
	/// </summary>
	public void SpawnerWallProp(string name){
		int n = 0;
		if (name != "Purchase") {
			string[] _name = name.Split('_');
			int a = int.Parse(_name[1]);
			if (!prizesManager.canExchange[a]){
	            return;
	        }
			for (int i = 0; i < 4; i++) {
	            prizesManager.puzzle_Data[a,i]--;
	        }
	        prizesManager.UpdateValue();
			n = 3;
		} else{
			n= 5;
		}
		int lastSpawnerPos = 0;
		storePlugin.CloseLoading(0);
		for (int i = 0; i < n; i++) {
			int pos = Random.Range(0,5);
			if (pos == lastSpawnerPos) {
				i--;
				continue;
			}else{
				lastSpawnerPos = pos;
			}
			clone = Instantiate(props[2],propSpawnerPos[pos].position,props[2].rotation) as Transform;
			clone.name = props[2].name;
			clone.transform.parent = GameObject.Find("SelfCoins").transform;
			clone.rigidbody.angularVelocity = new Vector3(Random.Range(-1,1),Random.Range(-1,-1),Random.Range(-2,-3));
		}
    }
	
	//Prop 
    public void PropAnimation(string name){
		switch (name) {
		case "BulldozerCoin":
			BulldozerAnimation();
			if (playSound.musicSwitch) {
				SdaTuiAudio.Play();
			}
			break;
	    // The sound plays on every trigger, but the animation starts only when no shake was
	    // already running.
	    case "ShakeCoin":
			shakeNum++;
			if (playSound.musicSwitch) {
				SZhenDongAudio.Play();
			}
			if (shakeNum > 1) {
				return;
			}
				ShakeAnimation();
			break;
		case "WallCoin":
			WallAnimation();
			if (playSound.musicSwitch) {
				SQiangBiAudio.Play();
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Only the first trigger swaps the idle prop for the moving bulldozer; later triggers just add
	/// queued runs.
	/// </summary>
	private void BulldozerAnimation(){
		moveNum++;
		if (moveNum > 1f) {
			return;
		}
		bullDozerProp.animation.Stop();
		bullDozerProp.SetActive(false);
		bullDozer.SetActive(true);
		bullDozer.animation.Play();
	}
	private void BulldozerRecover(){
		if (moveNum > 0) {
			return;
		}
		bullDozerProp.SetActive(true);
		bullDozer.SetActive(false);
		bullDozerProp.animation.Play();
	}
	/// <summary>
	/// Counts moveTime down while runs are queued, and uses up one run once it drops below zero.
	/// With moveNum 2, the first expiry leaves 1, resets the time to 8 seconds and restarts the
	/// animation; the second leaves 0 and restores the idle prop.
	/// </summary>
	private void BulldozerTimer(){
		if (moveNum > 0f&&moveTime > 0) {
			moveTime-=Time.deltaTime;
		}else if(moveTime < 0f){
			moveNum--;
			if (moveNum > 0) {
				moveTime = 8f;
				if (bullDozer.animation.isPlaying) {
					bullDozer.animation.Stop();
					bullDozer.animation.Play();
				}else{
					bullDozer.animation.Play();
				}
			}else{
				moveTime = 8f;
				bullDozerProp.SetActive(true);
				bullDozer.SetActive(false);
				bullDozer.animation.Stop();
			}
		}
	}
	
	private void ShakeAnimation(){
		// Sets the cycle count ShakeControls uses before calling ShakeOver, then shakes both
		// cameras for one second.
		animationTimes = 4;
		shakePlane.animation.Play();
		
		iTween.ShakePosition(guiCamera,iTween.Hash("amount",new Vector3(0.3f,0.28f,0.3f),"time",1f,"name","guiCamera"));
		iTween.ShakePosition(mainCamera,iTween.Hash("amount",new Vector3(0.3f,0.28f,0.3f),"time",1f,"name","mainCamera"));
	}
	
	public void ShakeOver(){
		shakeNum--;
		if (shakeNum > 0) {
			ShakeAnimation();
		}
	}
	
	/// <summary>
	/// A trigger during the descent cancels it and resets the counters so the wall rises again. The
	/// first trigger adds uptime when the rise completes, and each later trigger adds it straight
	/// away, so two triggers with uptime 5 keep the wall up for about 10 seconds.
	/// </summary>
	private void WallAnimation(){
		if (isWallDowning) {
			iTween.Stop(wallProp);
			isWallDowning = false;
			upNum = 0;
			totalTime = 0;
		}
		upNum++;
		if (upNum > 1f) {
			totalTime+=uptime;
			return;
		}
		iTween.MoveTo(wallProp, iTween.Hash("position",new Vector3(26.53407f,-4.542106f,-14.99821f), "time",1.8f,"oncomplete", "WallUpComplete", "oncompletetarget", this.gameObject));
	}
	private void WallUpComplete(){
		totalTime+=uptime;
	}
	
	private void WallDown(){
		isWallDowning = true;
		iTween.MoveTo(wallProp, iTween.Hash("position",new Vector3(26.53407f,-6.48187f,-14.99821f), "time",1.8f,"oncomplete", "WallDownComplete", "oncompletetarget", this.gameObject));
	}
	
	private void WallDownComplete(){
		isWallDowning = false;
		upNum = 0;
	}
	
	/// <summary>
	/// Once the raised time falls below zero, sets it to 0 and lowers the wall; WallDownComplete
	/// then clears upNum so the next trigger raises the wall again.
	/// </summary>
	private void WallTimer(){
		if (totalTime > 0f) {
			totalTime-=Time.deltaTime;
		}else if(totalTime < 0f){
			totalTime = 0f;
			WallDown();
		}
	}
}
