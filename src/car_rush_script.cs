/*
 * Spawns enemy cars at x 29 on a countdown while game_speed on this object's speed_control_script
 * is above zero. rush_mode picks the prefab list and the wait range: mode 0 draws from enemy_obj
 * with a speed-based cap, and modes 1 and 2 draw from enemy_2nd_obj and enemy_3rd_obj with shorter
 * waits. In modes 1 and 2, mode_timer counts down and sets mode 0 again when it runs out.
 */
using UnityEngine;

[System.Serializable]
public class car_rush_script : MonoBehaviour {



public GameObject[] enemy_obj;

public float enemy_timer;

public int rush_mode;

public GameObject[] enemy_2nd_obj;

public GameObject[] enemy_3rd_obj;

public float mode_timer;


void Start () {

		rush_mode = 0;

		enemy_timer = 4.5f;

}

void Update () {


	if(((speed_control_script)gameObject.GetComponent(typeof(speed_control_script))).game_speed > 0)
{

		enemy_timer -= Time.deltaTime;

		if(enemy_timer<0)
		{

		float gmspd = ((speed_control_script)gameObject.GetComponent(typeof(speed_control_script))).game_speed;

					if(rush_mode==0)
					{

						// min_cars cuts prefabs off the end of enemy_obj; at speed 1.8 it is -3,
						// so the draw covers only the first Length-3 entries.
						int min_cars = -6;

						     if(gmspd  >= 1.2f && gmspd  < 1.6f)
						min_cars = -5;
						else  if(gmspd  >= 1.6f && gmspd  < 2f)
						min_cars = -3;
						else     if(gmspd  >= 2f && gmspd  < 2.4f)
						min_cars = -2;
						else     if(gmspd  >= 2.4f && gmspd  < 2.8f)
						min_cars = 0;



				var new_enemy_number =  Random.Range(0, enemy_obj.Length + min_cars);

		    	// Random.Range(0,4)*3-6 puts the car in lane z -6, -3, 0 or 3.
		    	Instantiate(enemy_obj[new_enemy_number], new Vector3(29, 2, Random.Range(0,4) * 3-6), transform.rotation);


		    	enemy_timer = Random.Range(0.8f, 1.5f * gmspd);

				}




				else if(rush_mode==1)
				{



		    	Instantiate(enemy_2nd_obj[Random.Range(0,enemy_2nd_obj.Length)], new Vector3(29, 2, Random.Range(0,4) * 3-6), transform.rotation);

		    	enemy_timer = Random.Range(0.2f, 0.8f * gmspd);








				}



				else  if(rush_mode==2)
				{



		    	Instantiate(enemy_3rd_obj[Random.Range(0,enemy_3rd_obj.Length)], new Vector3(29, 2, Random.Range(0,4) * 3-6), transform.rotation);

		    	enemy_timer = Random.Range(0.05f, 0.3f * gmspd);









			}



	}



if (rush_mode == 1 || rush_mode == 2 )
{

	mode_timer -= Time.deltaTime;


	if(mode_timer <= 0)
	rush_mode = 0;


}



	}



}}
