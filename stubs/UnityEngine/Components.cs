// Stand-in for the Unity engine's components and assets: GUI elements, textures, materials, renderers,
// sound, camera, animator and the box physics of CharacterController. Nothing is drawn or played;
// each keeps the state the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 100, height = 60;
	}

	public class Material : Object { }
	public class AudioClip : Object { public float length = 0.5f; }
	public class WaitForSeconds { public readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;

		/// <summary>In pixels: x = position.x * Screen.width + pixelInset.x, likewise y.</summary>
		public Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
	}

	public class TextMesh : Component { public string text = ""; }
	public class Renderer : Component { public Material material; }
	public class Rigidbody : Component { }
	public class Animator : Behaviour { public void SetTrigger(string name) { } }
	public class Camera : Behaviour { public float aspect => (float)Screen.width / Screen.height; }
	public static class AudioListener { public static float volume = 1; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { }
	}

	/// <summary>A box of the given size centred on the object's position.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;
		internal virtual Vector3 Centre => transform.position;
		internal virtual Vector3 Size => size;

		internal bool Overlaps(Vector3 min, Vector3 max)
		{
			Vector3 c = Centre, h = Size * 0.5f;
			return min.x < c.x + h.x && max.x > c.x - h.x && min.y < c.y + h.y && max.y > c.y - h.y && min.z < c.z + h.z && max.z > c.z - h.z;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	/// <summary>
	/// Moves its body on the ground plane y = 0. After each move the box it swept is tested against every
	/// other active collider: triggers send OnTriggerEnter/Stay/Exit, solid ones OnControllerColliderHit.
	/// </summary>
	public class CharacterController : Collider
	{
		public float height = 2;
		public Vector3 center;
		HashSet<Collider> touching = new HashSet<Collider>();
		internal override Vector3 Centre => transform.position + center;
		internal override Vector3 Size => new Vector3(size.x, height, size.z);

		public bool isGrounded => transform.position.y <= 0;

		public void Move(Vector3 motion)
		{
			Vector3 fromMin = Centre - Size * 0.5f, fromMax = Centre + Size * 0.5f;
			var to = transform.position + motion;
			if (to.y < 0)
				to.y = 0;
			transform.position = to;
			Vector3 toMin = Centre - Size * 0.5f, toMax = Centre + Size * 0.5f;
			var min = new Vector3(System.Math.Min(fromMin.x, toMin.x), System.Math.Min(fromMin.y, toMin.y), System.Math.Min(fromMin.z, toMin.z));
			var max = new Vector3(System.Math.Max(fromMax.x, toMax.x), System.Math.Max(fromMax.y, toMax.y), System.Math.Max(fromMax.z, toMax.z));
			var now = new HashSet<Collider>();
			var others = Engine.objects.Where(o => o != gameObject && o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
			foreach (var other in others.Where(o => o.Overlaps(min, max)))
			{
				if (!other.isTrigger)
				{
					gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = other });
					continue;
				}
				now.Add(other);
				gameObject.SendMessage(touching.Contains(other) ? "OnTriggerStay" : "OnTriggerEnter", other);
			}
			foreach (var gone in touching.Where(c => c && !now.Contains(c)))
				gameObject.SendMessage("OnTriggerExit", gone);
			touching = now;
		}
	}
}
