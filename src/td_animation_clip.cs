/*
 * Plays a sprite-sheet animation by stepping the material's texture offset one cell at a time,
 * with optional looping, sub-range playback, time limits, blinking, sound and an English texture
 * swap. StartSetting sets up the scale, start cell, end frame and saved spans. Update runs it
 * again whenever bignnig is true, which is how td_clip_manager restarts a clip. When a run ends
 * without looping, auto_next_clip asks the td_clip_manager on root_obj to switch clips.
 */
using UnityEngine;

[System.Serializable]
public class td_animation_clip : MonoBehaviour {



	public GameObject root_obj;


	public Texture texture_file;


	public bool switch_extur = false;

	Texture defo_textur;

	public Texture sub_texture_file;

	/// <summary>
	/// Records which texture is on the material now, so each language change swaps it only once.
	/// </summary>
	string switch_mode = "JP_MODE";

	//XYそれぞれの分割数
	public int x_splits;

	public int y_splits;


	//長方形の各セルのUVサイズ（横、縦）
	public float cell_width;

	public float cell_height;


	//テクスチャの横ピクセル数
	float all_width;

	//縦ピクセル数
	float all_height;



	//1枚絵のアニメーション速度
	public float[] frame_seconds;

	//起きたら走る


	public bool wake_playing = true;

//ループの有無
	public bool loop_play = true;


	//トップに戻る
	public bool return_top = false;


	//指定フレーム間で再生する
	public bool between_anime = false;

	public int start_frame = 0;

	public int end_frame = 0;


	//時限再生か
	public bool set_timeout = false;

	public float onece_timer = 0;

	//あらかじめ保存しておく：ナニカの理由で再び始まったときに削除させないために必要
	private float abs_onece_timer;


	public bool auto_next_clip = false;

	//次に起動するCLIP名
	public string next_clip_name;


	//終了後に自分を削除する
	public bool dead_end;




//点滅モード
	public bool blinking_play = false;

	//点滅周期
	public float blink_span;

	//あらかじめ保存しておく
	private float abs_blink_span;

//SEを再生する
	public bool on_sound = false;

	//再生周期（１枚絵と同じ周期にすると、アニメーションにあわせる意味がない）
	public float sound_span;

	/// <summary>
	/// Baseline for sound_span, taken in Start before StartSetting resets sound_span to it.
	/// </summary>
	private float abs_sound_span;

	
	public bool fit_pich = true;





	//再生中かどうか、
	public bool is_playing;


	//総枚数（連番）
	public int frame_count;

	//再生速度
	public float frame_speed = 1;

	//どれだけ待つか
	public float frame_timer;


	//最初かどうか

	public bool bignnig =true;


	//最初はどこからスタートするか
	Vector2 starting_pos = Vector2.zero;

	//何コマの連番を使うか
	int ending_cnt;

