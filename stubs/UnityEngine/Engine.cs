// Not Unity API: the frame driver of the engine stand-in, used by the host and the tests. It keeps the scenes
// in build order and the assets, builds a scene on load, and runs frames: Awake, Start, Update, coroutines
// and Invoke calls, then the destroys and the scene switch asked for during the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator routine;
			public float due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<string> sceneNames = new List<string>();
		static readonly List<Action> builders = new List<Action>();
		internal static int loadedLevel = -1, pendingLevel = -1, frames;

		/// <summary>The objects of the loaded scene.</summary>
		public static IEnumerable<GameObject> Objects => objects;

		/// <summary>Adds a scene in build order; build creates its objects.</summary>
		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			builders.Add(build);
		}

		public static void ClearScenes()
		{
			sceneNames.Clear();
			builders.Clear();
		}

		/// <summary>An asset or prefab: out of the scene, handed out by Resources.Load(name).</summary>
		public static T AddAsset<T>(string name, T asset) where T : Object
		{
			assets[name] = asset;
			if (asset is GameObject prefab)
				foreach (var o in Tree(prefab))
					objects.Remove(o);
			return asset;
		}

		public static void Load(string name) => Load(sceneNames.IndexOf(name));

		/// <summary>Loads a scene now: the old objects go, the new ones are built and woken.</summary>
		public static void Load(int index)
		{
			foreach (var o in objects.ToList())
				Discard(o);
			objects.Clear();
			timers.Clear();
			destroyQueue.Clear();
			loadedLevel = index;
			Console.WriteLine("== scene " + sceneNames[index]);
			builders[index]();
			Awaken();
		}

		public static void Frame()
		{
			Time.time = ++frames * Time.deltaTime;
			Awaken();
			var scripts = objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var s in scripts.Where(s => !s.started && Live(s)))
			{
				s.started = true;
				if (Call(s, "Start") is IEnumerator routine)
					StartRoutine(s, routine);
			}
			foreach (var s in scripts.Where(s => s.started && Live(s)))
				Call(s, "Update");
			RunTimers();
			Input.EndFrame();
			foreach (var o in destroyQueue.ToList())
				Discard(o);
			destroyQueue.Clear();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
				Frame();
		}

		static bool Live(MonoBehaviour s) => s && s.enabled && s.gameObject.activeInHierarchy;

		static void Awaken()
		{
			foreach (var s in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
				if (!s.awoken && s && s.gameObject.activeInHierarchy)
				{
					s.awoken = true;
					Call(s, "Awake");
				}
		}

		/// <summary>Steps the routine to its next yield and schedules the one after.</summary>
		internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				timers.Add(new Timer { owner = owner, routine = routine, due = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2) });
		}

		static void RunTimers()
		{
			Timer next;
			while ((next = timers.Where(t => t.due <= Time.time + 1e-4f).OrderBy(t => t.due).FirstOrDefault()) != null)
			{
				timers.Remove(next);
				if (!next.owner || !next.owner.gameObject)
					continue;
				if (next.routine != null)
					StartRoutine(next.owner, next.routine);
				else
					Call(next.owner, next.name);
			}
		}

		/// <summary>Calls a method by name, public or not; an exception is logged and play goes on, as in the engine.</summary>
		internal static object Call(object target, string method, object arg = null)
		{
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				return m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in " + target.GetType().Name + "." + method + ": " + e.InnerException);
				return null;
			}
		}

		static IEnumerable<GameObject> Tree(GameObject root) =>
			new[] { root }.Concat(root.transform.Cast<Transform>().SelectMany(child => Tree(child.gameObject)));

		static void Discard(Object o)
		{
			if (o is Component c)
				c.gameObject.components.Remove(c);
			foreach (var go in o is GameObject root ? Tree(root).ToList() : new List<GameObject>())
			{
				objects.Remove(go);
				go.destroyed = true;
				go.components.ForEach(part => part.destroyed = true);
			}
			o.destroyed = true;
		}
	}
}
