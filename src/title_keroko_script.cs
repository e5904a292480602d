/*
 * Slides the object right at move_speed units per second, framerate-independent, with no stopping
 * point.
 */
using UnityEngine;

public class title_keroko_script : MonoBehaviour {
	
	// --- VARIABLES ---
	public float move_speed; 


	// --- EVENTS ---
	void Update () {
		transform.position = new Vector3(transform.position.x + Time.deltaTime * move_speed, transform.position.y, transform.position.z);
	}
}
