// Stand-in for Unity's services: saved prefs, scenes, resources, screen, time, log, input and the
// immediate-mode GUI. Only the members the scripts call; Engine.cs feeds them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		// Loaded at the end of the frame, as in Unity.
		public static void LoadLevel(string name) => Engine.levelToLoad = name;
	}

	public static class Resources
	{
		// One Sprite per file under Resources/<path> beside the assembly, in file-name order.
		public static Object[] LoadAll(string path, Type systemTypeInstance) =>
			Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => (Object)new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
	}

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Time
	{
		public static float deltaTime => 1f / 60;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow, Space, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		// Screen pixels from the bottom-left corner, as Unity gives them.
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle FindStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out GUIStyle style))
				styles[styleName] = style = new GUIStyle { name = styleName };
			return style;
		}
	}

	// Draws nothing: it records what was drawn, with the rect on screen, and answers the host's click.
	public static class GUI
	{
		internal static Vector2 origin;

		public static bool Button(Rect position, string text, GUIStyle style) => Press(position, string.IsNullOrEmpty(text) ? style?.name : text);
		public static bool Button(Rect position, Texture image) => Press(position, image?.name);
		public static void DrawTexture(Rect position, Texture image) => Draw("texture", position, image?.name);
		public static void BeginGroup(Rect position) => origin = new Vector2(origin.x + position.x, origin.y + position.y);
		public static void EndGroup() => origin = new Vector2();

		static Rect Draw(string kind, Rect position, string label)
		{
			Rect onScreen = new Rect(origin.x + position.x, origin.y + position.y, position.width, position.height);
			Engine.drawn.Add(new Engine.Drawing(kind, onScreen, label));
			return onScreen;
		}

		static bool Press(Rect position, string label)
		{
			Rect onScreen = Draw("button", position, label);
			if (!(Engine.click is Vector2 point && onScreen.Contains(point)))
				return false;
			Engine.click = null;
			return true;
		}
	}
}
