/*
 * Removes this object once the event_master_script on "game_mastar" reports event_number 5,
 * checked every frame.
 */
using UnityEngine;

[System.Serializable]
public class gameover_remove_script : MonoBehaviour {
	

	
	public virtual void Update()
	{
	
		if((GameObject.Find("game_mastar").GetComponent(typeof(event_master_script)) as event_master_script).event_number == 5 )
		{
			
			Destroy(gameObject);
			
		}
	
	
	}
}
