// Stand-in for the host side of the engine, which no script calls: the example and the tests use it
// to build scenes, feed input, run frames and read what the GUI drew.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public record Drawing(string kind, Rect rect, string label);

		// The builders of the scenes' objects, by scene name; a name with none loads an empty scene.
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		// Input for the frames to come: keys held, touches, and a click at a point (top-left origin)
		// that the first GUI.Button holding it takes.
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static Vector2? click;
		// What OnGUI drew in the last frame.
		public static readonly List<Drawing> drawn = new List<Drawing>();

		internal static readonly List<GameObject> objects = new List<GameObject>(), doomed = new List<GameObject>();
		internal static string levelToLoad;
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy).ToList();

		public static void Frame()
		{
			Input.heldBefore = Input.held;
			Input.held = new HashSet<KeyCode>(keys);
			Input.touches = touches;
			foreach (MonoBehaviour b in Behaviours(b => !b.awoken))
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours(b => b.enabled && !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			Triggers();
			Send("Update");
			Send("LateUpdate");
			drawn.Clear();
			Send("OnGUI");
			click = null;
			RemoveDoomed();
			if (levelToLoad != null)
				Load();
		}

		// Destroys every object and empties PlayerPrefs, for tests.
		public static void Clear()
		{
			objects.ForEach(Object.Destroy);
			objects.Clear();
			doomed.Clear();
			touching.Clear();
			drawn.Clear();
			PlayerPrefs.DeleteAll();
			keys.Clear();
			touches = new Touch[0];
			click = null;
			levelToLoad = null;
			Application.loadedLevelName = "";
			Input.held = new HashSet<KeyCode>();
		}

		static void Load()
		{
			string name = levelToLoad;
			levelToLoad = null;
			objects.Where(o => !o.kept).ToList().ForEach(Object.Destroy);
			RemoveDoomed();
			touching.Clear();
			Application.loadedLevelName = name;
			if (scenes.TryGetValue(name, out Action build))
				build();
			foreach (MonoBehaviour b in Behaviours(b => b.gameObject.kept))
				Call(b, "OnLevelWasLoaded", 0);
		}

		static void RemoveDoomed()
		{
			objects.RemoveAll(doomed.Contains);
			doomed.Clear();
		}

		static List<MonoBehaviour> Behaviours(Func<MonoBehaviour, bool> which) =>
			Active().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(which).ToList();

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Behaviours(b => true))
				if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					Call(b, message);
		}

		static void Call(MonoBehaviour b, string message, params object[] args) =>
			b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

		// Boxes of Collider2D size centred on the objects' positions; both sides hear of a new overlap,
		// disabled behaviours too.
		static void Triggers()
		{
			List<GameObject> bodies = Active().Where(o => o.GetComponent<Collider2D>() != null).ToList();
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
					if (Overlap(bodies[i], bodies[j]))
						now.Add((bodies[i], bodies[j]));
			foreach ((GameObject a, GameObject b) in now.Where(pair => !touching.Contains(pair)).ToList())
			{
				var calls = a.components.OfType<MonoBehaviour>().Select(m => (m, other: b))
					.Concat(b.components.OfType<MonoBehaviour>().Select(m => (m, other: a))).ToList();
				foreach (var (m, other) in calls)
					Call(m, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
			}
			touching = now;
		}

		static bool Overlap(GameObject a, GameObject b)
		{
			Vector2 sa = a.GetComponent<Collider2D>().size, sb = b.GetComponent<Collider2D>().size;
			Vector3 pa = a.transform.position, pb = b.transform.position;
			return Math.Abs(pa.x - pb.x) < (sa.x + sb.x) / 2 && Math.Abs(pa.y - pb.y) < (sa.y + sb.y) / 2;
		}
	}
}
