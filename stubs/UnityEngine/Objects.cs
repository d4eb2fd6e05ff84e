// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): objects live in the scene that Engine builds; messages are sent by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a scene of objects, each holding a list of components with its Transform added first;
	/// the GameObject constructor registers every object with Engine, which Find and FindWithTag
	/// search, and Instantiate copies a hierarchy recursively, cloning each non-Transform component
	/// and clearing a script's awake and start flags.
	/// </summary>
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		/// <summary>False when null or destroyed, as the engine's objects test.</summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) => Engine.destroyQueue.Add(o);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here; any other object throws InvalidCastException,
			// while Unity's Instantiate also accepts components.
			var clone = Clone((GameObject)original, null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			foreach (var c in source.components.Where(c => !(c is Transform)))
				copy.components.Add(c.CloneFor(copy));
			foreach (Transform child in source.transform)
				Clone(child.gameObject, copy.transform);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		/// <summary>Adds the object to the scene being built or played.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public GUITexture guiTexture => GetComponent<GUITexture>();
		public GUIText guiText => GetComponent<GUIText>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();

		/// <summary>Calls the named method on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, value);
		}

		/// <summary>Active objects only.</summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public GUITexture guiTexture => gameObject.guiTexture;
		public GUIText guiText => gameObject.guiText;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;
		public Camera camera => gameObject.camera;

		internal Component CloneFor(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			if (copy is MonoBehaviour script)
				script.awoken = script.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Debug.Log(message);

		/// <summary>Runs the named IEnumerator method at once up to its first yield.</summary>
		public void StartCoroutine(string methodName) => Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName));

		public void Invoke(string methodName, float time) => Engine.timers.Add(new Engine.Timer { owner = this, name = methodName, due = Time.time + time });

		public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.name == methodName && t.routine == null);
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		/// <summary>A child's position follows its parent's.</summary>
		public Vector3 position
		{
			// Only the parent's position is added, so parent rotation and scale are ignored,
			// unlike Unity, which applies both.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }

		public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);

		/// <summary>Turns a local direction by the yaw (y angle) into world space.</summary>
		public Vector3 TransformDirection(Vector3 v)
		{
			// Only the y angle is used, unlike Unity, which applies the full rotation.
			double yaw = eulerAngles.y * Math.PI / 180;
			float sin = (float)Math.Sin(yaw), cos = (float)Math.Cos(yaw);
			return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