	/// <summary>
	/// Set while Time.timeScale is 0, so the audio is paused and resumed only once each.
	/// </summary>
	public bool now_poseing = false;



void Start()
{
abs_sound_span = sound_span;

// Without wake_playing, setup still happens on the first Update, because bignnig stays true until
// StartSetting runs.
if(wake_playing==true)
StartSetting();




if(switch_extur==true)
		if(PlayerPrefs.GetString("langage") == "EN" && switch_mode == "JP_MODE")
		{
		switch_mode = "EN_MODE";

	// The current texture is saved so a later switch back to JP can restore it.
	defo_textur = texture_file;

			texture_file = sub_texture_file;
		gameObject.renderer.material.mainTexture = texture_file;
		}
		else if(PlayerPrefs.GetString("langage") == "JP" && switch_mode == "EN_MODE")
		{
		switch_mode = "JP_MODE";

			texture_file = defo_textur;
		gameObject.renderer.material.mainTexture = texture_file;
		}

}




void Update () {


	if(switch_extur==true)
		if(PlayerPrefs.GetString("langage") == "EN" && switch_mode == "JP_MODE")
		{
		switch_mode = "EN_MODE";

	defo_textur = texture_file;

			texture_file = sub_texture_file;
		gameObject.renderer.material.mainTexture = texture_file;
		}
		else if(PlayerPrefs.GetString("langage") == "JP" && switch_mode == "EN_MODE")
		{
		switch_mode = "JP_MODE";

			texture_file = defo_textur;
		gameObject.renderer.material.mainTexture = texture_file;
		}



// td_clip_manager sets bignnig to rerun this setup each time the clip is made active again.
if(bignnig==true)
StartSetting();

			if(is_playing==true)
		{
	

	frame_timer += Time.deltaTime;

		//フレームレートがナンボ分か十分に経ったら、
		if(frame_timer>=frame_seconds[frame_count]/frame_speed)
		{

            //タイマリセットする
       	 	frame_timer = 0;

			//連番を進める

	        frame_count++;

			// frame_count has already moved on, so this branch runs while it is still within
			// ending_cnt, and the else below handles one past the end.
			if(frame_count<=ending_cnt)
			{

			//横に１つずらす
			Vector2 offset = gameObject.renderer.material.mainTextureOffset;
			// One cell is cell_width/all_width in UV; with 64-pixel cells on a 256-pixel sheet
			// each step adds 0.25, and the row ends at 1.0 after x_splits 4 steps.
			offset.x += cell_width / all_width;
	        gameObject.renderer.material.mainTextureOffset = offset;



			//最後端に達したら（きっちりしてほしいから）
	        if(gameObject.renderer.material.mainTextureOffset.x >= cell_width / all_width * x_splits)
	        {

				//横の座標を０に戻して
			offset = gameObject.renderer.material.mainTextureOffset;
			offset.x = 0;
		    gameObject.renderer.material.mainTextureOffset = offset;


				//下に１つずらす
			offset = gameObject.renderer.material.mainTextureOffset;
			// Rows advance by cell_height/all_height, and past y_splits rows the offset goes back
			// to 0.
			offset.y += cell_height / all_height;
			    gameObject.renderer.material.mainTextureOffset = offset;



			//下最後に達したら
			    	if(gameObject.renderer.material.mainTextureOffset.y >= (cell_height / all_height) * y_splits)
						{
							//下の座標を０に戻す
						offset = gameObject.renderer.material.mainTextureOffset;
						offset.y = 0;
					    gameObject.renderer.material.mainTextureOffset = offset;
				
						}





			}

	        	}//ここまでコマンド

		//ここにきてたらどこかに行きついた
		else
		{

			//自分を削除する
			if(dead_end==true)
			{
			// dead_end is checked first, so it wins over loop_play and return_top.
			Destroy(gameObject);
			}

			//ループする
			else if(loop_play==true)
			{

		    //連番を最初に戻す
			frame_count = start_frame;

			//横下座標を最初に戻す
		    gameObject.renderer.material.mainTextureOffset  = starting_pos;

			}

			//終わったら先頭に戻る
			else if(return_top==true)
			{
					    //連番を最初に戻す
		    frame_count = start_frame;



						//横下座標を最初に戻す
		    gameObject.renderer.material.mainTextureOffset  = starting_pos;

				//再生を止める
			   is_playing = false;


					if(auto_next_clip==true)
					((td_clip_manager) root_obj.GetComponent(typeof(td_clip_manager))).ActionAnimeClip(next_clip_name,"test");

			}


			//終わったら最後から動かないままにしておく
			else
			{
					    //最初に戻す
		    frame_count = start_frame;



			//再生を止める
			   is_playing = false;


					// Unlike return_top, the offset is left alone here, so the last cell stays on
					// screen.
					if(auto_next_clip==true)
					((td_clip_manager) root_obj.GetComponent(typeof(td_clip_manager))).ActionAnimeClip(next_clip_name,"test");



			}



		}



		}

				//時限再生の判定
		if(set_timeout==true)
		{

			// The timer only counts down; once it reaches zero this block stops the clip in that
			// same frame, and it runs only while is_playing is true.
			if(onece_timer>0) onece_timer -= Time.deltaTime;


			//もしタイム0になったら、
			if(onece_timer<=0)
			{

				//連番を最初に戻す
				frame_count = start_frame;

			//アニメーションを止める
			is_playing = false;


					if(auto_next_clip==true)
					((td_clip_manager) root_obj.GetComponent(typeof(td_clip_manager))).ActionAnimeClip(next_clip_name,"test");


			}




		}
		





		//点滅させる場合、

		
		if(blinking_play==true)
		{

			//点滅スパンからマイナス
			blink_span -= Time.deltaTime;

			//もしスパン0以下になったら、
			if(blink_span<=0)
			{

				//表示させとったら非表示に、非表示だったら表示に変える
             	if(gameObject.renderer.enabled==true)
				gameObject.renderer.enabled = false;

				else
				gameObject.renderer.enabled = true;




				//スパンを初期期に戻す
				blink_span = abs_blink_span;


			}



		}



		//SEを鳴らす場合
		if(on_sound==true)
		{


			// StartSetting starts sound_span at its baseline, so with frame_speed 1 or more the
			// first sound plays on the first playing frame.
			sound_span += Time.deltaTime;


					// A higher frame_speed shortens the gap: a 0.6 s span at speed 2 plays every
					// 0.3 s.
					if(sound_span>= abs_sound_span / frame_speed)
					{

						if(fit_pich==true)
						GetComponent<AudioSource>().audio.pitch = (frame_speed-1)/4+1;

						GetComponent<AudioSource>().audio.Play();

						//スパンを初期期に戻す
						sound_span =0;


					}



		}







}

	// This check sits outside the is_playing block, so audio pauses at Time.timeScale 0 and
	// resumes only at exactly 1, even for a stopped clip.
	if(GetComponent<AudioSource>() && Time.timeScale==0 && now_poseing==false)
	{
		 now_poseing = true;
		audio.Pause ();
	}
	else if(GetComponent<AudioSource>() && Time.timeScale==1 && now_poseing==true)

	{
		now_poseing = false;
		audio.Play ();
	}

}











//途中でStartが実行されないように、区別する関数


