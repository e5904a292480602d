// Stand-in for the engine's rendering, audio, text, camera and physics components: plain holders
// of what the scripts set; nothing is drawn or played, gravity and rotation are not simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	/// <summary>A blank placeholder of the given size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		internal Material() { }

		internal Material(Material source)
		{
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}
	}

	/// <summary>One material per renderer: material and sharedMaterial are the same.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		Material ownMaterial = new Material();

		public Material material { get { return ownMaterial; } }
		public Material sharedMaterial { get { return ownMaterial; } }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/// <summary>Keeps the clip and whether it plays; no sound is made.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>A camera ray: from its origin along +z.</summary>
	public struct Ray
	{
		public Vector3 origin;

		public Ray(Vector3 origin)
		{
			this.origin = origin;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	/// <summary>Orthographic, looking along +z whatever its rotation.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = transform.position + new Vector3((position.x - 0.5f) * 2 * HalfWidth, (position.y - 0.5f) * 2 * orthographicSize, 0);
			return new Ray(origin);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			return new Vector3((offset.x / (2 * HalfWidth) + 0.5f) * Screen.width, (offset.y / (2 * orthographicSize) + 0.5f) * Screen.height, offset.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual bool GetBounds(out Vector3 min, out Vector3 max)
		{
			min = max = Vector3.zero;
			return false;
		}
	}

	/// <summary>A box of size around center, both scaled by the object's scale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override bool GetBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 middle = transform.position + Vector3.Scale(scale, center);
			Vector3 half = Vector3.Scale(scale, size) * 0.5f;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = middle - half;
			max = middle + half;
			return true;
		}
	}

	/// <summary>Moves its object by velocity each physics step; no gravity acts.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		public void Sleep() { }

		public void AddForce(float x, float y, float z)
		{
			velocity = velocity + new Vector3(x, y, z);
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			touching.Clear();
		}

		static List<Collider> ActiveColliders()
		{
			var colliders = new List<Collider>();
			foreach (GameObject go in Engine.Objects.ToArray())
				if (go.active)
					foreach (Component component in go.components)
						if (component is Collider && ((Collider)component).enabled)
							colliders.Add((Collider)component);
			return colliders;
		}

		/// <summary>Moves the bodies, then sends OnTriggerEnter / Stay / Exit for overlapping pairs
		/// where one collider is a trigger and one of the two objects has a Rigidbody.</summary>
		internal static void Step(float deltaTime)
		{
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				Rigidbody body = go.active ? go.rigidbody : null;
				if (body != null)
					go.transform.position = go.transform.position + body.velocity * deltaTime;
			}
			List<Collider> colliders = ActiveColliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || (a.rigidbody == null && b.rigidbody == null) || Root(a) == Root(b))
						continue;
					Vector3 minA, maxA, minB, maxB;
					if (!a.GetBounds(out minA, out maxA) || !b.GetBounds(out minB, out maxB))
						continue;
					if (minA.x < maxB.x && minB.x < maxA.x && minA.y < maxB.y && minB.y < maxA.y && minA.z < maxB.z && minB.z < maxA.z)
						now.Add((a, b));
				}
			}
			foreach (var pair in now)
				Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching)
				if (!now.Contains(pair) && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2))
					Send(pair, "OnTriggerExit");
			touching = now;
		}

		static Transform Root(Collider collider)
		{
			Transform t = collider.transform;
			while (t.parent != null)
				t = t.parent;
			return t;
		}

		static void Send((Collider, Collider) pair, string message)
		{
			Engine.SendEngineMessage(pair.Item1.gameObject, message, pair.Item2);
			Engine.SendEngineMessage(pair.Item2.gameObject, message, pair.Item1);
		}

		/// <summary>The nearest enabled box collider of an active object that the ray crosses.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			Vector3 o = ray.origin;
			foreach (Collider collider in ActiveColliders())
			{
				Vector3 min, max;
				if (!collider.GetBounds(out min, out max) || o.x < min.x || o.x > max.x || o.y < min.y || o.y > max.y || max.z < o.z)
					continue;
				float distance = Math.Max(0, min.z - o.z);
				if (distance < nearest)
				{
					nearest = distance;
					hit.transform = collider.transform;
				}
			}
			return hit.transform != null;
		}
	}
}
