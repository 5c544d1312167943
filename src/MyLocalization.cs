/*
 * Chooses the UI language on Awake, from the saved LanguageSettings preference or, on first run,
 * from the device language. Each tap handler applies a choice by setting Localization.language,
 * ticking one checkbox sprite, swapping the welcome texture and saving the choice.
 */
using UnityEngine;
public class MyLocalization : MonoBehaviour {
	public UITexture WelcomDialog;
	public Texture2D tex_zh;
	public Texture2D tex_jp;
	public Texture2D tex_en;
	public UISprite ui_zh;
	public UISprite ui_jp;
	public UISprite ui_en;
	


	void Awake (){
		bool hasLanguageSettings = PlayerPrefs.HasKey("LanguageSettings");
		if (!hasLanguageSettings){
			string systemLanguage = Application.systemLanguage.ToString ();
			// Any device language other than Chinese or Japanese falls back to English.
			if (systemLanguage == SystemLanguage.Chinese.ToString ()) {
				ZH_Tap ();
			} else if (systemLanguage == SystemLanguage.Japanese.ToString ()) {
				JP_Tap ();
			} else {
				EN_Tap ();
			}
		} else {
			// Any other saved string is treated as English, and EN_Tap then overwrites the stored
			// value with English.
			Localization.language = PlayerPrefs.GetString ("LanguageSettings");
			if (Localization.language == "Chinese"){
				ZH_Tap ();
			}else if (Localization.language == "Japanese"){
				JP_Tap ();
			}else {
				EN_Tap ();
			}
		}

	}

	public void ZH_Tap (){
		Localization.language = "Chinese";
		ui_zh.spriteName = "checkbox_on";
		ui_jp.spriteName = "checkbox_off";
		ui_en.spriteName = "checkbox_off";

		WelcomDialog.mainTexture = tex_zh;
		// Because the handler saves, the first Awake also stores the detected language, so later
		// runs take the saved branch.
		PlayerPrefs.SetString ("LanguageSettings","Chinese");
	}

	public void JP_Tap (){
		Localization.language = "Japanese";
		ui_zh.spriteName = "checkbox_off";
		ui_jp.spriteName = "checkbox_on";
		ui_en.spriteName = "checkbox_off";

		WelcomDialog.mainTexture = tex_jp;
		PlayerPrefs.SetString ("LanguageSettings","Japanese");
	}

	public void EN_Tap (){
		Localization.language = "English";
		ui_zh.spriteName = "checkbox_off";
		ui_jp.spriteName = "checkbox_off";
		ui_en.spriteName = "checkbox_on";
	
		WelcomDialog.mainTexture = tex_en;
		PlayerPrefs.SetString ("LanguageSettings","English");
	}
}
