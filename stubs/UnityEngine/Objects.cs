// Stand-in for Unity's objects and components: only what the scripts call, no rendering, sound or
// physics. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Dead(Object o) => o is null || o.destroyed;
		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();

		// Marks the object; it leaves the scene at the frame's end.
		public static void Destroy(Object obj)
		{
			// Destroying a component removes its whole object here, unlike Unity, which removes
			// only that component.
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go == null || go.destroyed)
				return;
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			Engine.doomed.Add(go);
		}

		// The original stands for a prefab asset, so the copy is active even when the original is not.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = from.transform.localScale;
			// Only the root's components are copied here, whereas Unity also copies the children
			// and keeps the original's active state.
			foreach (Component c in from.components.Skip(1))
				copy.components.Add(c.CloneTo(copy));
			return copy;
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, kept;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

		public Component AddComponent(string className) => AddComponent(AppDomain.CurrentDomain.GetAssemblies()
			.Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className)).First(t => t != null));

		Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CloneTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour b)
				b.awoken = b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component, IEnumerable
	{
		/// <summary>
		/// This is a plain field, so children do not move with their parent, unlike Unity's world
		/// position.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public IEnumerator GetEnumerator() => Engine.objects.Where(o => o.transform.parent == this).Select(o => o.transform).GetEnumerator();
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class SpriteRenderer : Behaviour { public Sprite sprite; }
	public class TextMesh : Component { public string text; }
	public class Collider2D : Behaviour { public Vector2 size = new Vector2(1, 1); }
	public struct RaycastHit2D { public Vector2 normal; }
	public class Sprite : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color;
		public Rect pixelInset;
	}

	public class Animator : Behaviour
	{
		// The hash of the state last asked for, for a run or test to read.
		public int played;
		public void Play(int stateNameHash) => played = stateNameHash;

		// FNV-1a, the same from run to run.
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name)
				hash = (hash ^ c) * 16777619;
			return (int)hash;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, isPlaying;
		/// <summary>
		/// In this stub isPlaying never turns false again, whereas in Unity it does when the clip
		/// ends or Stop is called.
		/// </summary>
		public void Play() => isPlaying = true;
	}
}
