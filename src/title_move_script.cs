/*
 * Slides the object right at move_speed units per second until x reaches 4.11; the last step may
 * pass it slightly.
 */
using UnityEngine;

public class title_move_script : MonoBehaviour {

	// --- VARIABLES ---
	public float move_speed; 

	// --- EVENTS ---
	void Update () {

		if(transform.position.x >= 4.11f){

		}else{

			transform.position = new Vector3(transform.position.x + Time.deltaTime * move_speed, transform.position.y, transform.position.z);
			
		}
	}
}
