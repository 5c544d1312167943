/*
 * Each SetShakeNumber call uses up one of PropControls.animationTimes; at zero it stops the shake
 * animation, restores the starting position and calls ShakeOver.
 */
using UnityEngine;

public class ShakeControls : MonoBehaviour {
	private PropControls propControls;
	
	private Vector3 defaultPos;
	
	void Start () {
		propControls = GameObject.Find("ScriptObject").GetComponent<PropControls>();
		defaultPos = this.gameObject.transform.localPosition;
	}
	
	public void SetShakeNumber(){
		propControls.animationTimes--;
		if (propControls.animationTimes == 0) {
			this.gameObject.animation.Stop();
			this.gameObject.transform.localPosition = defaultPos;
			propControls.ShakeOver();
		}
	}
}
