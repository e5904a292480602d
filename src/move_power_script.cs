/*
 * Drives a rigidbody's x velocity from its own force value and the shared game_speed. An optional
 * mode makes it weave between z walls at ±6. my_forse is overwritten every frame, so Start copies
 * the configured value into abs_forse first.
 */
using UnityEngine;

[System.Serializable]
public class move_power_script : MonoBehaviour {
	public float my_forse;
	 private float abs_forse;
	
	public bool on_rilative;
	
	public bool z_pos_move;
	private int z_veloc;
	
	public bool max_damage;
	

	public move_power_script()
	{
		z_veloc = 1;
	}

	public virtual void Start()
	{
		// This copy is needed because later frames overwrite my_forse with the negated velocity.
		abs_forse = my_forse;
		
		if(z_pos_move == true)
		{
			// Random.Range(0,2) returns 0 or 1, so the weave starts in either direction with equal
			// odds.
			if(Random.Range(0,2) != 0)
			{
				z_veloc = z_veloc * -1;
			}
			
		}
		
	}
	
	public virtual void Update()
	{
		if((GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script)) as speed_control_script).game_speed > 0)
		{
			if(on_rilative == true)
			{
				
				// In relative mode, 7 is added before scaling. For example, a force of -3 at speed
				// 1.5 gives (-3+7)*1.5 = 6.
				float velocityX = (abs_forse + 7.0f) * (GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script)) as speed_control_script).game_speed;
				Vector3 velocity = gameObject.rigidbody.velocity;
				velocity.x = velocityX;
				gameObject.rigidbody.velocity = velocity;
				
				
				if(z_pos_move == true)
				{
					// Weaving starts only once the object reaches x of 3 or less, with a side
					// speed of a quarter of the x speed.
					if(gameObject.transform.position.x <= 3)
					{
						
						float velocityZ = gameObject.rigidbody.velocity.x * 0.25f * z_veloc;
						Vector3 sideVelocity = gameObject.rigidbody.velocity;
						sideVelocity.z = velocityZ;
						gameObject.rigidbody.velocity = sideVelocity;
						
						// When it hits a wall, the direction flips and the object is pulled just
						// inside to ±5.99. Otherwise it would still be past the wall on the next
						// frame and flip back.
						if(gameObject.transform.position.z < -6)
						{
							
							z_veloc = z_veloc * -1;
							
							Vector3 lowerPosition = gameObject.transform.position;
							lowerPosition.z = -5.99f;
							gameObject.transform.position = lowerPosition;
							
							
						}
						else if(gameObject.transform.position.z > 6)
						{	
							z_veloc = z_veloc * -1;
							
							Vector3 upperPosition = gameObject.transform.position;
							upperPosition.z = 5.99f;
							gameObject.transform.position = upperPosition;
						
						}
			
					
					}	
				
				}
			
					
			}
			else
			{
				float velocityX = abs_forse * (GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script)) as speed_control_script).game_speed;
				Vector3 velocity = gameObject.rigidbody.velocity;
				velocity.x = velocityX;
				gameObject.rigidbody.velocity = velocity;
				
				
			}
			
			// my_forse exposes the negated current x velocity while the game runs.
			my_forse = gameObject.rigidbody.velocity.x * -1;
		}
		else
		{
			// While stopped, the object moves at abs_forse plus 7 regardless of mode, and my_forse
			// reads 0.
			float velocityX = abs_forse + 7.0f;
			Vector3 velocity = gameObject.rigidbody.velocity;
			velocity.x = velocityX;
			gameObject.rigidbody.velocity = velocity;
			
			my_forse = 0;
			
		}
		
	}
	
	
}
