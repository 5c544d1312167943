/*
 * Shows a child named "Sprite" for a pickup animation, or restarts it as a looping level-up
 * animation, and destroys its own object when DestHandler is called. Start must find the child
 * first.
 */
using UnityEngine;

public class DestAnimHandler : MonoBehaviour {

	private Transform getAnimtram;

	// Use this for initialization
	void Start () {
		getAnimtram = transform.FindChild("Sprite");
	}

	public void EnableGetObjAnim(){
		getAnimtram.gameObject.SetActive(true);
	}

	public void EnableLevelUpAnim(){

		getAnimtram.gameObject.SetActive(true);
		getAnimtram.GetComponent<UISpriteAnimation>().Reset();
		getAnimtram.GetComponent<UISpriteAnimation>().loop = true;
	}


	public void DestHandler(){

		DestroyObject(transform.gameObject);
	}
}
