// A stand-in for the Unity engine, not the engine: the frame loop and scene loading that the host
// (the example or a test) drives, with the engine services the scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();
		internal static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
		internal static int pendingScene = -1;
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static List<Component> asleep;

		/// The texts drawn by GUI in the last frame.
		public static readonly List<string> drawn = new List<string>();
		public static int scene = -1, frames;

		/// Registers what builds the scene of a build-settings index.
		public static void Register(int index, Action build) { builders[index] = build; }

		/// Runs one frame with these names held down.
		public static void Frame(params string[] names) {
			if (pendingScene >= 0) Load();
			heldBefore = held;
			held = new HashSet<string>(names);
			Run("FixedUpdate");
			foreach (Rigidbody body in Find<Rigidbody>()) {
				if (body.useGravity) body.velocity += new Vector3(0, -9.81f, 0) * Time.fixedDeltaTime;
				body.transform.position += body.velocity * Time.fixedDeltaTime;
			}
			Run("Update");
			drawn.Clear();
			Run("OnGUI");
			foreach (Object o in destroyed.ToArray()) Remove(o);
			destroyed.Clear();
			++frames;
		}

		/// Starts a new play session with no objects left.
		public static void Reset() {
			foreach (GameObject g in objects.ToArray()) Remove(g);
			started.Clear();
			pendingScene = scene = -1;
			frames = 0;
			held.Clear();
			drawn.Clear();
		}

		/// The live components of type T on active objects.
		public static List<T> Find<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeSelf) foreach (Component c in g.components) if (c is T t && c) found.Add(t);
			return found;
		}

		static void Load() {
			foreach (GameObject g in objects.ToArray())
				if (!g.transform.parent && !g.kept) Remove(g);
			scene = pendingScene;
			pendingScene = -1;
			// As in a scene file, every object is built before any of them wakes.
			asleep = new List<Component>();
			if (builders.TryGetValue(scene, out Action build)) build();
			List<Component> woken = asleep;
			asleep = null;
			foreach (Component c in woken) Wake(c);
		}

		internal static void Wake(Component c) {
			if (asleep != null) asleep.Add(c);
			else if (c.gameObject.activeSelf) Call(c, "Awake");
		}

		static void Run(string method) {
			// Start runs once, before anything else, for each enabled behaviour.
			for (bool again = true; again;) {
				again = false;
				foreach (MonoBehaviour b in Find<MonoBehaviour>())
					if (b.enabled && started.Add(b)) { again = true; Call(b, "Start"); }
			}
			foreach (MonoBehaviour b in Find<MonoBehaviour>())
				if (started.Contains(b) && b.enabled && b) Call(b, method);
		}

		static void Call(object target, string method) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static void Remove(Object o) {
			if (o.destroyed) return;
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
				foreach (Component c in g.components.ToArray()) Remove(c);
				g.transform.parent = null;
				objects.Remove(g);
			} else {
				((Component)o).gameObject.components.Remove((Component)o);
				if (o is MonoBehaviour) Call(o, "OnDestroy");
			}
			o.destroyed = true;
		}
	}

	public static class Application {
		/// Takes effect at the start of the next frame.
		public static void LoadLevel(int index) { Host.pendingScene = index; }
	}

	public static class Time {
		public const float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
	}

	public static class Input {
		public static bool GetButton(string name) { return Host.held.Contains(name); }

		public static bool anyKeyDown { get { return !Host.heldBefore.IsSupersetOf(Host.held); } }

		internal static bool GetButtonDown(string name) { return Host.held.Contains(name) && !Host.heldBefore.Contains(name); }
	}

	public static class Screen {
		public const int width = 800, height = 600;
	}

	public static class Debug {
		public static void LogWarning(object message) { Console.Error.WriteLine(message); }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
	}

	public class BoxCollider : Component {}

	public class Camera : Behaviour {
		public static Camera[] allCameras { get { return Host.Find<Camera>().FindAll(c => c.enabled).ToArray(); } }
		public static Camera main { get { Camera[] all = allCameras; return all.Length > 0 ? all[0] : null; } }

		/// A perspective projection with a 60 degree field of view.
		public Vector3 WorldToViewportPoint(Vector3 point) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float h = MathF.Tan(MathF.PI / 6) * p.z, w = h * Screen.width / Screen.height;
			return new Vector3(0.5f + 0.5f * p.x / w, 0.5f + 0.5f * p.y / h, p.z);
		}
	}
}
