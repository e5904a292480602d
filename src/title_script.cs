/*
 * Counts rogo_timer down in seconds, activates black_out at 0.6 or below, and loads main_title at
 * 0. The first tap on pre_bg skips ahead: it snaps the logo to x 4.11, the same stop point
 * title_move_script uses, and moves keroko to x 19.
 */
using UnityEngine;

public class title_script : MonoBehaviour {

	// --- VARIABLES ---
	public GameObject rogo_obj;
	public GameObject keroko_obj;
	public bool taping = true; 
	public GameObject black_out;
	public float rogo_timer;


	// --- EVENTS ---
	void  Update (){
		//-----------------
		// --- 時間減少 ---
		//-----------------
		rogo_timer-= Time.deltaTime;

		//---------------------------
		// --- タップしたら暈させる ---
		//---------------------------
		if(rogo_timer <= 0.6f){
			//黒暈シ
			black_out.active = true;

		}

		//----------------
		// --- 画面移行 ---
		//----------------
		if(rogo_timer <= 0){
			Application.LoadLevel("main_title");
		}

	}

	//--------------
	// --- タップ ---
	//--------------
	void OnTapingObject(Transform taped_obj){
		
		//------------------
		// --- 背景タップ ---
		//------------------
		if(taped_obj.name == "pre_bg" && taping == true){
			// Cleared on the first tap, so later taps do nothing.
			taping = false;

			//先にロゴ位置を固定
			if(rogo_obj.transform.position.x >= 4.11f){}
			else{
				Vector3 rogo_trans = rogo_obj.transform.position;
				rogo_trans.x = 4.11f;
				rogo_obj.transform.position = rogo_trans;
			}

			//けろこを移動
			Vector3 box_trans = keroko_obj.transform.position;
			box_trans.x = 19;
			keroko_obj.transform.position = box_trans;

			// This caps the remaining time rather than setting it. For example, a timer of 5
			// becomes 1.2, so the fade starts 0.6 s later and the load 1.2 s later, while a timer
			// already under 1.2 is kept.
			if(rogo_timer > 1.2f){
				rogo_timer = 1.2f;
			}
		}
	}
}
