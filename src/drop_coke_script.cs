/*
 * Moves the object along a short hop and then slides it away. Start picks a sideways drift, a
 * parabola height and a duration, either random or fixed, and reads the game speed from the
 * speed_control_script on the "game_mastar" object. While moving, Update moves x and z in a
 * straight line and y along a parabola. When the hop ends, Update switches the td_clip_manager
 * clip to "dest_coke" and slides the object toward negative x at a rate scaled by the game speed.
 */
using UnityEngine;

[System.Serializable]
public class drop_coke_script : MonoBehaviour {
	
	public bool moving;
	public float action_speed = 1.0f;
	
	public bool random_act;
	private float moving_dist_x;
	private float moving_dist_y;
	private float moving_dist_z;
	private float moving_time;
	
	private float on_parabolic;
	private float tmp_y_position;
	
	private float timer_cnt;

	// Use this for initialization
	public void  Start ()
	{
		// coke moving animation start
		moving = true;

		if (random_act) {
			moving_dist_x = Random.Range (-4.2f,4.2f);
			moving_dist_y = 0;
			moving_dist_z = Random.Range (-3.5f,3.5f);
			on_parabolic = Random.Range(4.5f, 6.5f);

			
			tmp_y_position = this.transform.position.y;
			
			moving_time = Random.Range (0.93f,1.47f);
			
			
			
			
			// The timer starts at plus half the duration and counts down to minus half. This puts
			// the top of the arc (timer 0) halfway through the hop.
			timer_cnt = moving_time/2;
		}
		
		else {
			moving_dist_x = 3.7f;
			moving_dist_y = 0;
			moving_dist_z = 0;

			on_parabolic = 5.8f;
			tmp_y_position = this.transform.position.y;
			
			moving_time = 1.2f;
			
			timer_cnt = moving_time/2;
		}
		
		
		action_speed = ((speed_control_script)GameObject.Find ("game_mastar").GetComponent (typeof(speed_control_script))).game_speed;
		
	}
	
	// Update is called once per frame
	public void  Update ()
	{
		if(moving){//moving start

			
			timer_cnt -= Time.deltaTime;

			

			// Each frame adds deltaTime/moving_time of the distance, so x and z cover about the
			// whole distance by the time the timer passes minus half.
			if (timer_cnt > (moving_time/2) * (-1))
			{
				float tmp_x = this.transform.position.x + Time.deltaTime/moving_time*moving_dist_x;
				var position_x = this.transform.position;
				
				position_x.x = tmp_x;
				this.transform.position = position_x;
				
				float tmp_z = this.transform.position.z + Time.deltaTime/moving_time*moving_dist_z;
				var position_z = this.transform.position;
				
				position_z.z = tmp_z;
				this.transform.position = position_z;

				
				if(on_parabolic !=0 ){
					// The object is at its starting height at both ends of the hop. With the fixed
					// values (1.2 and 5.8), the peak is 5.8*0.36, or 2.088 above the start.
					float tmp_y = Mathf.Pow(timer_cnt,2) * on_parabolic *-1 + Mathf.Pow((moving_time/2),2) * on_parabolic + tmp_y_position;
					var position_y = this.transform.position;
					
					position_y.y = tmp_y;
					this.transform.position = position_y;
				}
				//linear
				else {
					float tmp_y = this.transform.position.y + Time.deltaTime/moving_time*moving_dist_y;
					var position_linear = this.transform.position;
					
					position_linear.y = tmp_y;
					this.transform.position = position_linear;
				}
				
 				
 				
				
				
			} 
			else 
			{

				moving = false;
				
			}
			
		
		}
		
		
		else  {//destroy coke

			// This check means the clip is started once and not restarted every frame.
			if(((td_clip_manager)this.gameObject.GetComponent(typeof(td_clip_manager))).now_plaing_clip.name != "dest_coke")
				((td_clip_manager)this.gameObject.GetComponent(typeof(td_clip_manager))).ActionAnimeClip("dest_coke","test");
			
			// action_speed was copied once in Start, so later changes to game_speed do not affect
			// this slide.
			float tmp_destroy = this.transform.position.x-Time.deltaTime*4.48f*action_speed;
			var position_destroy = this.transform.position;
			
			position_destroy.x = tmp_destroy;
			this.transform.position = position_destroy;
			
		}
	}
}
