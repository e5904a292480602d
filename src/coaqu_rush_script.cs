/*
 * Runs two separate spawn countdowns, one for co_enemy_obj and one for aq_enemy_obj, only while
 * game_speed is above zero and the car_rush_script on this object is in rush_mode 0. coke_count
 * and aque_count widen how many prefabs of each list can be drawn. Below the first threshold
 * nothing spawns, but the countdown still restarts with a wait of 1.6 up to 3 times game_speed
 * seconds.
 */
using UnityEngine;

[System.Serializable]
public class coaqu_rush_script : MonoBehaviour {



public     GameObject[] co_enemy_obj;

public     GameObject[] aq_enemy_obj;

public 	float enemy_timer;

public      float enemy_timer2;

public 	int coke_count;

public int aque_count;

public 	int spri_count;



void Update () {


	if(((speed_control_script)gameObject.GetComponent(typeof(speed_control_script))).game_speed > 0)
	if(((car_rush_script) gameObject.GetComponent(typeof(car_rush_script))).rush_mode ==0 )
{

		enemy_timer -= Time.deltaTime;

		if(enemy_timer<0)
		{

						// coke_count 12 gives -2, so the draw covers the first Length-2 co
						// prefabs; under 5 the value stays -4 and the check below skips the spawn.
						int min_cars = -4;

						if(coke_count >=5 && coke_count < 10)
						min_cars = -3;

else if(coke_count >=10 && coke_count < 20)
						min_cars = -2;
						else if(coke_count >=20 && coke_count < 30)
						min_cars = -1;
						else if(coke_count >=30)
						min_cars = 0;



						if(min_cars > -4)
						{


				var new_enemy_number =  Random.Range(0, co_enemy_obj.Length + min_cars);

		    	Instantiate(co_enemy_obj[new_enemy_number], new Vector3(29, 2, Random.Range(0,4) * 3-6), transform.rotation);



				}

		    	enemy_timer = Random.Range(1.6f, 3f * ((speed_control_script)gameObject.GetComponent(typeof(speed_control_script))).game_speed);



}


		enemy_timer2 -= Time.deltaTime;

		if(enemy_timer2<0)
		{

						int min_cars2 = -3;

						// aque_count needs 5 to allow any spawn, and 12 or more opens the whole aq
						// list.
						if(aque_count >=5 && aque_count < 8)
						min_cars2 = -2;

				else if(aque_count >=8 && aque_count < 12)
						min_cars2 = -1;
						else if(aque_count >=12)
						min_cars2 = 0;



						if(min_cars2 > -3)
						{


				var new_enemy_number2 =  Random.Range(0, aq_enemy_obj.Length + min_cars2);

		    	Instantiate(aq_enemy_obj[new_enemy_number2], new Vector3(29, 2, Random.Range(0,4) * 3-6), transform.rotation);



				}

		    	enemy_timer2 = Random.Range(1.6f, 3f * ((speed_control_script)gameObject.GetComponent(typeof(speed_control_script))).game_speed);



}



}



}}
