// Stand-in for the Unity engine, not Unity: vectors, input, rays, time and the components that
// the game's scripts use. No rendering and no physics simulation: a Rigidbody keeps what is set
// on it, and triggers are entered when the host sends OnTriggerEnter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion { w = 1 };
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum KeyCode { Escape = 27 }

	// What the host hands on lasts one frame.
	public static class Input {
		internal static List<Touch> touches = new List<Touch>();
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static bool mouseDown;
		public static Vector3 mousePosition;

		public static int touchCount {
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetKeyUp(KeyCode key) {
			return keysUp.Contains(key);
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen {
		public static int width { get; set; } = 768;
		public static int height { get; set; } = 1024;
	}

	public static class Random {
		static System.Random random = new System.Random();

		// The upper bound is left out; with max not above min the result is min.
		public static int Range(int min, int max) {
			return max > min ? random.Next(min, max) : min;
		}

		// Both ends in.
		public static float Range(float min, float max) {
			return min + (max - min) * random.Next(int.MaxValue) / (float)(int.MaxValue - 1);
		}
	}

	public static class Mathf {
		public static float Pow(float f, float p) {
			return (float)Math.Pow(f, p);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	// An orthographic camera that looks along +z; orthographicSize is half the screen's height
	// in world units.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get { return Host.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
		}

		public Ray ScreenPointToRay(Vector3 point) {
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 offset = new Vector3((point.x - Screen.width / 2f) * unit, (point.y - Screen.height / 2f) * unit, 0);
			return new Ray { origin = transform.position + offset, direction = new Vector3(0, 0, 1) };
		}
	}

	public static class Physics {
		// The nearest active collider on the mask's layers that the ray crosses, each a box of
		// its size around its object's position.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			float best = distance;
			foreach (Collider c in Host.objects.Where(o => o.activeInHierarchy && (1 << o.layer & layerMask) != 0).SelectMany(o => o.GetComponents<Collider>())) {
				Vector3 low = c.transform.position - c.size * 0.5f, high = c.transform.position + c.size * 0.5f;
				float near = 0, far = best;
				if (!Slab(ray.origin.x, ray.direction.x, low.x, high.x, ref near, ref far) || !Slab(ray.origin.y, ray.direction.y, low.y, high.y, ref near, ref far)
					|| !Slab(ray.origin.z, ray.direction.z, low.z, high.z, ref near, ref far)) continue;
				best = near;
				hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * near };
			}
			return hit.collider != null;
		}

		static bool Slab(float origin, float direction, float low, float high, ref float near, ref float far) {
			if (direction == 0) return origin >= low && origin <= high;
			float a = (low - origin) / direction, b = (high - origin) / direction;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}
	}

	public class Collider : Component {
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour {
	}

	public class MeshRenderer : Component {
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) {
			velocity = velocity + force;
		}
	}

	// Clips are not evaluated: their events come from the host.
	public class Animation : Behaviour {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class AudioSource : Behaviour {
		public void Play() {
			Debug.Log("sound: " + name);
		}
	}

	public class Texture2D : Object {
	}

	public class HideInInspector : Attribute {
	}

	public class Coroutine {
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
