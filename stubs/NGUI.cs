// Stand-in for the NGUI widgets, not NGUI: the members the game's scripts set. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int width = 100, height = 100;
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UILabel : UIWidget {
	public string text;
}

public class UITexture : UIWidget {
	public Texture2D mainTexture;
}

public class UIProgressBar : MonoBehaviour {
	public float value;
}

public class UISpriteAnimation : MonoBehaviour {
	public bool loop;
	public int frameIndex;

	public void Reset() {
		frameIndex = 0;
	}
}

public static class Localization {
	public static string language = "English";
}
