// The tests' shared steps: a clean engine with the example's scenes, frames, input, and clicks on
// the buttons the GUI drew.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Clear();
		Scenes.Register();
		AdBuddizBinding.Calls.Clear();
		VirtualJoystickRegion.VJRnormals = new Vector2();
		GameManager.isPaused = false;
		GameManager.SetCurrentLevel(1);
	}

	// Loads the scene and runs its first frame.
	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Frames(2);
	}

	protected static void Frames(int count)
	{
		for (int frame = 0; frame < count; frame++)
			Engine.Frame();
	}

	protected static void Hold(KeyCode key, int frames)
	{
		Engine.keys.Add(key);
		Frames(frames);
		Engine.keys.Clear();
	}

	protected static void Finger(Vector2 position, TouchPhase phase, int frames = 1)
	{
		Engine.touches = new[] { new Touch { position = position, phase = phase } };
		Frames(frames);
		Engine.touches = new Touch[0];
	}

	// Clicks the middle of the button drawn in the last frame with that label or style.
	protected static void Click(string label)
	{
		Rect rect = Engine.drawn.First(drawing => drawing.kind == "button" && drawing.label == label).rect;
		Engine.click = new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2);
		Engine.Frame();
	}

	protected static GameObject Rabbit => GameObject.Find("Rabbit");
	protected static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
	protected static int Played => Rabbit.GetComponent<Animator>().played;

	// Places a new object with that tag at the rabbit and runs the frame that sets off its trigger.
	protected static GameObject Spawn(string tag)
	{
		GameObject spawned = new GameObject(tag) { tag = tag };
		spawned.AddComponent<Collider2D>();
		spawned.transform.position = Rabbit.transform.position;
		Engine.Frame();
		return spawned;
	}
}
