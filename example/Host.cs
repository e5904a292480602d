/*
 * Runs the game from typed commands. The constructor points the engine's scene loader at
 * Scenes.Build and prints each loaded scene's name, Begin loads the first scene, and Execute turns
 * each command line into a wait, a key press, a tap, a touch sequence or a printout. Each input is
 * engine state that is set before a Step and cleared before the next one, so a key or touch lasts
 * exactly one frame. Once the engine reports a quit request, Quit is set and later Steps do
 * nothing. Show uses FindAny, Components, Describe and Format to print an object and its
 * components, reading public fields by reflection for script components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Does the engine's part for the example: loads the scenes that Scenes builds, steps
/// frames of 0.02 s and turns typed commands into keys, taps, swipes and touches.</summary>
public class Host
{
	/// <summary>
	/// Receives every line this class prints: loaded scene names, "quit", error messages and Show
	/// output.
	/// </summary>
	readonly TextWriter output;

	/// <summary>Set once Application.Quit has been called.</summary>
	public bool Quit;

	public Host(TextWriter output)
	{
		this.output = output;
		// Every LoadLevel call builds its scene in code through Scenes.Build instead of reading it
		// from a file.
		Engine.SceneLoader = Scenes.Build;
		Engine.LevelLoaded = name => output.WriteLine("scene " + name);
		// Engine state is static, so a new Host starts with no pending quit, no touches and normal
		// time scale.
		Engine.QuitRequested = false;
		Engine.Touches = new Touch[0];
		Time.timeScale = 1;
	}

	/// <summary>Loads the first scene, title.</summary>
	public void Begin()
	{
		Engine.LoadLevel("title");
	}

	public void Step()
	{
		// Frames stop once quit is seen, so Wait and Press do nothing after the game has ended.
		if (Quit)
			return;
		Engine.Step();
		if (Engine.QuitRequested)
		{
			Quit = true;
			output.WriteLine("quit");
		}
	}

	public void Wait(float seconds)
	{
		// The duration becomes a whole number of frames, so "wait 1" runs 50 steps. A time under
		// half a frame, or a negative one, runs none.
		int frames = (int)Math.Round(seconds / Engine.FrameSeconds);
		for (int i = 0; i < frames && !Quit; i++)
			Step();
	}

	public void Execute(string line)
	{
		// At most two pieces: the command word and the rest. A name that contains spaces stays in
		// one piece. If several spaces separate the words, the rest can begin with spaces, so it
		// is trimmed again.
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string argument = words.Length > 1 ? words[1].Trim() : "";
		float seconds;
		KeyCode key;
		// The invariant culture makes "0.5" parse in any locale. A wait with an unparsable number
		// falls through to "unknown command". Enum.TryParse also accepts numbers, so IsDefined
		// rejects a number that matches no KeyCode member. A swipe moves 3% of the screen height,
		// up being positive y.
		if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			Wait(seconds);
		else if (words[0] == "key" && Enum.TryParse(argument, out key) && Enum.IsDefined(typeof(KeyCode), key))
			Press(key);
		else if (words[0] == "key")
			output.WriteLine("unknown key: " + argument);
		else if (words[0] == "tap")
			Tap(argument);
		else if (words[0] == "swipe" && (argument == "up" || argument == "down"))
			Touches(new Vector2(0, (argument == "up" ? 0.03f : -0.03f) * Screen.height), TouchPhase.Moved);
		else if (words[0] == "touch" && argument == "")
			Touches(Vector2.zero, TouchPhase.Began);
		else if (words[0] == "show")
			Show(argument);
		else
			output.WriteLine("unknown command: " + line.Trim());
	}

	/// <summary>The key goes down in the next frame and up in the frame after.</summary>
	public void Press(KeyCode key)
	{
		// The key is down during one Step and released before the next, so scripts see it held for
		// a single frame.
		Engine.PressKey(key);
		Step();
		Engine.ReleaseKey(key);
		Step();
	}

	/// <summary>A Mouse0 click where the scene's tap camera sees the active object.</summary>
	public void Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		// The tap camera is the first enabled gui_tap_script on an active object, in AllObjects
		// order. The tap is only made when both it and the target exist.
		gui_tap_script tapper = Engine.AllObjects.Where(go => go.active).Select(go => go.GetComponent<gui_tap_script>()).FirstOrDefault(t => t != null && t.enabled);
		if (target == null || tapper == null)
		{
			output.WriteLine(target == null ? "no active object named " + name : "no tap camera in this scene");
			return;
		}
		var box = target.GetComponent<BoxCollider>();
		// Aims at the box centre scaled by local scale, ignoring z. For example, a box centred at
		// (0,1,0) on an unscaled object at (-15,0,0) is tapped at (-15,1,0).
		Vector3 point = target.transform.position + (box != null ? new Vector3(box.center.x * target.transform.localScale.x, box.center.y * target.transform.localScale.y, 0) : Vector3.zero);
		// Converts that world point to pixels through the tap camera, so the click lands where the
		// camera's own ray test can find the same box.
		Engine.MousePosition = tapper.camera.WorldToScreenPoint(point);
		Press(KeyCode.Mouse0);
	}

	/// <summary>One touch in the given phase for a frame, then ending in the next.</summary>
	void Touches(Vector2 delta, TouchPhase phase)
	{
		// Sends one touch with the given phase and delta for one frame.
		Engine.Touches = new[] { new Touch { phase = phase, deltaPosition = delta } };
		Step();
		Engine.Touches = new[] { new Touch { phase = TouchPhase.Ended } };
		Step();
		// Cleared after the Ended frame so that no touch lingers into later frames.
		Engine.Touches = new Touch[0];
	}

	/// <summary>An object by name or path, inactive ones included; active ones first.</summary>
	public static GameObject FindAny(string path)
	{
		// The first part is matched against every object's name, and each later part is looked up
		// among that object's children.
		string[] parts = path.Split('/');
		GameObject inactive = null;
		foreach (GameObject candidate in Engine.AllObjects)
		{
			if (candidate.name != parts[0])
				continue;
			GameObject found = candidate;
			for (int i = 1; i < parts.Length && found != null; i++)
				found = Children(found).FirstOrDefault(child => child.name == parts[i]);
			// An active match is returned at once. Otherwise the first inactive match is kept and
			// returned only if no active match turns up.
			if (found != null && found.active)
				return found;
			inactive = inactive ?? found;
		}
		return inactive;
	}

	static IEnumerable<GameObject> Children(GameObject parent)
	{
		// Finds children by scanning every object for a matching parent transform, so each lookup
		// costs one pass over all objects.
		return Engine.AllObjects.Where(go => go.transform.parent == parent.transform);
	}

	public void Show(string path)
	{
		GameObject go = FindAny(path);
		if (go == null)
		{
			output.WriteLine("no object named " + path);
			return;
		}
		output.WriteLine(go.name + " active=" + go.active + " position=" + go.transform.position);
		foreach (Component component in Components(go))
			output.WriteLine("  " + Describe(component));
	}

	static IEnumerable<Component> Components(GameObject go)
	{
		// Components are listed grouped in this type order, so scripts come first. Other component
		// types, Transform among them, are not shown.
		foreach (Type type in new[] { typeof(MonoBehaviour), typeof(TextMesh), typeof(Renderer), typeof(Collider), typeof(Rigidbody), typeof(AudioSource), typeof(Camera) })
			foreach (Component component in go.GetComponents(type))
				yield return component;
	}

	static string Describe(Component component)
	{
		string type = component.GetType().Name;
		var text = component as TextMesh;
		var renderer = component as Renderer;
		var box = component as Collider;
		var body = component as Rigidbody;
		var audio = component as AudioSource;
		var camera = component as Camera;
		// Built-in component types print chosen properties. Anything else falls through to the
		// reflection at the end.
		if (text != null)
			return type + " text=" + text.text;
		if (renderer != null)
			return type + " enabled=" + renderer.enabled + " texture=" + Format(renderer.material.mainTexture) + " offset=" + renderer.material.mainTextureOffset;
		if (box != null)
			return type + " enabled=" + box.enabled + " isTrigger=" + box.isTrigger;
		if (body != null)
			return type + " velocity=" + body.velocity;
		if (audio != null)
			return type + " clip=" + Format(audio.clip) + " playing=" + audio.isPlaying + " pitch=" + Format(audio.pitch);
		if (camera != null)
			return type + " enabled=" + camera.enabled;
		// DeclaredOnly skips inherited fields, so only the fields the script class itself declares
		// are listed.
		var fields = component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
		return type + string.Concat(fields.Select(f => " " + f.Name + "=" + Format(f.GetValue(component))));
	}

	static string Format(object value)
	{
		if (value == null)
			return "null";
		if (value is UnityEngine.Object)
			return ((UnityEngine.Object)value) ? ((UnityEngine.Object)value).name : "destroyed";
		if (value is float)
			return ((float)value).ToString("0.####", CultureInfo.InvariantCulture);
		// Must come before the IEnumerable test, since a string is enumerable and would otherwise
		// print as a list of characters.
		if (value is string)
			return (string)value;
		if (value is UnityScript.Lang.Array)
		{
			var array = (UnityScript.Lang.Array)value;
			var items = new List<string>();
			// Reads items by index until the indexer throws ArgumentOutOfRangeException, which
			// ends the list.
			for (int i = 0; ; i++)
			{
				try { items.Add(Format(array[i])); }
				catch (ArgumentOutOfRangeException) { break; }
			}
			return "[" + string.Join(", ", items) + "]";
		}
		if (value is IEnumerable)
			return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
