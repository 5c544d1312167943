using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the scenes that the example builds, with a fresh engine and its own save file.
public abstract class GameTest : IDisposable {
	readonly StringWriter output = new StringWriter();
	readonly TextWriter stdout = Console.Out;
	protected const string Slot = "touch 384 896";

	protected GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"));
		Console.SetOut(output);
		Screen.width = 768;
		Screen.height = 1024;
		Host.Reset();
	}

	public void Dispose() {
		Console.SetOut(stdout);
		Host.Reset();
		File.Delete(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH"));
	}

	// The logo, then the game scene.
	protected static void StartGame() {
		Program.Start();
		Program.Wait(2);
	}

	// Quits, then starts again on the same save, as if that many minutes later.
	protected static void Restart(int minutesAway = 0) {
		Host.Quit();
		PlayerPrefs.SetString("Date", DateTime.Now.AddMinutes(-minutesAway).ToString());
		PlayerPrefs.Save();
		Host.Reset();
		StartGame();
	}

	protected string Log {
		get { return output.ToString(); }
	}

	protected static void Do(params string[] actions) {
		foreach (string action in actions) Program.Do(action);
	}

	protected static GameObject Find(string path) {
		return Program.Find(path);
	}

	protected static string Text(string path) {
		return Find("UI Root/" + path).GetComponent<UILabel>().text;
	}

	protected static string SpriteName(string path) {
		return Find("UI Root/" + path).GetComponent<UISprite>().spriteName;
	}

	protected static bool Active(string path) {
		return Find(path).activeInHierarchy;
	}

	protected static T Script<T>() {
		return GameObject.Find("ScriptObject").GetComponent<T>();
	}

	protected static GameObject[] OnTable(string tag) {
		return Find("SelfCoins").transform.children.Select(c => c.gameObject).Where(o => o.CompareTag(tag)).ToArray();
	}

	// Puts a prefab on the table, as the pusher would bring it to a trigger.
	protected static void Place(string name) {
		GameObject item = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + name), Vector3.zero, Quaternion.identity);
		item.name = name;
		item.transform.parent = Find("SelfCoins").transform;
	}

	// Completes a prize set, as collected pieces do.
	protected static void CompleteSet(int set) {
		for (int i = 0; i < 4; i++) Script<PrizesManager>().CountGainedPriceNumber(set + "-" + i);
		Script<PrizesManager>().UpdateValue();
	}
}
