/*
 * Shows a car collection screen that pages through car models one at a time. Start loads a saved
 * number per car from PlayerPrefs into all_cars_array, shows a title logo and builds a two-row
 * grid of markers that show which cars are known. OnTapingObject picks the next index and spawns
 * the incoming model 20 units to one side, then sets a scroll flag. Update then slides the
 * outgoing and incoming models together. When the timer runs out it destroys the model that left,
 * centres the other and refreshes the number, the marker and the comment. The Escape or Backspace
 * keys, or the back button, load main_title after a short sound.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class zukan_gui_script : MonoBehaviour
{
	public GameObject arrow_left_crip;
	public GameObject arrow_right_crip;
	/// <summary>
	/// Car prefabs, indexed the same way as all_cars_array and the encount_chek_N markers. Their
	/// count sets the grid size and the wrap-around range.
	/// </summary>
	public GameObject[] car_object;
	public GameObject unknown_car_obj;
	public GameObject title_rogo;
	public GameObject entitle_rogo;
	/// <summary>
	/// Index of the car on screen. It stays at -1 while only the title logo is shown, so the first
	/// left tap wraps to the last car and the first right tap goes to car 0.
	/// </summary>
	public int car_view_count;
	/// <summary>
	/// While either scroll flag is true, Update moves the models and OnTapingObject ignores the
	/// arrows, the markers and the back button.
	/// </summary>
	public bool scroll_car_l;
	public bool scroll_car_r;
	/// <summary>
	/// Counts down during a scroll. Models move at a fixed 40 units per second, so the default 0.5
	/// s carries each one the 20 units from the spawn point to the centre.
	/// </summary>
	public float scroll_timer = 0.5f;
	/// <summary>
	/// Holds the starting timer value, so it can be restored after each scroll.
	/// </summary>
	float scroll_timer_abs;
	/// <summary>
	/// tmp_obj and tmp2_obj hold the centred model and the incoming one. Their roles swap, because
	/// whichever survives a scroll keeps its variable and the destroyed slot is refilled next time.
	/// </summary>
	GameObject tmp_obj;
	GameObject tmp2_obj;
	/// <summary>
	/// New-mark instance. It sits at y 20 when hidden and at y 5.7 when shown.
	/// </summary>
	GameObject tmp3_obj;
	public GameObject speak_chara;
	public GameObject index_number;
	public GameObject encount_chek;
	public GameObject new_mark;
	/// <summary>
	/// Saved value per car, read from PlayerPrefs keys car_0, car_1 and so on. A value of 0 is
	/// treated as unknown and any other value as known. A value of 10 also shows the new mark once
	/// and is then rewritten as 1.
	/// </summary>
	public UnityScript.Lang.Array all_cars_array = new UnityScript.Lang.Array();
	/// <summary>
	/// Number of saved entries loaded. Lookups go up to car_object.Length-1, so the code expects
	/// this to be at least the prefab count.
	/// </summary>
	public int max_car_number;
	public GameObject comment_text_obj;
	public AudioClip tap_sound;
	public GameObject gohoubi_img;
	public AudioClip hogoubi_sound;

	public void Start ()
	{
for(int i = 0; i < max_car_number; ++i)
{
all_cars_array.Push(PlayerPrefs.GetInt("car_" + i));
}

		// Saves the configured duration before the first scroll decrements scroll_timer.
		scroll_timer_abs = scroll_timer;
		
		car_view_count = -1;
		// The logo becomes tmp_obj, so the first scroll slides it out like a car model.
		if(PlayerPrefs.GetString("langage") == "EN")
		tmp_obj = (GameObject)Instantiate(entitle_rogo, new Vector3(2.41f,2.3f,-1), transform.rotation);
		else
		tmp_obj = (GameObject)Instantiate(title_rogo, new Vector3(2.41f,2.3f,-1), transform.rotation);
		Vector3 title_angles = tmp_obj.transform.eulerAngles;
		title_angles.y = -90;
		tmp_obj.transform.eulerAngles = title_angles;
		tmp_obj.transform.localScale = tmp_obj.transform.localScale*1.35f;
// kaidou_y is the row (0 or 1), and encount_kaidou counts the known cars.
int kaidou_y =0;
GameObject tmpchek=null;
int encount_kaidou = 0;
for(int i = 0;i<car_object.Length;++i)
{
// Cars in the second half go on the second row. For example, with 32 cars, indexes 16 to 31 use
// row 1.
if(i >= car_object.Length/2)
 kaidou_y =1;
 
tmpchek = (GameObject)Instantiate(encount_chek, new Vector3(-9.1f+i*1.5f+kaidou_y*-1.5f*car_object.Length/2,9.7f+kaidou_y*-1.5f,-2), transform.rotation);

// Later code finds markers by this name, and OnTapingObject parses the index back out of it.
tmpchek.name = "encount_chek_"+i;

if(!object.Equals(all_cars_array[i], 0))
{
tmpchek.GetComponent<td_clip_manager>().ActionAnimeClip("known","TEST");
++encount_kaidou;
}
else
tmpchek.GetComponent<td_clip_manager>().ActionAnimeClip("unknown","TEST");
}
// The reward image is shown by moving it to y 0, and its sound plays only when exactly 32 saved
// values are nonzero.
if(encount_kaidou == 32)
{
Vector3 gohoubi_pos = gohoubi_img.transform.position;
gohoubi_pos.y = 0;
gohoubi_img.transform.position = gohoubi_pos;
audio.clip = hogoubi_sound;
audio.Play();
}

		// The new mark is created hidden at y 20 and shown later only for cars whose saved value
		// is 10.
		tmp3_obj =  (GameObject)Instantiate(new_mark, new Vector3(-9.6f,20,-3), transform.rotation);
	}
	
	public void  Update (){
	
	
	
		// Both models shift by deltaTime/0.5*20, which is 40 units per second. The outgoing model
		// goes from 0 to -20, and the incoming one from 20 to 0.
		if(scroll_car_l)
		{
		
		Vector3 scroll_pos = tmp_obj.transform.position;
		scroll_pos.x += Time.deltaTime/0.5f*(-20.0f);
		tmp_obj.transform.position = scroll_pos;
		Vector3 scroll_pos2 = tmp2_obj.transform.position;
		scroll_pos2.x += Time.deltaTime/0.5f*(-20.0f);
		tmp2_obj.transform.position = scroll_pos2;
		
		scroll_timer -= Time.deltaTime;
		// The timer reaching zero or below ends the scroll. Snapping to x 0 below removes any
		// overshoot from the last frame.
		if(!(scroll_timer>0))
		{
		
		scroll_car_l = false;
		scroll_timer = scroll_timer_abs;
		
		// The model further left is the one that left the screen. It is destroyed, and the other
		// one is centred.
		if(tmp_obj.transform.position.x < tmp2_obj.transform.position.x){
		Vector3 center_pos = tmp2_obj.transform.position;
		center_pos.x = 0;
		tmp2_obj.transform.position = center_pos;
		Destroy(tmp_obj);
		}
		else if(tmp_obj.transform.position.x > tmp2_obj.transform.position.x){
		Vector3 center_pos = tmp_obj.transform.position;
		center_pos.x = 0;
		tmp_obj.transform.position = center_pos;
		Destroy(tmp2_obj);
		}
		
		
		// The index is shown starting from 1.
		index_number.GetComponent<td_numberfont_manager>().number_value = car_view_count+1;
		// Raises the current car's marker by 0.2. OnTapingObject lowers it again by the same
		// amount before the index changes.
		Transform chek = GameObject.Find("encount_chek_"+ car_view_count).transform;
		Vector3 chek_pos = chek.position;
		chek_pos.y += 0.2f;
		chek.position = chek_pos;
		
		// An unknown car gets the unknown comment and the second speech clip. A known car gets its
		// own numbered comment.
		if(object.Equals(all_cars_array[car_view_count], 0))
		{
		comment_text_obj.GetComponent<td_clip_manager>().ActionAnimeClip(
				"car_nuknown", "TEST");
				speak_chara.GetComponent<td_clip_manager>().ActionAnimeClip(
				"zukan_speak_2", "TEST");
		}
		else
		{
		comment_text_obj.GetComponent<td_clip_manager>().ActionAnimeClip(
				"car_comment_"+car_view_count, "TEST");
				speak_chara.GetComponent<td_clip_manager>().ActionAnimeClip(
				"zukan_speak_1", "TEST");
		}
		}
		
		
		}
		else if(scroll_car_r)
		{
		
		// Mirrors the left scroll. Models move right at 40 units per second, so the incoming one
		// comes from -20.
		Vector3 scroll_pos = tmp_obj.transform.position;
		scroll_pos.x += Time.deltaTime/0.5f*(20.0f);
		tmp_obj.transform.position = scroll_pos;
		Vector3 scroll_pos2 = tmp2_obj.transform.position;
		scroll_pos2.x += Time.deltaTime/0.5f*(20.0f);
		tmp2_obj.transform.position = scroll_pos2;
		
		scroll_timer -= Time.deltaTime;
		if(!(scroll_timer>0))
		{
		
		scroll_car_r = false;
		scroll_timer = scroll_timer_abs;
		
		// Here the model further right is the one that left the screen, so it is destroyed.
		if(tmp_obj.transform.position.x > tmp2_obj.transform.position.x){
		Vector3 center_pos = tmp2_obj.transform.position;
		center_pos.x = 0;
		tmp2_obj.transform.position = center_pos;
		Destroy(tmp_obj);
		}
		else if(tmp_obj.transform.position.x < tmp2_obj.transform.position.x){
		Vector3 center_pos = tmp_obj.transform.position;
		center_pos.x = 0;
		tmp_obj.transform.position = center_pos;
		Destroy(tmp2_obj);
		}
		
		
		index_number.GetComponent<td_numberfont_manager>().number_value = car_view_count+1;
		Transform chek = GameObject.Find("encount_chek_"+ car_view_count).transform;
		Vector3 chek_pos = chek.position;
		chek_pos.y += 0.2f;
		chek.position = chek_pos;
		
		if(object.Equals(all_cars_array[car_view_count], 0))
		{
		comment_text_obj.GetComponent<td_clip_manager>().ActionAnimeClip(
				"car_nuknown", "TEST");
				speak_chara.GetComponent<td_clip_manager>().ActionAnimeClip(
				"zukan_speak_2", "TEST");
		}
		else
		{
		comment_text_obj.GetComponent<td_clip_manager>().ActionAnimeClip(
				"car_comment_"+car_view_count, "TEST");
				speak_chara.GetComponent<td_clip_manager>().ActionAnimeClip(
				"zukan_speak_1", "TEST");
		}
		}
		
		
		}
		// Opens the same return path as the back button, without checking for a scroll in
		// progress.
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace))
		StartCoroutine(GoBackTitle());
	}
	
	/// <summary>
	/// Gives the tap sound 0.4 s to play before loading main_title replaces the scene.
	/// </summary>
	public IEnumerator GoBackTitle()
	{
	audio.clip = tap_sound;
	audio.Play();
	yield return new WaitForSeconds(0.4f);
	Application.LoadLevel("main_title");
	}

	/// <summary>
	/// Runs as a coroutine so that the back button branch can wait. The other branches finish at
	/// once. It acts on the tapped object's name, and the arrows, markers and back button are
	/// ignored during a scroll.
	/// </summary>
	public IEnumerator OnTapingObject (Transform taped_obj){
	
	
			if(taped_obj.name == "arrow_mark_l" && !scroll_car_l && !scroll_car_r)
			{
			scroll_car_l = true;
			Vector3 hidden_mark_pos = tmp3_obj.transform.position;
			hidden_mark_pos.y = 20;
			tmp3_obj.transform.position = hidden_mark_pos;
			
			arrow_left_crip.GetComponent<td_clip_manager>().ActionAnimeClip(
				"left_arrow_down", "test");
				
			comment_text_obj.GetComponent<td_clip_manager>().ActionAnimeClip(
				"no_comment", "TEST");
				
			// Lowers the previous marker to undo the 0.2 raise from Update. It is skipped while
			// the index is still -1, because no marker has been raised yet.
			if(car_view_count >= 0)
			{
			Transform old_chek = GameObject.Find("encount_chek_"+ car_view_count).transform;
			Vector3 old_chek_pos = old_chek.position;
			old_chek_pos.y -= 0.2f;
			old_chek.position = old_chek_pos;
			}
		
			// Wraps around. For example, from 0 or from the starting -1, the index becomes
			// car_object.Length-1.
			if(--car_view_count < 0)
			car_view_count = car_object.Length-1;
			
			// A destroyed GameObject counts as false here. So the incoming model fills whichever
			// slot the last scroll emptied, and the first tap fills tmp2_obj while the logo is in
			// tmp_obj.
			if(tmp_obj)
			{
			if(!object.Equals(all_cars_array[car_view_count], 0))
			{
			tmp2_obj = (GameObject)Instantiate(car_object[car_view_count], new Vector3(20,2.3f,-1), transform.rotation);
			Vector3 car_angles = tmp2_obj.transform.eulerAngles;
			car_angles.y = -90;
			tmp2_obj.transform.eulerAngles = car_angles;
			tmp2_obj.transform.localScale = tmp2_obj.transform.localScale*1.35f;
			// A value of 10 shows the new mark, then saves 1 at once, so the mark appears only on
			// the first view.
			if(object.Equals(all_cars_array[car_view_count], 10))
			{
			Vector3 mark_pos = tmp3_obj.transform.position;
			mark_pos.y = 5.7f;
			tmp3_obj.transform.position = mark_pos;
			all_cars_array[car_view_count] = 1;
			PlayerPrefs.SetInt("car_"+car_view_count, 1);
			PlayerPrefs.Save();
			}
			}
			else
			tmp2_obj = (GameObject)Instantiate(unknown_car_obj, new Vector3(20,2.3f,-1), transform.rotation);
			}
			else
			{
			if(!object.Equals(all_cars_array[car_view_count], 0))
			{
			tmp_obj = (GameObject)Instantiate(car_object[car_view_count], new Vector3(20,2.3f,-1), transform.rotation);
			Vector3 car_angles = tmp_obj.transform.eulerAngles;
			car_angles.y = -90;
			tmp_obj.transform.eulerAngles = car_angles;
			tmp_obj.transform.localScale = tmp_obj.transform.localScale*1.35f;
			if(object.Equals(all_cars_array[car_view_count], 10))
			{
			Vector3 mark_pos = tmp3_obj.transform.position;
			mark_pos.y = 5.7f;
			tmp3_obj.transform.position = mark_pos;
			all_cars_array[car_view_count] = 1;
			PlayerPrefs.SetInt("car_"+car_view_count, 1);
			PlayerPrefs.Save();
			}
			}
			else
			tmp_obj = (GameObject)Instantiate(unknown_car_obj, new Vector3(20,2.3f,-1), transform.rotation);
			}
			}
			else if(taped_obj.name == "arrow_mark_r" && !scroll_car_l && !scroll_car_r)
			{
			scroll_car_r = true;
			Vector3 hidden_mark_pos = tmp3_obj.transform.position;
			hidden_mark_pos.y = 20;
			tmp3_obj.transform.position = hidden_mark_pos;
			
			arrow_right_crip.GetComponent<td_clip_manager>().ActionAnimeClip(
				"right_arrow_down", "test");
				
			comment_text_obj.GetComponent<td_clip_manager>().ActionAnimeClip(
				"no_comment", "TEST");
			
			if(car_view_count >= 0)
			{
			Transform old_chek = GameObject.Find("encount_chek_"+ car_view_count).transform;
			Vector3 old_chek_pos = old_chek.position;
			old_chek_pos.y -= 0.2f;
			old_chek.position = old_chek_pos;
			}
			
			// Wraps from the last index to 0. The starting -1 also becomes 0.
			if(++car_view_count >= car_object.Length)
			car_view_count = 0;
			
			
			// The same slot choice as the left arrow, but spawned at x -20 so the model enters
			// from the left.
			if(tmp_obj)
			{
			if(!object.Equals(all_cars_array[car_view_count], 0))
			{
			tmp2_obj = (GameObject)Instantiate(car_object[car_view_count], new Vector3(-20,2.3f,-1), transform.rotation);
			Vector3 car_angles = tmp2_obj.transform.eulerAngles;
			car_angles.y = -90;
			tmp2_obj.transform.eulerAngles = car_angles;
			tmp2_obj.transform.localScale = tmp2_obj.transform.localScale*1.35f;
			if(object.Equals(all_cars_array[car_view_count], 10))
			{
			Vector3 mark_pos = tmp3_obj.transform.position;
			mark_pos.y = 5.7f;
			tmp3_obj.transform.position = mark_pos;
			all_cars_array[car_view_count] = 1;
			PlayerPrefs.SetInt("car_"+car_view_count, 1);
			PlayerPrefs.Save();
			}
			}
			else
			tmp2_obj = (GameObject)Instantiate(unknown_car_obj, new Vector3(-20,2.3f,-1), transform.rotation);
			}
			else
			{
			if(!object.Equals(all_cars_array[car_view_count], 0))
			{
			tmp_obj = (GameObject)Instantiate(car_object[car_view_count], new Vector3(-20,2.3f,-1), transform.rotation);
			Vector3 car_angles = tmp_obj.transform.eulerAngles;
			car_angles.y = -90;
			tmp_obj.transform.eulerAngles = car_angles;
			tmp_obj.transform.localScale = tmp_obj.transform.localScale*1.35f;
			if(object.Equals(all_cars_array[car_view_count], 10))
			{
			Vector3 mark_pos = tmp3_obj.transform.position;
			mark_pos.y = 5.7f;
			tmp3_obj.transform.position = mark_pos;
			all_cars_array[car_view_count] = 1;
			PlayerPrefs.SetInt("car_"+car_view_count, 1);
			PlayerPrefs.Save();
			}
			}
			else
			tmp_obj = (GameObject)Instantiate(unknown_car_obj, new Vector3(-20,2.3f,-1), transform.rotation);
			}
			}
			else if(taped_obj.name.Length >= 13 && taped_obj.name.Substring(0,13) == "encount_chek_" && !scroll_car_l && !scroll_car_r)
			{
			// A marker tap reuses the left-scroll animation, so the chosen car always enters from
			// the right at x 20, whatever its index.
			scroll_car_l = true;
			Vector3 hidden_mark_pos = tmp3_obj.transform.position;
			hidden_mark_pos.y = 20;
			tmp3_obj.transform.position = hidden_mark_pos;
			
			

			comment_text_obj.GetComponent<td_clip_manager>().ActionAnimeClip(
				"no_comment", "TEST");
				
			if(car_view_count >= 0)
			{
			Transform old_chek = GameObject.Find("encount_chek_"+ car_view_count).transform;
			Vector3 old_chek_pos = old_chek.position;
			old_chek_pos.y -= 0.2f;
			old_chek.position = old_chek_pos;
			}
			
			
			// The text after the 13-character prefix encount_chek_ is parsed as the index, so a
			// marker named encount_chek_7 selects car 7.
			car_view_count = int.Parse(taped_obj.name.Substring(13));
			GameObject.Find("encount_chek_"+ car_view_count).audio.Play();
			
			
			if(tmp_obj)
			{
			if(!object.Equals(all_cars_array[car_view_count], 0))
			{
			tmp2_obj = (GameObject)Instantiate(car_object[car_view_count], new Vector3(20,2.3f,-1), transform.rotation);
			Vector3 car_angles = tmp2_obj.transform.eulerAngles;
			car_angles.y = -90;
			tmp2_obj.transform.eulerAngles = car_angles;
			tmp2_obj.transform.localScale = tmp2_obj.transform.localScale*1.35f;
			if(object.Equals(all_cars_array[car_view_count], 10))
			{
			Vector3 mark_pos = tmp3_obj.transform.position;
			mark_pos.y = 5.7f;
			tmp3_obj.transform.position = mark_pos;
			all_cars_array[car_view_count] = 1;
			PlayerPrefs.SetInt("car_"+car_view_count, 1);
			PlayerPrefs.Save();
			}
			}
			else
			tmp2_obj = (GameObject)Instantiate(unknown_car_obj, new Vector3(20,2.3f,-1), transform.rotation);
			}
			else
			{
			if(!object.Equals(all_cars_array[car_view_count], 0))
			{
			tmp_obj = (GameObject)Instantiate(car_object[car_view_count], new Vector3(20,2.3f,-1), transform.rotation);
			Vector3 car_angles = tmp_obj.transform.eulerAngles;
			car_angles.y = -90;
			tmp_obj.transform.eulerAngles = car_angles;
			tmp_obj.transform.localScale = tmp_obj.transform.localScale*1.35f;
			if(object.Equals(all_cars_array[car_view_count], 10))
			{
			Vector3 mark_pos = tmp3_obj.transform.position;
			mark_pos.y = 5.7f;
			tmp3_obj.transform.position = mark_pos;
			all_cars_array[car_view_count] = 1;
			PlayerPrefs.SetInt("car_"+car_view_count, 1);
			PlayerPrefs.Save();
			}
			}
			else
			tmp_obj = (GameObject)Instantiate(unknown_car_obj, new Vector3(20,2.3f,-1), transform.rotation);
			}
			}
			else if(taped_obj.name == "back_buttom" && !scroll_car_l && !scroll_car_r)
			{
			// Same sound, delay and scene load as GoBackTitle.
			audio.clip = tap_sound;
			audio.Play();
			yield return new WaitForSeconds(0.4f);
			Application.LoadLevel("main_title");
			}
			else if(taped_obj.name == "gohoubi")
			{
			// The reward image can be dismissed even during a scroll. Moving it to y 25 undoes the
			// y 0 placement from Start.
			audio.clip = tap_sound;
			audio.Play();
			Vector3 gohoubi_pos = gohoubi_img.transform.position;
			gohoubi_pos.y = 25;
			gohoubi_img.transform.position = gohoubi_pos;
			}
	}
}
