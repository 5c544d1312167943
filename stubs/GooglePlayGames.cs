// Stand-in for the Google Play Games plug-in, not the plug-in: sign-in is Social's in the engine
// stand-in.
using UnityEngine;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static void Activate() {
			Debug.Log("PlayGamesPlatform activated");
		}
	}
}
