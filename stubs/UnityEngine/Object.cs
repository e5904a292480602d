// Stand-in for the engine's object model (Object, GameObject, Component, Transform): the
// members that the scripts in src/ call, plus new GameObject(name) and AddComponent for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool IsDestroyed()
		{
			return destroyed;
		}

		/// <summary>False for null or a destroyed object.</summary>
		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.IsDestroyed();
		}

		/// <summary>Clones a GameObject with its children and components; references inside the
		/// original point at their clones. The clone is a root named name(Clone).</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here, because a Component original throws at this
			// cast. Unity clones the component's whole object and returns the copied component.
			var source = (GameObject)original;
			var map = new Dictionary<object, object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneTree(source, null, map, pairs);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.eulerAngles = rotation.eulerAngles;
			foreach (var pair in pairs)
			{
				for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(pair.Value, MapValue(field.GetValue(pair.Key), map));
				}
			}
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.activeSelf = source.activeSelf;
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.SetParentLocal(parent);
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localScale = source.transform.localScale;
			clone.transform.eulerAngles = source.transform.eulerAngles;
			foreach (Component component in source.components)
			{
				if (component is Transform)
					continue;
				var copy = (Component)Activator.CreateInstance(component.GetType(), true);
				clone.Attach(copy);
				map[component] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(component, copy));
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, clone.transform, map, pairs);
			return clone;
		}

		static object MapValue(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value != null && !(value is string) && !(value is ValueType) && map.TryGetValue(value, out mapped))
				return mapped;
			// Each clone gets its own copy of a Material field, while Unity's clones share the
			// original's material.
			if (value is Material)
				return new Material((Material)value);
			if (value is System.Array)
			{
				var array = (System.Array)((System.Array)value).Clone();
				for (int i = 0; i < array.Length; i++)
					array.SetValue(MapValue(array.GetValue(i), map), i);
				return array;
			}
			return value;
		}

		/// <summary>Removes the object (a GameObject with its children) at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			// A component passed in throws at this cast, so only whole objects can be removed.
			// Unity's Destroy removes just that component.
			Engine.ToDestroy.Add((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Objects.Add(this);
		}

		/// <summary>Get: active in the hierarchy; set: the object's own flag.</summary>
		public bool active
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.active); }
			set { activeSelf = value; }
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			Attach(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
				if (type.IsInstanceOfType(component))
					return component;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		/// <summary>Every component of the type, for the host's listing.</summary>
		public Component[] GetComponents(Type type)
		{
			return components.FindAll(type.IsInstanceOfType).ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>Calls the method on every behaviour of the object, whatever its visibility; one
		/// that returns IEnumerator is started as a coroutine.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A behaviour without the method is skipped silently. With its default options,
			// Unity's SendMessage logs an error when no receiver is found.
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour)
					Engine.Call((MonoBehaviour)component, methodName, value);
		}

		/// <summary>An active object by name; "a/b" walks from a to its child b.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject candidate in Engine.Objects)
			{
				if (candidate.name != parts[0] || !candidate.active || (parts.Length > 1 && candidate.transform.parent != null))
					continue;
				GameObject found = candidate;
				for (int i = 1; i < parts.Length && found != null; i++)
					found = found.transform.FindChild(parts[i]);
				if (found != null && found.active)
					return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		internal override bool IsDestroyed()
		{
			return gameObject == null || gameObject.destroyed;
		}

		/// <summary>
		/// This overrides only the getter, so setting a component's name changes a field that no
		/// getter reads. In Unity it renames the GameObject.
		/// </summary>
		public override string name
		{
			get { return gameObject.name; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public void StartCoroutine_Auto(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	/// <summary>Position, scale and Euler angles; rotation is carried but not applied.</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Quaternion rotation
		{
			get { return new Quaternion(eulerAngles); }
		}

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		/// <summary>World position: the parent's position plus the parent's scale times the local one.</summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 offset = value - parentTransform.position;
				Vector3 scale = parentTransform.lossyScale;
				localPosition = new Vector3(scale.x == 0 ? 0 : offset.x / scale.x, scale.y == 0 ? 0 : offset.y / scale.y, scale.z == 0 ? 0 : offset.z / scale.z);
			}
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				SetParentLocal(value);
				position = world;
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		internal GameObject FindChild(string childName)
		{
			foreach (Transform child in children)
				if (child.gameObject.name == childName)
					return child.gameObject;
			return null;
		}
	}
}
