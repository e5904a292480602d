/*
 * After an optional start delay, slides the object along x each frame by a step shaped by a
 * countdown squared, giving an eased, parabolic motion.
 */
using UnityEngine;

[System.Serializable]
public class messeage_move_script : MonoBehaviour {
	
	public float start_direi;
	
	public float moving_time;
	private float timer_cnt;
	public float moving_dist_x;
	public float on_parabolic;
	
	
	
	

	public virtual void Start()
	{
	
		timer_cnt = moving_time;
	}
	
	public virtual void Update()
	{
	
	if(start_direi > 0)
	{
		start_direi -= Time.deltaTime;
	}
	
	
	if(start_direi <= 0)
	{
		timer_cnt -= Time.deltaTime;
		
		// The step is proportional to timer_cnt squared, so it shrinks toward zero as the
		// countdown nears 0. It grows again once timer_cnt goes negative, because nothing stops
		// the countdown. Its direction is set by the signs of on_parabolic and moving_dist_x.
		float newX = transform.position.x + (( Time.deltaTime / moving_time ) * ( Mathf.Pow(timer_cnt, 2 ) * on_parabolic * -1) * moving_dist_x) ;
	
		Vector3 position = transform.position;
		position.x = newX;
		transform.position = position;
		
		
	}
	
	}
}
