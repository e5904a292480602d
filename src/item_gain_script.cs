/*
 * Handles a pickup touched by the player, with the effect chosen by flags. The coke variant adds
 * to the coke tally, score and coke_count. Other variants raise game speed while it is running and
 * add score; the spri variant also bumps aque_count. In every case an effect spawns and the pickup
 * destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class item_gain_script : MonoBehaviour {
	
	
	public float up_speed;
	public int add_scoer;
	
	public bool is_coke;
	public bool is_aque;
	public bool is_spri;
	
	public GameObject get_effect;
	
	
	
	public item_gain_script()
	{
		
		up_speed = 0.2f;
		add_scoer = 5;
		
	}


	public virtual void OnTriggerEnter( Collider touched  )
	{

		// Only a collider tagged "Player" triggers anything; any other contact is ignored.
		if( touched.tag == "Player" )
		{
			
			// The coke branch never changes game speed.
			if(is_coke == true)
			{
				
				(GameObject.Find("game_mastar").GetComponent(typeof(scoer_cont_script)) as scoer_cont_script).GetCoke(add_scoer);
				(GameObject.Find("game_mastar").GetComponent(typeof(scoer_cont_script)) as scoer_cont_script).GetScoer(add_scoer);
			
				(GameObject.Find("game_mastar").GetComponent(typeof(coaqu_rush_script)) as coaqu_rush_script).coke_count++;
				
				
			}
			else
			{
			
			
			
				// The speed boost is skipped while the game is stopped at speed 0 or below, but
				// the score is still added.
				if( (GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script)) as speed_control_script).game_speed > 0)
				{
					(GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script)) as speed_control_script).ChangeGameSpeed(up_speed,"ADD");
					
				}
				
				(GameObject.Find("game_mastar").GetComponent(typeof(scoer_cont_script)) as scoer_cont_script).GetScoer(add_scoer);
				
				
				
				if(is_aque == true)
				{
					
				}
				// The is_spri flag increments aque_count, while the is_aque branch does nothing.
				if(is_spri == true)
				{
					(GameObject.Find("game_mastar").GetComponent(typeof(coaqu_rush_script)) as coaqu_rush_script).aque_count++;
				}
			
			}
			
			// The effect appears half a unit above the player, not at the pickup.
			Instantiate(get_effect, touched.transform.position + new Vector3(0,0.5f,0), transform.rotation);
			
			// Destroying the pickup right away keeps it from being collected twice.
			Destroy(gameObject);
			
			
		}
	}
	
	
	
}
