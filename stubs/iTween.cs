// Stand-in for iTween, not iTween: MoveTo, ShakePosition and Stop, each run by a component on the
// object over the frames of its "time".
using Convert = System.Convert;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	bool shake;
	Vector3 start, goal;
	float time, elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// Moves to "position", then sends "oncomplete" to "oncompletetarget".
	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, args, false, target.transform.position, (Vector3)args["position"]);
	}

	// Moves the object by up to "amount" each frame, then puts it back.
	public static void ShakePosition(GameObject target, Hashtable args) {
		Launch(target, args, true, target.transform.localPosition, (Vector3)args["amount"]);
	}

	static void Launch(GameObject target, Hashtable args, bool shake, Vector3 start, Vector3 goal) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.shake = shake;
		tween.start = start;
		tween.goal = goal;
		tween.time = Convert.ToSingle(args["time"]);
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	void Update() {
		elapsed += Time.deltaTime;
		bool done = elapsed >= time;
		if (shake) {
			transform.localPosition = done ? start : start + new Vector3(Random.Range(-goal.x, goal.x), Random.Range(-goal.y, goal.y), Random.Range(-goal.z, goal.z));
		} else {
			transform.position = done ? goal : start + (goal - start) * (elapsed / time);
		}
		if (!done) return;
		enabled = false;
		Destroy(this);
		if (args["oncomplete"] is string method) ((GameObject)args["oncompletetarget"] ?? gameObject).SendMessage(method);
	}
}
