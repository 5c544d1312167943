/*
 * Loads the CoinPusher scene asynchronously with activation held back, and activates it once
 * loading nears completion and at least 1.5 seconds have passed.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour {

	AsyncOperation loadOp;
	bool loadOver;
	
	void Start () {
		StartCoroutine("Load");
		InvokeRepeating("LoadTimerOver", 1.5f, 1f);
	}
	
	void LoadTimerOver (){
		this.loadOver = true;
		CancelInvoke("LoadTimerOver");
	}
	
	void FixedUpdate () {
		if (loadOp != null)
		{
			float progress = loadOp.progress;
			// With activation disabled, Unity's progress stops at 0.9.
			if (progress >= 0.9f)
			{
				if (loadOver){
					loadOp.allowSceneActivation = true;
				}
			}
		}
	}
	
	IEnumerator Load (){
		Resources.UnloadUnusedAssets();
		loadOp = Application.LoadLevelAsync("CoinPusher");	
		loadOp.allowSceneActivation = false;
		yield return loadOp;
	}
}
