/*
 * Each frame feeds game_speed from the game_mastar object into this object's td_animation_clip
 * frame_speed; zero or less becomes 1, and a missing game_mastar keeps the last value.
 */
using UnityEngine;

[System.Serializable]
public class clip_speed_script : MonoBehaviour {




public float anime_speed = 0;


void Update () {



				if(GameObject.Find("game_mastar"))
				anime_speed = ((speed_control_script) GameObject.Find("game_mastar").GetComponent(typeof(speed_control_script))).game_speed;






			if(anime_speed <=0)
				anime_speed = 1;




				((td_animation_clip) gameObject.GetComponent(typeof(td_animation_clip))).frame_speed = anime_speed;








}

}
