// The engine's part: starts the logo scene, steps frames of a fixed length and hands on one
// action a line from standard input, as the engine hands on what a player does. The end of the
// input quits the game as the engine does.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public const float Frame = 0.02f;

	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			try {
				Do(line);
			} catch (Exception e) {
				Console.WriteLine("cannot do \"" + line + "\": " + e.Message);
			}
		}
		Host.Quit();
	}

	public static void Start() {
		Scenes.Register();
		Host.LoadScene("Logo");
		Host.Step(Frame);
	}

	// Each action is followed by one frame; "quit" is Main's.
	public static void Do(string line) {
		string[] a = line.Trim().Split(' ');
		string path = string.Join(" ", a.Skip(1));
		switch (a[0]) {
		case "touch":
			Host.Touch(new Vector2(float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture)));
			break;
		case "send":
			Find(string.Join(" ", a.Skip(1).Take(a.Length - 2))).SendMessage(a[a.Length - 1]);
			break;
		case "enter":
			Find(a[1]).SendMessage("OnTriggerEnter", Find(a[2]).GetComponent<Collider>());
			break;
		case "key":
			Host.KeyUp(Enum.Parse<KeyCode>(a[1]));
			break;
		case "wait":
			Wait(float.Parse(a[1], CultureInfo.InvariantCulture));
			return;
		case "show":
		case "hide":
			Find(path).SetActive(a[0] == "show");
			break;
		case "pause":
		case "resume":
			Host.Pause(a[0] == "pause");
			break;
		case "look":
			Console.WriteLine(Look(Find(path)));
			return;
		default:
			if (a[0] != "" && !a[0].StartsWith("#")) Console.WriteLine("unknown action: " + line);
			return;
		}
		Host.Step(Frame);
	}

	public static void Wait(float seconds) {
		for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Host.Step(Frame);
	}

	// Inactive objects too, as the scene's own open and close of a dialog reaches them.
	public static GameObject Find(string path) {
		return GameObject.Find(path, true) ?? throw new ArgumentException("no object " + path);
	}

	public static string Look(GameObject go) {
		string s = go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.position;
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		UITexture texture = go.GetComponent<UITexture>();
		if (label != null) s += ", text \"" + label.text + "\"";
		if (sprite != null) s += ", sprite " + sprite.spriteName;
		if (texture != null) s += ", texture " + texture.mainTexture + ", size " + texture.width + "x" + texture.height;
		if (go.transform.children.Count > 0) s += ", children " + string.Join(" ", go.transform.children.Select(c => c.name));
		return s;
	}
}
