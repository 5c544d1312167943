/*
 * Forwards bulldozer sound requests to the PlaySound component on the object named PlaySound#.
 */
using UnityEngine;

public class PropSound : MonoBehaviour {
	private PlaySound playSound;
	// Use this for initialization
	void Start () {
		playSound = GameObject.Find("PlaySound#").GetComponent<PlaySound>();
	}
	
	public void PlayBulldozerSound(){
		playSound.PlayBulldozerSound();
	}
}
