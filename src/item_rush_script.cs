/*
 * Spawns a random item prefab in one of four lanes on a repeating timer, but only while game_speed
 * is positive.
 */
using UnityEngine;

[System.Serializable]
public class item_rush_script : MonoBehaviour {
	public GameObject[] item_obj;

	public float item_timer;
	
	
	
	
	

	public virtual void Start()
	{
		// The first item comes after 5 seconds of running time.
		item_timer = 5;
		
		
	}
	
	public virtual void Update()
	{
		if( (gameObject.GetComponent(typeof(speed_control_script)) as speed_control_script).game_speed > 0)
		{
			this.item_timer -= Time.deltaTime;
			
			
			if(this.item_timer < 0)
			{
			
			
				
				// The int overload excludes the max, so every index of item_obj can be picked.
				int random_num = Random.Range(0,item_obj.Length);
				
				Instantiate(item_obj[random_num],new Vector3(29,0.516f,Random.Range(0,4)*3-6),transform.rotation);
				
				
				// The interval scales with game_speed; at speed 1 it is 0.9 to 2.1 seconds.
				item_timer = Random.Range ( 0.9f * (gameObject.GetComponent(typeof(speed_control_script)) as speed_control_script).game_speed, 
				 2.1f * (gameObject.GetComponent(typeof(speed_control_script)) as speed_control_script).game_speed );
				
				
			}
			
		}
		
		
	}
}
