/*
 * Runs an in-game pause menu, driven by taps and the Escape key. Each frame, Update reads the
 * game_mastar object: it parks the button and window at y 90 whenever event_number is not 2, and
 * moves the button to y 53.5 once time_value_float drops to 125. PoaseSet toggles Time.timeScale
 * between 1 and 0 and swaps where the button and window sit. The resume and quit taps only play an
 * animation and set a flag. Update then counts return_cnt down and unpauses or loads the title
 * once it reaches 0.
 */
using UnityEngine;

public class stop_menu_script : MonoBehaviour {

	// --- VARIABLES ---
	public GameObject poase_button;
	public GameObject poase_window;
	public AudioClip poase_sound;
	public bool to_title_flg;
	public bool to_game_flg;
	public int return_cnt;
	/// <summary>
	/// Keeps the countdown length read in Start, so the resume branch in Update can restore
	/// return_cnt for the next countdown.
	/// </summary>
	int start_return_cnt;
	public bool button_start;

	// --- EVENTS ---
	void  Start (){
		start_return_cnt = return_cnt;
	}


	void  Update (){

		//------------------
		// --- ポジ初期化 ---
		//------------------
		if(GameObject.Find("game_mastar").GetComponent<event_master_script>().event_number!=2){
			//(ボタン)
			Vector3 box_trans = poase_button.transform.position;
			// Runs every frame outside event 2, so it also overrides the y 53.5 placement made
			// below.
			box_trans.y = 90;
			poase_button.transform.position = box_trans;

			//（窓）
			Vector3 window_trans = poase_window.transform.position;
			window_trans.y = 90;
			poase_window.transform.position = window_trans;
		}


		//------------------
		// --- ボタン移動 ---
		//------------------
		if(!button_start){
			// button_start latches, so this move to y 53.5 happens once; it also gates Escape.
			if(GameObject.Find("game_mastar").GetComponent<speed_control_script>().time_value_float<= 125){
				button_start = true;
				
				//初期化
				
				//（ボタン）
				Vector3 box_trans = poase_button.transform.position;
				box_trans.y = 53.5f;
				poase_button.transform.position = box_trans;
			}
		}

		//----------------------
		// --- ポーズメニュー ---
		//----------------------
		if(Input.GetKeyDown(KeyCode.Escape) == true && button_start){
			// Escape toggles pause only during event 2, and only after the button has appeared.
			if(GameObject.Find("game_mastar").GetComponent<event_master_script>().event_number == 2){
				PoaseSet();
			}
		}

		//--------------------
		// --- 戻る時間減少 ---
		//--------------------
		if(to_title_flg||to_game_flg){
			// Update still runs while timeScale is 0, so this counts frames, not game time; with
			// return_cnt 30 the action fires on the 30th frame.
			return_cnt--;
		}
		//----------------------
		// --- タイトルに戻る ---
		//----------------------
		if(return_cnt <= 0 && to_title_flg){
			// The quit flag is checked first and is never cleared here, since the scene load ends
			// it.
			Application.LoadLevel("main_title");
		}

		//------------------
		// --- ゲームに戻る ---
		//------------------
		else if(return_cnt <= 0 && to_game_flg){
			// Resuming clears the flag and resets the count before unpausing, so a later resume
			// starts a full countdown again.
			to_game_flg = false;
			return_cnt = start_return_cnt;
			Time.timeScale = 1;
			
			//（ボタン）
			Vector3 box_trans = poase_button.transform.position;
			box_trans.y = 53.5f;
			poase_button.transform.position = box_trans;
			
			//（窓）
			Vector3 window_trans = poase_window.transform.position;
			window_trans.y = 90;
			poase_window.transform.position = window_trans;
		}
	}

	//--------------
	// --- タップ ---
	//--------------
	void OnTapingObject(Transform taped_obj){

		//----------------------
		// --- ポーズボタンタップ時 ---
		//----------------------
		if(taped_obj.name == "pose_button"){
			PoaseSet();
		}

		//--------------------------
		// --- メニュー内ゲーム復帰ボタンタップ時 ---
		//--------------------------
		else if(taped_obj.name == "resume_hit" && to_title_flg == false){

			//アニメーション格納
			poase_window.GetComponent<td_clip_manager>().ActionAnimeClip("poase_resume", "TEST");
			// return_cnt is set back to its inspector value when play resumes, so every resume waits
			// that many frames.
			GetComponent<AudioSource>().clip = poase_sound;
			// Unpausing is left to Update after the countdown, and this branch is refused while a
			// quit is pending.
			GetComponent<AudioSource>().Play();

			//ポーズ条件
			to_game_flg = true;

		}
		//---------------------------------
		// --- メニュー内タイトルへ戻るボタン ---
		//---------------------------------
		else if(taped_obj.name == "quit_hit" && to_game_flg == false){


			//アニメーション格納
			poase_window.GetComponent<td_clip_manager>().ActionAnimeClip("poase_quit", "TEST");
			// Refused while a resume is pending, so only one countdown runs at a time.
			GetComponent<AudioSource>().clip = poase_sound;
			GetComponent<AudioSource>().Play();

			//ポーズ条件
			to_title_flg = true;
		}
	}



	//--------------------
	// --- 前のシーンへ戻る ---
	//--------------------
	void GoBackTitle(){
		GetComponent<AudioSource>().clip = poase_sound;
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("main_title");
	}

	//--------------
	// --- ポーズセット ---
	//--------------
	void PoaseSet(){
		

		//-------------------------------
		// --- ポーズ状態でなかったら ---
		//-------------------------------
		if(Time.timeScale == 1){
			//アニメーション格納
			poase_window.GetComponent<td_clip_manager>().ActionAnimeClip("poase_mnue", "TEST");
			// Pauses only when the scale is exactly 1; any other value falls to the else branch,
			// which sets it back to 1.
			GetComponent<AudioSource>().clip = poase_sound;
			GetComponent<AudioSource>().Play();

			//ポーズ条件
			Time.timeScale = 0;

			//ポジ移動

			//（ボタン）
			Vector3 box_trans = poase_button.transform.position;
			// When paused, the button goes to y 90 and the window comes down to y 36.7.
			box_trans.y = 90;
			poase_button.transform.position = box_trans;
			
			//（窓）
			float window_y = 36.7f;
			Vector3 window_trans = poase_window.transform.position;
			window_trans.y = window_y;
			poase_window.transform.position = window_trans;
		}
		//--------------------------
		// --- ポーズ状態だったら ---
		//--------------------------
		else{
			//音再生
			GetComponent<AudioSource>().clip = poase_sound;
			GetComponent<AudioSource>().Play();

			//ポーズ条件
			Time.timeScale = 1;

			//ポジ移動

			//（ボタン）
			Vector3 box_trans = poase_button.transform.position;
			// These are the same unpaused positions Update sets after a resume countdown.
			box_trans.y = 53.5f;
			poase_button.transform.position = box_trans;
			
			//（窓）
			Vector3 window_trans = poase_window.transform.position;
			window_trans.y = 90;
			poase_window.transform.position = window_trans;
		}
	}
}
