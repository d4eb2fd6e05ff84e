// Stand-in for the Unity engine's static services: Time, Screen, Input, PlayerPrefs, Debug, Application and
// Resources. Input is set by the frame driver (Engine) for one frame; PlayerPrefs are kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 1f / 30;
		public static float time;
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, F, G }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>The device's tilt; it stays as set until set again.</summary>
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		static bool mouseDown;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static float GetAxis(string axis) => axis == "Horizontal" ? (GetKeyDown(KeyCode.RightArrow) ? 1 : 0) - (GetKeyDown(KeyCode.LeftArrow) ? 1 : 0) : 0;

		/// <summary>Frame driver: a press at this point during the next frame.</summary>
		public static void Tap(Vector3 at) { mousePosition = at; mouseDown = true; }
		/// <summary>Frame driver: a key pressed during the next frame.</summary>
		public static void Press(KeyCode key) => keys.Add(key);

		internal static void EndFrame()
		{
			mouseDown = false;
			keys.Clear();
			touches = new Touch[0];
		}
	}

	/// <summary>Kept in the file named by the environment variable PLAYERPREFS, else playerprefs.txt.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

		static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
			? File.ReadAllLines(FilePath).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var s) && int.TryParse(s, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static string GetString(string key) => Values.TryGetValue(key, out var s) ? s : "";

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(FilePath);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel => Engine.loadedLevel;
		public static string loadedLevelName => Engine.sceneNames[Engine.loadedLevel];
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void LoadLevel(string name) => LoadLevel(Engine.sceneNames.IndexOf(name));
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.assets.TryGetValue(path, out var asset) ? asset : null;
	}
}
