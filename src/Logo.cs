/*
 * Sets the logo texture when the object wakes, then scales the widget so a 1536 by 2048 frame fits
 * inside the screen.
 */
using UnityEngine;

public class Logo : MonoBehaviour {
	
	public UITexture logo;
	public Texture2D en_tex_2048;
	
	void Awake(){
		logo.mainTexture = en_tex_2048;
		float whScaleFactor = Screen.width/1536.0f;
		if (whScaleFactor*2048 > Screen.height) {
			whScaleFactor = Screen.height/2048.0f;
		}
		logo.width = (int)(logo.width * whScaleFactor);
		logo.height = (int)(logo.height * whScaleFactor);
	}
}
