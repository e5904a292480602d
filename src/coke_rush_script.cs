/*
 * While game_speed is above zero, spawns coke_obj in a random lane at x 29 plus extra copies
 * behind it as speed rises; the next wait is 6.5 to 10.5 seconds divided by game_speed.
 */
using UnityEngine;

[System.Serializable]
public class coke_rush_script : MonoBehaviour {



public GameObject coke_obj;

public float coke_timer;


void Start () {

		coke_timer = 8.5f;


}

void Update () {


	if(((speed_control_script)gameObject.GetComponent(typeof(speed_control_script))).game_speed > 0)
{

		coke_timer -= Time.deltaTime;

if(coke_timer<0)
		{

			var	new_coke_x =  Random.Range(0,4) ;

	    	Instantiate(coke_obj, new Vector3(29, 0.516f, new_coke_x * 3-6), transform.rotation);

			var game_speed = Mathf.Pow(((speed_control_script)gameObject.GetComponent(typeof(speed_control_script))).game_speed,2);

		var ch = 1;
			// Extra copies come from speed squared: at speed 2 that is 4, which drops to 2.8 and
			// 1.6 (copies at x 30 and 31) before 0.4 ends the loop.
			while(game_speed>1)
			{

			game_speed -= 1.2f;

			if(game_speed>1)
			{
		    	Instantiate(coke_obj, new Vector3(29 + ch, 0.516f, new_coke_x * 3-6), transform.rotation);
				ch++;
			}

			}



		    	coke_timer = Random.Range(6.5f, 10.5f)/((speed_control_script)gameObject.GetComponent(typeof(speed_control_script))).game_speed;




}



}
}
}
