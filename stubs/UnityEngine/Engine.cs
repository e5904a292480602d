// Stand-in for the engine's frame loop, time, input, levels and saved preferences. Engine is the
// one class for the host: it steps a frame, presses and releases keys, sets touches and the mouse,
// and registers the scene loader. Scripts are reached through reflection, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds a frame, before the time scale.</summary>
		public const float FrameSeconds = 0.02f;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
			public int frame;
		}

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<GameObject> ToDestroy = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
		internal static string pendingLevel;
		internal static string prefsFile = "PlayerPrefs.txt";
		static int frameCount;

		/// <summary>Builds the named scene's objects when a level loads.</summary>
		public static Action<string> SceneLoader;
		/// <summary>Told the name of each level once it is loaded.</summary>
		public static Action<string> LevelLoaded;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>The touches that Input reports, until the host changes them.</summary>
		public static Touch[] Touches = new Touch[0];
		public static Vector3 MousePosition;

		/// <summary>Every object of the scene, prefabs and inactive ones included.</summary>
		public static IReadOnlyList<GameObject> AllObjects { get { return Objects; } }

		/// <summary>The file that PlayerPrefs reads and saves; setting it drops the loaded keys.</summary>
		public static string PrefsFile
		{
			get { return prefsFile; }
			set { prefsFile = value; PlayerPrefs.store = null; }
		}

		/// <summary>The key is down in the next frame.</summary>
		public static void PressKey(KeyCode key) { pendingDown.Add(key); }

		/// <summary>The key is up in the next frame.</summary>
		public static void ReleaseKey(KeyCode key) { pendingUp.Add(key); }

		/// <summary>Loads a level at once: every scene object goes and the loader builds it.</summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in Objects)
				go.destroyed = true;
			Objects.Clear();
			ToDestroy.Clear();
			routines = new List<Routine>();
			Physics.Reset();
			pendingLevel = null;
			Application.loadedLevelName = name;
			SceneLoader(name);
			if (LevelLoaded != null)
				LevelLoaded(name);
		}

		/// <summary>One frame: Start, FixedUpdate and physics (unless paused), Update, coroutines,
		/// destroyed objects, then a level asked for.</summary>
		public static void Step()
		{
			frameCount++;
			keysDown = pendingDown;
			keysUp = pendingUp;
			pendingDown = new HashSet<KeyCode>();
			pendingUp = new HashSet<KeyCode>();
			Time.deltaTime = FrameSeconds * Time.timeScale;

			bool started = true;
			while (started)
			{
				started = false;
				foreach (MonoBehaviour behaviour in Behaviours())
				{
					if (behaviour.started || !behaviour.gameObject.active || !behaviour.enabled)
						continue;
					behaviour.started = true;
					started = true;
					Call(behaviour, "Start", null);
				}
			}
			if (Time.timeScale > 0)
			{
				Run("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Run("Update");

			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.owner)
					routines.Remove(routine);
				if (!routine.owner || routine.frame == frameCount)
					continue;
				routine.wait -= Time.deltaTime;
				if (routine.wait <= 1e-5f)
				{
					routines.Remove(routine);
					Advance(routine);
				}
			}

			foreach (GameObject go in ToDestroy.ToArray())
				DestroyTree(go);
			ToDestroy.Clear();
			if (pendingLevel != null)
				LoadLevel(pendingLevel);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects.ToArray())
				foreach (Component component in go.components.ToArray())
					if (component is MonoBehaviour)
						list.Add((MonoBehaviour)component);
			return list;
		}

		static void Run(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.active)
					Call(behaviour, message, null);
		}

		static void DestroyTree(GameObject go)
		{
			go.destroyed = true;
			Objects.Remove(go);
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			go.transform.SetParentLocal(null);
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo method;
			if (!methods.TryGetValue((type, name), out method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters().Length <= 1)
							method = candidate;
				methods[(type, name)] = method;
			}
			return method;
		}

		/// <summary>Calls the method whatever its visibility; one that returns IEnumerator is
		/// started as a coroutine.</summary>
		internal static void Call(MonoBehaviour behaviour, string name, object argument)
		{
			MethodInfo method = FindMethod(behaviour.GetType(), name);
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { argument } : null);
				if (result is IEnumerator)
					StartCoroutine(behaviour, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(behaviour.GetType().Name + "." + name + ": " + e.InnerException.Message);
			}
		}

		/// <summary>An engine message (such as OnTriggerEnter) to the enabled behaviours of an
		/// active object.</summary>
		internal static void SendEngineMessage(GameObject go, string name, object argument)
		{
			if (!go.active)
				return;
			foreach (Component component in go.components.ToArray())
			{
				var behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.enabled && go.active)
					Call(behaviour, name, argument);
			}
		}

		/// <summary>Runs the routine to its first yield, then on from each wait that is over.</summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Advance(new Routine { owner = owner, body = body });
		}

		static void Advance(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(routine.owner.GetType().Name + " coroutine: " + e.Message);
				return;
			}
			var seconds = routine.body.Current as WaitForSeconds;
			routine.wait = seconds != null ? seconds.seconds : 0;
			routine.frame = frameCount;
			routines.Add(routine);
		}
	}

	/// <summary>Waits that many seconds of scaled time.</summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		/// <summary>The frame's step times the time scale.</summary>
		public static float deltaTime;
		/// <summary>Survives a level load; 0 stops FixedUpdate, physics and waits.</summary>
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		Backspace, Space, Escape, L, UpArrow, DownArrow, Menu, Mouse0
	}

	public enum TouchPhase
	{
		Began, Moved, Ended
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		/// <summary>True during the frame after the host presses the key.</summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }

		/// <summary>True during the frame after the host releases the key.</summary>
		public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }

		public static int touchCount { get { return Engine.Touches.Length; } }

		public static Touch GetTouch(int index) { return Engine.Touches[index]; }

		public static Vector3 mousePosition { get { return Engine.MousePosition; } }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		/// <summary>Ends the host's run.</summary>
		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	/// <summary>Keys kept in a file: Save writes every key, and the next run reads them.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> store;

		static Dictionary<string, object> Store
		{
			get
			{
				if (store == null)
				{
					store = new Dictionary<string, object>();
					if (File.Exists(Engine.prefsFile))
						foreach (string line in File.ReadAllLines(Engine.prefsFile))
						{
							string[] parts = line.Split('\t');
							if (parts.Length == 3)
								store[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2]) : parts[2];
						}
				}
				return store;
			}
		}

		public static int GetInt(string key)
		{
			object value;
			return Store.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key)
		{
			object value;
			return Store.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetInt(string key, int value) { Store[key] = value; }

		public static void SetString(string key, string value) { Store[key] = value; }

		public static bool HasKey(string key) { return Store.ContainsKey(key); }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Store)
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "string") + "\t" + pair.Value);
			File.WriteAllLines(Engine.prefsFile, lines);
		}
	}
}
