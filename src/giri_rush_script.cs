/*
 * Spawns random enemies on a timer while the game speed is above zero and car_rush_script's
 * rush_mode is 0. giri_count widens the pool of prefabs that can be picked.
 */
using UnityEngine;

[System.Serializable]
public class giri_rush_script : MonoBehaviour {
	public GameObject[] enemy_obj;
	
	public float enemy_timer;
	public int giri_count;
	
	

	public virtual void Start()
	{
	
	}
	
	public virtual void Update()
	{
		if( (gameObject.GetComponent(typeof(speed_control_script)) as speed_control_script).game_speed > 0 && (gameObject.GetComponent(typeof(car_rush_script)) as car_rush_script).rush_mode == 0 )
		{
			this.enemy_timer -= Time.deltaTime;
			
			if(this.enemy_timer < 0)
			{
				
				// min_cars trims that many entries off the end of enemy_obj. Below 3 it stays at
				// -4, and then nothing spawns at all.
				int min_cars = -4;
				
				
				if(this.giri_count < 3)
				{
					min_cars = -4;
				}
				else if(this.giri_count >= 3 && this.giri_count < 5)
				{
					min_cars = -3;
				}
				else if(this.giri_count >= 5 && this.giri_count < 8)
				{
					min_cars = -2;
				}
				else if(this.giri_count >= 8 && this.giri_count < 12)
				{
					min_cars = -1;
				}
				else if(this.giri_count >= 12)
				{
					min_cars = 0;
				}
				
				if(min_cars > -4 )
				{
					
					// For example, with 6 prefabs and a giri_count of 6, min_cars is -2, so the
					// pick is Random.Range(0,4), which gives index 0 to 3.
					int new_enemy_number = Random.Range(0, enemy_obj.Length+min_cars);
					
					Instantiate(enemy_obj[new_enemy_number],new Vector3(29,2,Random.Range(0,4)*3-6),transform.rotation);
					
					
				}
				
				// The next delay is drawn from 1.6 up to 3 times game_speed, so a higher speed
				// allows longer gaps. The timer is reset even when nothing spawned.
				enemy_timer = Random.Range (1.6f, 3.0f * (gameObject.GetComponent(typeof(speed_control_script)) as speed_control_script).game_speed );
				
				
			}
		
		}
	
	}
}
