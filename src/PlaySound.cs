/*
 * Plays coin and prop sounds and keeps the sound on/off switch in step with its toggle sprite. The
 * switch is stored in PlayerPrefs key my_music as 1 or 0, and other components read musicSwitch
 * before playing their own clips.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
	public AudioSource bulldozer;
	
	private AudioSource btnG2;
	private AudioSource btnG3;
	
	private AudioSource LevelUpAudio;
	
	public bool musicSwitch = true;
	public UISprite ui_music;
	System.Random rand = new System.Random();
	
	// Use this for initialization
	void Start () {
		btnG2 = GameObject.Find("Audio/Coin2").GetComponent<AudioSource>();
		btnG3 = GameObject.Find("Audio/Coin3").GetComponent<AudioSource>();
		LevelUpAudio = GameObject.Find("Audio/LevelUp").GetComponent<AudioSource>();
		// On first run the switch defaults to on and is saved.
		if (!PlayerPrefs.HasKey("my_music")) {
			PlayerPrefs.SetInt("my_music",1);
			music_status(true);
			return;
		}
		if (PlayerPrefs.GetInt("my_music") == 1) {
			music_status(true);
		} else {
			music_status(false);
		}
	}
	
	void OnTriggerEnter(Collider other) {//获得碰撞通知
		if (other.CompareTag("Coin") || other.CompareTag("Prop")) {
			if (musicSwitch) {
				// Next(1,3) returns 1 or 2, so each pickup plays one of the two coin clips at
				// random.
				int num = rand.Next(1,3);// (1,3)
				if (num == 1) {
					btnG2.Play();
				}else if(num == 2) {
					btnG3.Play();
				}
			}
		}
	}
	
	/// <summary>
	/// Flips the stored value and updates the flag and the sprite together.
	/// </summary>
	public void MusicContorl(){
		if (PlayerPrefs.GetInt("my_music") == 1) {
			PlayerPrefs.SetInt("my_music",0);
			music_status(false);
		} else {
			PlayerPrefs.SetInt("my_music",1);
			music_status(true);
		}
	}
	
	private void music_status(bool status){
		if (status) {
			ui_music.spriteName = "yinyuekai";
			musicSwitch = true;
		} else {
			ui_music.spriteName = "yinyueguan";
			musicSwitch = false;
		}
	}
	
	public void PlayBulldozerSound(){
		if (musicSwitch) {
			bulldozer.Play();
		}
	}
	
	public void PlayLevelUpAudio(){
		if (musicSwitch) {
			LevelUpAudio.Play();
		}
	}
}
