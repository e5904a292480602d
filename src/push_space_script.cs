/*
 * Loads the game_playing scene when Space is released or any touch appears.
 */
using System;
using UnityEngine;

[Serializable]
public class push_space_script : MonoBehaviour
{
	public void Update()
	{
		if (Input.GetKeyUp(KeyCode.Space) || Input.touchCount > 0)
		{
			Application.LoadLevel("game_playing");
		}
	}
}
