/*
 * Runs a scene as a sequence of phases stored in event_number: an opening event (1), play (2), a
 * result tally (3), an ending event (4) and game over (5). Start enters phase 1, and the public
 * EventEnd and GoalResalt move the scene to phases 2 and 3. GoalResalt then starts either GameOver
 * or EventEnding, depending on the coke count. Update acts only in phases 3 and 4, where input
 * shortens the tally or leaves the ending for "main_title". EventStart, EventEnd and EventEnding
 * each switch all six cameras together, enabling one trio and disabling the other.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class event_master_script : MonoBehaviour
{
	/// <summary>
	/// Current phase, from 1 to 5. Update reads it, so it must be set before the waits in each
	/// coroutine.
	/// </summary>
	public int event_number;
	public Camera game_main_cam;
	public Camera game_gui_cam;
	public Camera game_bg_cam;
	public Camera event_main_cam;
	public Camera event_gui_cam;
	public Camera event_bg_cam;
	public GameObject main_cam_black;
	public GameObject event_cam_black;
	public GameObject start_sign_obj;
	public GameObject enstart_sign_obj;
	public GameObject over_bg;
	public GameObject over_sign_obj;
	public GameObject enover_sign_obj;
	public AudioClip over_sound;
	public GameObject resort_boad;
	public TextMesh res_coke_cont;
	public TextMesh game_coke_cont;
	public TextMesh res_time_cont;
	public TextMesh game_time_cont;
	public TextMesh res_scor_cont;
	public TextMesh game_scor_cont;
	public AudioClip res_sound;
	/// <summary>
	/// Base delay in seconds between tally steps; other waits are multiples of it. Update sets it
	/// to 0 in phase 3 so the rest of the tally runs without those pauses.
	/// </summary>
	public float res_direi = 0.08f;
	public AudioClip res_burst;
	public GameObject ossan_ed_obj;
	public GameObject coke_trak_obj;
	public GameObject tork_event_obj;
	public GameObject entork_event_obj;
	public GameObject player_chara_obj;
	public GameObject coke_in_bag;
	/// <summary>
	/// Guard so the bag object is spawned only once in phase 4.
	/// </summary>
	bool on_bag;
	/// <summary>
	/// Guard so the fade and ReturnTitle are started only once, even if input keeps arriving.
	/// </summary>
	bool on_return;
	/// <summary>
	/// Seconds left in the ending; Update counts it down only in phase 4.
	/// </summary>
	public float ed_timer = 16;
	public AudioClip end_sound;
	
	public virtual void Start ()
	{
		// The scene opens in phase 1 with the event cameras active.
		EventStart ();
	}
	
	public virtual void Update ()
	{
		if (event_number == 3) {
			// A space key release or any touch skips the remaining tally delays. Waits already in
			// progress still finish.
			if (Input.GetKeyUp (KeyCode.Space) || Input.touchCount > 0) {
				res_direi = 0;
			}
		} else if (event_number == 4) {
			if (!on_bag) {
				// The clip name is polled each frame. Once the player's current clip is
				// "ev_clip_wait_ed", the bag object is spawned at a fixed spot, turned to y = -90.
				if (((td_clip_manager)player_chara_obj.GetComponent (typeof(td_clip_manager))).now_plaing_clip.name == "ev_clip_wait_ed") {
					on_bag = true;
					GameObject ins_coke = (GameObject)Instantiate (coke_in_bag, new Vector3 (-2.060906F, 0.9014297F, 0), transform.rotation);
					Vector3 coke_angle = ins_coke.transform.eulerAngles;
					coke_angle.y = -90;
					ins_coke.transform.eulerAngles = coke_angle;
				}
			}
			ed_timer -= Time.deltaTime;
			// With the default start of 16, the end sound begins after about 14.2 seconds.
			if (ed_timer <= 1.8F) {
				// The clip comparison keeps the sound from restarting on every later frame.
				if (audio.clip != end_sound) {
					audio.clip = end_sound;
					audio.Play ();
				}
			}
			// The scene leaves once, when the timer runs out or on a key release or touch.
			if (!on_return && (ed_timer <= 0 || Input.GetKeyUp (KeyCode.Space) || Input.touchCount > 0)) {
				on_return = true;
				((td_clip_manager)event_cam_black.GetComponent (typeof(td_clip_manager))).ActionAnimeClip ("chenge_w2b_ev", "test");
				StartCoroutine_Auto (ReturnTitle ());
			}
		}
	}
	
	public virtual void EventStart ()
	{
		event_number = 1;
		game_main_cam.enabled = false;
		game_gui_cam.enabled = false;
		game_bg_cam.enabled = false;
		event_main_cam.enabled = true;
		event_gui_cam.enabled = true;
		event_bg_cam.enabled = true;
	}
	
	public virtual void EventEnd ()
	{
		event_number = 2;
		// Objects from the opening event are found by name and removed. This assumes they still
		// exist under those names.
		Destroy (GameObject.Find ("event_ossan_op"));
		Destroy (GameObject.Find ("cora_track"));
		Destroy (GameObject.Find ("event_serifu"));
		((td_clip_manager)main_cam_black.GetComponent (typeof(td_clip_manager))).ActionAnimeClip ("chenge_b2w_main", "test");
		if (PlayerPrefs.GetString ("langage") == "EN") {
			Instantiate (enstart_sign_obj, new Vector3 (48, 37, 12), transform.rotation);
		} else {
			Instantiate (start_sign_obj, new Vector3 (48, 37, 12), transform.rotation);
		}
		((speed_control_script)gameObject.GetComponent (typeof(speed_control_script))).time_value_float = 130;
		((speed_control_script)gameObject.GetComponent (typeof(speed_control_script))).on_time = true;
		game_main_cam.enabled = true;
		game_gui_cam.enabled = true;
		game_bg_cam.enabled = true;
		event_main_cam.enabled = false;
		event_gui_cam.enabled = false;
		event_bg_cam.enabled = false;
		// The three dead_line colliders are turned on only when play begins.
		GameObject.Find ("dead_line_0").transform.collider.enabled = true;
		GameObject.Find ("dead_line_1").transform.collider.enabled = true;
		GameObject.Find ("dead_line_2").transform.collider.enabled = true;
	}
	
	public virtual IEnumerator GoalResalt ()
	{
		event_number = 3;
		// Each value is copied from its play display to the matching result display. The numeric
		// values are read from the score and speed components on this object.
		yield return new WaitForSeconds (4.8F);
		res_coke_cont.text = game_coke_cont.text;
		res_time_cont.text = game_time_cont.text;
		res_scor_cont.text = game_scor_cont.text;
		int coke_cnt = ((scoer_cont_script)gameObject.GetComponent (typeof(scoer_cont_script))).coke_number;
		float time_cnt = ((speed_control_script)gameObject.GetComponent (typeof(speed_control_script))).time_value;
		int scor_cnt = ((scoer_cont_script)gameObject.GetComponent (typeof(scoer_cont_script))).scoer_number;
		((td_numberfont_manager)GameObject.Find ("res_coke_text").GetComponent (typeof(td_numberfont_manager))).number_value = coke_cnt;
		((td_numberfont_manager)GameObject.Find ("res_time_text").GetComponent (typeof(td_numberfont_manager))).number_value = (int)time_cnt;
		((td_numberfont_manager)GameObject.Find ("res_scor_text").GetComponent (typeof(td_numberfont_manager))).number_value = scor_cnt;
		Vector3 resort_pos = resort_boad.transform.position;
		// The result board is moved to a fixed height so it comes into view.
		resort_pos.y = 34.80844F;
		resort_boad.transform.position = resort_pos;
		// With the default res_direi of 0.08, this wait is 1.44 seconds.
		yield return new WaitForSeconds (res_direi * 18);
		audio.clip = res_sound;
		// Each coke converts into 50 points, counting the coke display down to 0. Example: 12
		// cokes and a score of 300 give 12 steps, ending at 900.
		for (int w_cnt = 1; w_cnt <= coke_cnt; w_cnt++) {
			scor_cnt += 50;
			res_coke_cont.text = coke_cnt - w_cnt + "本";
			res_scor_cont.text = scor_cnt + "点";
			game_scor_cont.text = scor_cnt + "点";
			((td_numberfont_manager)GameObject.Find ("res_coke_text").GetComponent (typeof(td_numberfont_manager))).number_value = coke_cnt - w_cnt;
			((td_numberfont_manager)GameObject.Find ("res_scor_text").GetComponent (typeof(td_numberfont_manager))).number_value = scor_cnt;
			audio.Play ();
			yield return new WaitForSeconds (res_direi);
		}
		// This reads coke_number from the component again rather than using coke_cnt. Fewer than
		// 10 plays the burst and leads to GameOver, and the score is not saved.
		if (((scoer_cont_script)gameObject.GetComponent (typeof(scoer_cont_script))).coke_number < 10) {
			audio.clip = res_burst;
			audio.Play ();
			yield return new WaitForSeconds (2);
			StartCoroutine_Auto (GameOver ());
		} else {
			yield return new WaitForSeconds (res_direi * 6.25F);
			// Remaining time converts in 5-second steps worth 30 points each. Example: time 23.4
			// gives steps at e_cnt 0, 5, 10, 15 and 20, so 5 steps and +150. A time of 0 gives no
			// steps.
			for (int e_cnt = 0; e_cnt < time_cnt; e_cnt += 5) {
				scor_cnt += 30;
				res_time_cont.text = time_cnt - e_cnt + "秒";
				((td_numberfont_manager)GameObject.Find ("res_time_text").GetComponent (typeof(td_numberfont_manager))).number_value = (int)(time_cnt - e_cnt);
				// The last step shows 0 instead of the leftover fraction. In the 23.4 example, 3.4
				// is left at e_cnt 20, so both displays show 0.
				if (time_cnt - e_cnt <= 5) {
					res_time_cont.text = "0秒";
					((td_numberfont_manager)GameObject.Find ("res_time_text").GetComponent (typeof(td_numberfont_manager))).number_value = 0;
				}
				res_scor_cont.text = scor_cnt + "点";
				game_scor_cont.text = scor_cnt + "点";
				((td_numberfont_manager)GameObject.Find ("res_scor_text").GetComponent (typeof(td_numberfont_manager))).number_value = scor_cnt;
				audio.Play ();
				yield return new WaitForSeconds (res_direi);
			}
			// Only the final score after both conversions is offered to the table.
			HiScoreSave (scor_cnt);
			yield return new WaitForSeconds (res_direi * 18 + 0.5F);
			((td_clip_manager)main_cam_black.GetComponent (typeof(td_clip_manager))).ActionAnimeClip ("chenge_w2b_main", "test");
			yield return new WaitForSeconds (0.6F);
			// After the fade to black and its 0.6 second wait, the ending takes over. The return
			// to the title then comes from Update in phase 4.
			StartCoroutine_Auto (EventEnding ());
		}
	}
	
	public virtual void HiScoreSave (int score_point)
	{
		// The table runs from heigh_score_1 (highest) to heigh_score_10. The score goes into the
		// first slot it strictly beats, each lower slot shifts down one, and the old slot 10 is
		// dropped. Missing keys read as 0, so a score of 0 is never stored. A tie goes below the
		// equal entry. Example: with 900 and 800 in slots 1 and 2, a score of 850 fails the first
		// test, takes slot 2, and 800 moves to slot 3.
		if (score_point > PlayerPrefs.GetInt ("heigh_score_1")) {
			PlayerPrefs.SetInt ("heigh_score_10", PlayerPrefs.GetInt ("heigh_score_9"));
			PlayerPrefs.SetInt ("heigh_score_9", PlayerPrefs.GetInt ("heigh_score_8"));
			PlayerPrefs.SetInt ("heigh_score_8", PlayerPrefs.GetInt ("heigh_score_7"));
			PlayerPrefs.SetInt ("heigh_score_7", PlayerPrefs.GetInt ("heigh_score_6"));
			PlayerPrefs.SetInt ("heigh_score_6", PlayerPrefs.GetInt ("heigh_score_5"));
			PlayerPrefs.SetInt ("heigh_score_5", PlayerPrefs.GetInt ("heigh_score_4"));
			PlayerPrefs.SetInt ("heigh_score_4", PlayerPrefs.GetInt ("heigh_score_3"));
			PlayerPrefs.SetInt ("heigh_score_3", PlayerPrefs.GetInt ("heigh_score_2"));
			PlayerPrefs.SetInt ("heigh_score_2", PlayerPrefs.GetInt ("heigh_score_1"));
			PlayerPrefs.SetInt ("heigh_score_1", score_point);
			// Prefs are saved only when a slot changed.
			PlayerPrefs.Save ();
		} else if (score_point > PlayerPrefs.GetInt ("heigh_score_2")) {
			PlayerPrefs.SetInt ("heigh_score_10", PlayerPrefs.GetInt ("heigh_score_9"));
			PlayerPrefs.SetInt ("heigh_score_9", PlayerPrefs.GetInt ("heigh_score_8"));
			PlayerPrefs.SetInt ("heigh_score_8", PlayerPrefs.GetInt ("heigh_score_7"));
			PlayerPrefs.SetInt ("heigh_score_7", PlayerPrefs.GetInt ("heigh_score_6"));
			PlayerPrefs.SetInt ("heigh_score_6", PlayerPrefs.GetInt ("heigh_score_5"));
			PlayerPrefs.SetInt ("heigh_score_5", PlayerPrefs.GetInt ("heigh_score_4"));
			PlayerPrefs.SetInt ("heigh_score_4", PlayerPrefs.GetInt ("heigh_score_3"));
			PlayerPrefs.SetInt ("heigh_score_3", PlayerPrefs.GetInt ("heigh_score_2"));
			PlayerPrefs.SetInt ("heigh_score_2", score_point);
			PlayerPrefs.Save ();
		} else if (score_point > PlayerPrefs.GetInt ("heigh_score_3")) {
			PlayerPrefs.SetInt ("heigh_score_10", PlayerPrefs.GetInt ("heigh_score_9"));
			PlayerPrefs.SetInt ("heigh_score_9", PlayerPrefs.GetInt ("heigh_score_8"));
			PlayerPrefs.SetInt ("heigh_score_8", PlayerPrefs.GetInt ("heigh_score_7"));
			PlayerPrefs.SetInt ("heigh_score_7", PlayerPrefs.GetInt ("heigh_score_6"));
			PlayerPrefs.SetInt ("heigh_score_6", PlayerPrefs.GetInt ("heigh_score_5"));
			PlayerPrefs.SetInt ("heigh_score_5", PlayerPrefs.GetInt ("heigh_score_4"));
			PlayerPrefs.SetInt ("heigh_score_4", PlayerPrefs.GetInt ("heigh_score_3"));
			PlayerPrefs.SetInt ("heigh_score_3", score_point);
			PlayerPrefs.Save ();
		} else if (score_point > PlayerPrefs.GetInt ("heigh_score_4")) {
			PlayerPrefs.SetInt ("heigh_score_10", PlayerPrefs.GetInt ("heigh_score_9"));
			PlayerPrefs.SetInt ("heigh_score_9", PlayerPrefs.GetInt ("heigh_score_8"));
			PlayerPrefs.SetInt ("heigh_score_8", PlayerPrefs.GetInt ("heigh_score_7"));
			PlayerPrefs.SetInt ("heigh_score_7", PlayerPrefs.GetInt ("heigh_score_6"));
			PlayerPrefs.SetInt ("heigh_score_6", PlayerPrefs.GetInt ("heigh_score_5"));
			PlayerPrefs.SetInt ("heigh_score_5", PlayerPrefs.GetInt ("heigh_score_4"));
			PlayerPrefs.SetInt ("heigh_score_4", score_point);
			PlayerPrefs.Save ();
		} else if (score_point > PlayerPrefs.GetInt ("heigh_score_5")) {
			PlayerPrefs.SetInt ("heigh_score_10", PlayerPrefs.GetInt ("heigh_score_9"));
			PlayerPrefs.SetInt ("heigh_score_9", PlayerPrefs.GetInt ("heigh_score_8"));
			PlayerPrefs.SetInt ("heigh_score_8", PlayerPrefs.GetInt ("heigh_score_7"));
			PlayerPrefs.SetInt ("heigh_score_7", PlayerPrefs.GetInt ("heigh_score_6"));
			PlayerPrefs.SetInt ("heigh_score_6", PlayerPrefs.GetInt ("heigh_score_5"));
			PlayerPrefs.SetInt ("heigh_score_5", score_point);
			PlayerPrefs.Save ();
		} else if (score_point > PlayerPrefs.GetInt ("heigh_score_6")) {
			PlayerPrefs.SetInt ("heigh_score_10", PlayerPrefs.GetInt ("heigh_score_9"));
			PlayerPrefs.SetInt ("heigh_score_9", PlayerPrefs.GetInt ("heigh_score_8"));
			PlayerPrefs.SetInt ("heigh_score_8", PlayerPrefs.GetInt ("heigh_score_7"));
			PlayerPrefs.SetInt ("heigh_score_7", PlayerPrefs.GetInt ("heigh_score_6"));
			PlayerPrefs.SetInt ("heigh_score_6", score_point);
			PlayerPrefs.Save ();
		} else if (score_point > PlayerPrefs.GetInt ("heigh_score_7")) {
			PlayerPrefs.SetInt ("heigh_score_10", PlayerPrefs.GetInt ("heigh_score_9"));
			PlayerPrefs.SetInt ("heigh_score_9", PlayerPrefs.GetInt ("heigh_score_8"));
			PlayerPrefs.SetInt ("heigh_score_8", PlayerPrefs.GetInt ("heigh_score_7"));
			PlayerPrefs.SetInt ("heigh_score_7", score_point);
			PlayerPrefs.Save ();
		} else if (score_point > PlayerPrefs.GetInt ("heigh_score_8")) {
			PlayerPrefs.SetInt ("heigh_score_10", PlayerPrefs.GetInt ("heigh_score_9"));
			PlayerPrefs.SetInt ("heigh_score_9", PlayerPrefs.GetInt ("heigh_score_8"));
			PlayerPrefs.SetInt ("heigh_score_8", score_point);
			PlayerPrefs.Save ();
		} else if (score_point > PlayerPrefs.GetInt ("heigh_score_9")) {
			PlayerPrefs.SetInt ("heigh_score_10", PlayerPrefs.GetInt ("heigh_score_9"));
			PlayerPrefs.SetInt ("heigh_score_9", score_point);
			PlayerPrefs.Save ();
		} else if (score_point > PlayerPrefs.GetInt ("heigh_score_10")) {
			// A score that beats only slot 10 replaces it and shifts nothing.
			PlayerPrefs.SetInt ("heigh_score_10", score_point);
			PlayerPrefs.Save ();
		}
	}
	
	public virtual IEnumerator EventEnding ()
	{
		// Setting phase 4 here makes Update start counting ed_timer down and watching the player's
		// clip.
		event_number = 4;
		Instantiate (ossan_ed_obj, new Vector3 (3.035584F, 2.028397F, 0.6487374F), transform.rotation);
		GameObject tmp_trak = (GameObject)Instantiate (coke_trak_obj, new Vector3 (4.973114F, 2.10386F, 3.011853F), transform.rotation);
		Vector3 trak_angle = tmp_trak.transform.eulerAngles;
		// The truck is tilted on x only; its other angles keep the values from this object's
		// rotation.
		trak_angle.x = -2.875519F;
		tmp_trak.transform.eulerAngles = trak_angle;
		// The player is moved to the ending's start point before its walking clip begins.
		player_chara_obj.transform.position = new Vector3 (-9.6F, 1.09269F, 0);
		((td_clip_manager)player_chara_obj.GetComponent (typeof(td_clip_manager))).ActionAnimeClip ("ev_clip_wark_bag", "test");
		((td_clip_manager)event_cam_black.GetComponent (typeof(td_clip_manager))).ActionAnimeClip ("chenge_b2w_ev", "test");
		// The camera swap comes 0.05 seconds after the fade and walking clips are started.
		yield return new WaitForSeconds (0.05F);
		game_main_cam.enabled = false;
		game_gui_cam.enabled = false;
		game_bg_cam.enabled = false;
		event_main_cam.enabled = true;
		event_gui_cam.enabled = true;
		event_bg_cam.enabled = true;
		yield return new WaitForSeconds (0.5F);
		// The "langage" pref picks the English object for "EN" and the default object for any
		// other value, including unset.
		if (PlayerPrefs.GetString ("langage") == "EN") {
			Instantiate (entork_event_obj, new Vector3 (0, -19, 20), transform.rotation);
		} else {
			Instantiate (tork_event_obj, new Vector3 (0, -19, 20), transform.rotation);
		}
	}
	
	public virtual IEnumerator GameOver ()
	{
		// Phase 5 is not handled by Update, so input is ignored until the title loads.
		event_number = 5;
		yield return new WaitForSeconds (0.5F);
		audio.clip = over_sound;
		audio.Play ();
		if (PlayerPrefs.GetString ("langage") == "EN") {
			Instantiate (enover_sign_obj, new Vector3 (46, 37, -2), transform.rotation);
		} else {
			Instantiate (over_sign_obj, new Vector3 (46, 37, -2), transform.rotation);
		}
		// The game-over background is placed at a fixed spot and turned to y = -90.
		GameObject timp_bg = (GameObject)Instantiate (over_bg, new Vector3 (2.891036f, 37.69872f, 0), transform.rotation);
		Vector3 tmpbg_angle = timp_bg.transform.eulerAngles;
		tmpbg_angle.y = -90;
		timp_bg.transform.eulerAngles = tmpbg_angle;
		// The sign and background stay for 8 seconds, 8.5 seconds after this coroutine starts.
		yield return new WaitForSeconds (8);
		Application.LoadLevel ("main_title");
	}
	
	public virtual IEnumerator ReturnTitle ()
	{
		// The 0.8 second wait leaves time for the fade started just before this in Update.
		yield return new WaitForSeconds (0.8F);
		Application.LoadLevel ("main_title");
	}
}