	public void StartSetting()
	{


		//もう最初では無い　その証拠にフラグ
		bignnig = false;

		//テクスチャのサイズを調べておく
		all_width=texture_file.width;
		all_height=texture_file.height;


		//「参照textureを表示させたテクスチャにする」第一に。
		gameObject.renderer.material.mainTexture = texture_file;



		//表示サイズ（SizeView1枚を（cell_width px×cell_height px）にする）
		gameObject.renderer.sharedMaterial.mainTextureScale = new Vector2(cell_width/all_width,cell_height/all_height);





		//間のコマアニメーションする

		if(between_anime==true)
		{

			//最初がスタートでないなら、ポジションを移動するで、start_frameを指定できるように

			if(start_frame==0)
			starting_pos = Vector2.zero;

			else
			{
			//横ポスを
			float posX	= cell_width/all_width * start_frame;

						//縦ポスを
			float posY	= cell_height/all_height * Mathf.Floor(start_frame *1f / (x_splits*1f));	

				
				// Wraps a start past the sheet's right edge: 4 columns of 0.25 and start_frame 6
				// give posX 1.5, kept as 0.5, and posY 0.25 from floor(6/4).
				if(posX >=1)
				posX = posX - Mathf.Floor(posX);
				
				if(posY>=1)
				posY = posY - Mathf.Floor(posY);

			starting_pos = new Vector2(posX,posY);

			}





					//連番も変える
		ending_cnt = end_frame;





		}


		//普通にアニメーションする
		else
		{

			//最初は０スタートとする
			start_frame = 0;

				//なので、
			starting_pos = Vector2.zero;

			//連番
			ending_cnt = frame_seconds.Length -1;

		}






		// With a non-positive onece_timer on first setup, that value is what gets recorded, and
		// the clip stops on its first playing frame.
		if(set_timeout==true && abs_onece_timer<=0)
		abs_onece_timer = onece_timer;

		else if(set_timeout==true && abs_onece_timer>0)
		onece_timer = abs_onece_timer;




		//あらかじめ保存しておく
		abs_blink_span = blink_span;

		sound_span = abs_sound_span;



		//連番を初期化
		frame_count = start_frame;



		//極座標を初期場所にする

		gameObject.renderer.sharedMaterial.mainTextureOffset = starting_pos;



		//起きたら走るかどうかで、フラグを変えるね
		if(wake_playing==true)
		is_playing = true;




}








}
