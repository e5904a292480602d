/*
 * While game_mastar's game_speed is above zero, drops item_obj at this object's x and z at height
 * 0.516, first after 0.1 s, then every 0.05 to 0.3 s.
 */
using UnityEngine;

[System.Serializable]
public class coke_drop_script : MonoBehaviour {

public GameObject item_obj;

public float item_timer = 0;


void Start () {

		item_timer = 0.1f;


}

void Update () {


	if(((speed_control_script) GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script))).game_speed > 0)
{

		item_timer -= Time.deltaTime;

if(item_timer<0)
		{

		    	Instantiate(item_obj, new Vector3(transform.position.x, 0.516f , transform.position.z), transform.rotation);


		    	item_timer = Random.Range(0.05f, 0.3f);



}



}}
}
