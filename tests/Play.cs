using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example host's scenes for a test, with preferences of the test's own.</summary>
static class Play
{
	/// <summary>Loads the scene with a new preferences file holding the given key=value pairs,
	/// and runs its first frame.</summary>
	public static Host Load(string scene, params string[] prefs)
	{
		Engine.PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		foreach (string pref in prefs)
		{
			string[] pair = pref.Split('=');
			int number;
			if (int.TryParse(pair[1], out number))
				PlayerPrefs.SetInt(pair[0], number);
			else
				PlayerPrefs.SetString(pair[0], pair[1]);
		}
		PlayerPrefs.Save();
		return Reload(scene);
	}

	/// <summary>Loads the scene again, keeping the preferences file: a later run.</summary>
	public static Host Reload(string scene)
	{
		Engine.PrefsFile = Engine.PrefsFile;
		UnityEngine.Random.seed = 7;
		var host = new Host(new StringWriter());
		Engine.LoadLevel(scene);
		host.Step();
		return host;
	}

	/// <summary>game_playing past its opening, with the spawners stopped when quiet.</summary>
	public static Host Playing(bool quiet = true, params string[] prefs)
	{
		Host host = Load("game_playing", prefs);
		host.Execute("key Space");
		if (quiet)
			foreach (Behaviour spawner in Master.GetComponents(typeof(MonoBehaviour)).Where(c => c.GetType().Name.Contains("rush")))
				spawner.enabled = false;
		return host;
	}

	public static GameObject Master { get { return GameObject.Find("game_mastar"); } }

	public static GameObject Player { get { return GameObject.Find("player_chara"); } }

	public static T Get<T>(string path) where T : Component
	{
		return Host.FindAny(path).GetComponent<T>();
	}

	public static T Master_<T>() where T : Component
	{
		return Master.GetComponent<T>();
	}

	public static string Clip(string path)
	{
		return Get<td_clip_manager>(path).now_plaing_clip.name;
	}

	public static GameObject Spawn(string prefab, Vector3 position)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Host.FindAny(prefab), position, new Quaternion());
	}

	public static GameObject[] Clones(string prefab)
	{
		return Engine.AllObjects.Where(o => o.name == prefab + "(Clone)" && o).ToArray();
	}

	public static Vector3 Position(string path)
	{
		return Host.FindAny(path).transform.position;
	}

	public static Vector2 Offset(GameObject go)
	{
		return go.renderer.material.mainTextureOffset;
	}
}
