using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It builds the scenes, loads the first and plays the game from typed
/// commands, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Load(0);
		string line;
		while ((line = Console.ReadLine()) != null && Command(line)) { }
	}

	/// <summary>Runs one typed command; false on quit.</summary>
	public static bool Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "tap":
				Tap(arg);
				break;
			case "key" when Enum.TryParse(arg, out KeyCode key):
				Input.Press(key);
				Engine.Frame();
				break;
			case "swipe" when new[] { "up", "down", "left", "right" }.Contains(arg):
				Swipe(arg);
				break;
			case "tilt" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float x):
				Input.acceleration = new Vector3(x, 0, 0);
				break;
			case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				Engine.Run(seconds);
				break;
			case "show":
				Show();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + line + " (tap NAME, key NAME, swipe up|down|left|right, tilt X, wait SECONDS, show, quit)");
				break;
		}
		return true;
	}

	/// <summary>Presses the middle of the GUI texture NAME for one frame, if it is on the screen.</summary>
	static void Tap(string name)
	{
		var button = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.guiTexture && o.guiTexture.enabled);
		if (button == null)
		{
			Console.WriteLine("no button " + name + " here");
			return;
		}
		var at = Middle(button.guiTexture);
		if (!OnScreen(at))
		{
			Console.WriteLine(name + " is off the screen");
			return;
		}
		Input.Tap(at);
		Engine.Frame();
	}

	static Vector3 Middle(GUITexture gui)
	{
		var rect = gui.GetScreenRect();
		return new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0);
	}

	static bool OnScreen(Vector3 point) => new Rect(0, 0, Screen.width, Screen.height).Contains(point);

	/// <summary>A finger put down in the middle of the screen and lifted 300 pixels away on the next frame.</summary>
	static void Swipe(string direction)
	{
		float x = Screen.width / 2f, y = Screen.height / 2f;
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
		Engine.Frame();
		x += direction == "left" ? -300 : direction == "right" ? 300 : 0;
		y += direction == "down" ? -300 : direction == "up" ? 300 : 0;
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Ended } };
		Engine.Frame();
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			if (o.guiText && o.guiText.enabled)
				Console.WriteLine("  text " + o.name + ": " + o.guiText.text);
			if (o.GetComponent<TextMesh>())
				Console.WriteLine("  text " + o.name + ": " + o.GetComponent<TextMesh>().text);
			if (o.guiTexture && o.guiTexture.enabled && OnScreen(Middle(o.guiTexture)))
				Console.WriteLine("  texture " + o.name + ": " + o.guiTexture.texture.name);
		}
	}
}
