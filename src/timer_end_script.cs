/*
 * Counts LifeLimit down each physics step, destroying its object at zero.
 */
using UnityEngine;

[System.Serializable]
public class timer_end_script : MonoBehaviour {

	public float LifeLimit = 1.0f;
	
	void FixedUpdate () 
	{
		LifeLimit -= Time.deltaTime;
		
		if(LifeLimit <= 0){
			Destroy(gameObject);
		}
	}
}
