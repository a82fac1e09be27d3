// The example plays the engine's part: it loads the Home scene, then reads the player's input from
// standard input, one command a line, runs the frames and prints what the screen shows.
using System;
using UnityEngine;

Scenes.Register();
Application.LoadLevel("Home");
Frames(1);
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	int count = 1;
	Vector2 point = new Vector2();
	KeyCode key = default;
	bool read = (word.Length > 0 ? word[0] : "") switch
	{
		"click" => word.Length == 3 && float.TryParse(word[1], out point.x) && float.TryParse(word[2], out point.y),
		"touch" => word.Length is 3 or 4 && float.TryParse(word[1], out point.x) && float.TryParse(word[2], out point.y)
			&& (word.Length == 3 || int.TryParse(word[3], out count)),
		"key" => word.Length is 2 or 3 && Enum.TryParse(word[1], out key) && (word.Length == 2 || int.TryParse(word[2], out count)),
		"wait" => word.Length == 2 && int.TryParse(word[1], out count),
		_ => false,
	};
	if (!read)
	{
		Console.WriteLine("cannot read: " + line);
		continue;
	}
	if (word[0] == "click")
	{
		Engine.click = point;
		Frames(1);
	}
	else if (word[0] == "key")
	{
		Engine.keys.Add(key);
		Frames(count);
		Engine.keys.Clear();
	}
	else if (word[0] == "touch")
	{
		// Began, then Stationary, then lifted in one more frame.
		for (int frame = 0; frame <= count; frame++)
		{
			TouchPhase phase = frame == 0 ? TouchPhase.Began : frame < count ? TouchPhase.Stationary : TouchPhase.Ended;
			Engine.touches = new[] { new Touch { position = point, phase = phase } };
			if (!Frames(1))
				break;
		}
		Engine.touches = new Touch[0];
	}
	else
		Frames(count);
	Print();
}

// Runs frames; when a scene loads, one more frame draws it and the command stops there.
static bool Frames(int count)
{
	for (int frame = 0; frame < count; frame++)
	{
		string scene = Application.loadedLevelName;
		Engine.Frame();
		if (Application.loadedLevelName != scene)
		{
			Engine.Frame();
			return false;
		}
	}
	return true;
}

static void Print()
{
	Console.WriteLine("scene " + Application.loadedLevelName);
	foreach (Engine.Drawing drawing in Engine.drawn)
		Console.WriteLine($"  {drawing.kind} {drawing.label} {drawing.rect}");
	foreach (GameObject shown in Engine.Active())
	{
		if (shown.GetComponent<TextMesh>() is TextMesh text)
			Console.WriteLine($"  text {shown.name}: {text.text?.Replace("\n", " ")}");
		if (shown.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && sprite.enabled)
			Console.WriteLine($"  sprite {shown.name} {sprite.sprite?.name}");
		if (shown.GetComponent<GUITexture>() is GUITexture touchArea && touchArea.enabled)
			Console.WriteLine($"  touch area {shown.name} {touchArea.pixelInset} (from the bottom left)");
	}
	if (GameObject.Find("Rabbit") is GameObject rabbit)
		Console.WriteLine($"  Rabbit at {rabbit.transform.position}");
}
