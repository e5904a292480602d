/*
 * Spawns a scripted special enemy at three distance checkpoints, read from speed_control_script's
 * distance_value on the same object. At 150, 100 and 50 it checks whether no damage has been taken
 * overall, and, from 100 on, whether none was taken since the previous checkpoint.
 * eria_dmage_count carries the damage total between checkpoints.
 */
using UnityEngine;

[System.Serializable]
public class fancar_rush_script : MonoBehaviour {
	public GameObject[] enemy_obj;

	public int all_dmage_count;
	public int eria_dmage_count;

	public GameObject player_chara;

	public bool dist_check_1st;
	public bool dist_check_2nd;
	public bool dist_check_3rd;
	
	
	
	public fancar_rush_script()
	{
		dist_check_1st = true;
		dist_check_2nd = true;
		dist_check_3rd = true;
	}

	public virtual void Start()
	{
		all_dmage_count = 0;
	}
	
	public virtual void Update()
	{
		// Each flag lets its checkpoint fire once. The else-if chain runs at most one checkpoint
		// per frame, so a large jump past 100 fires the 150 checkpoint first and the 100 one on a
		// later frame.
		if( (gameObject.GetComponent(typeof(speed_control_script)) as speed_control_script).distance_value <= 150 && dist_check_1st == true)
		{
			if(all_dmage_count == 0){
				this.PutFunnyCar(0);
			}
			
			eria_dmage_count =  all_dmage_count;
			
			dist_check_1st = false;
		}
		else if( (gameObject.GetComponent(typeof(speed_control_script)) as speed_control_script).distance_value <= 100 && dist_check_2nd == true)
		{	
			// This turns the stored total into the damage taken since the last checkpoint. For
			// example, if the total was 2 at 150 and is still 2 at 100, the difference is 0, so
			// car 2 spawns; the field is then reset to the total.
			eria_dmage_count = all_dmage_count - eria_dmage_count;
			
			if(all_dmage_count == 0){
				this.PutFunnyCar(1);
			}
			if(eria_dmage_count == 0){
				this.PutFunnyCar(2);
			}
			
			eria_dmage_count =  all_dmage_count;
			
			dist_check_2nd = false;
		}
		else if( (gameObject.GetComponent(typeof(speed_control_script)) as speed_control_script).distance_value <= 50 && dist_check_3rd == true)
		{
			eria_dmage_count = all_dmage_count - eria_dmage_count;
			
			if(all_dmage_count == 0){
				this.PutFunnyCar(3);
			}
			if(eria_dmage_count == 0){
				this.PutFunnyCar(4);
			}
			
			dist_check_3rd = false;
		}
	
	}
	
	public virtual void PutFunnyCar( int car_num  )
	{
		// Random.Range with ints excludes the max, so the lane z is -6, -3, 0 or 3.
		Instantiate(enemy_obj[car_num],new Vector3(29,2,Random.Range(0,4)*3-6),transform.rotation);
	}
}
