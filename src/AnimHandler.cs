/*
 * Passes animation-triggered calls on to the Experience and UIHandler components, which Start
 * finds on the ScriptObject object.
 */
using UnityEngine;

public class AnimHandler : MonoBehaviour {

	private Experience experience;
	private UIHandler uiHandler;
	void Start () {
		experience=GameObject.Find ("ScriptObject").GetComponent<Experience> ();
		uiHandler=GameObject.Find ("ScriptObject").GetComponent<UIHandler> ();
	}
	
	public void LevelUpDialogDis(){
		experience.LevelUpDisAnim ();
	}
	public void CoinNotEnough(){
		uiHandler.HideGoShop();
	}
}
