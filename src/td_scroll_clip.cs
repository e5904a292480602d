/*
 * Scrolls a texture by moving this object's shared material offset in FixedUpdate. Start reads the
 * texture size and runs StartSetting, which sets the texture, scales it to x_cells by y_cells
 * cells, zeroes the offset and starts or holds playback from wake_playing. Because the shared
 * material is changed, every renderer using that material shows the same scroll.
 */
using UnityEngine;

[System.Serializable]
public class td_scroll_clip : MonoBehaviour {




	public string clip_name;

	public Texture texture_file;

	public int x_splits;

	public int y_splits;


	public float cell_width;

	public float cell_height;


	float all_width;

	float all_height;



	public int x_cells;

	public int y_cells;


	public float second_move_x;

	public float  second_move_y;



public float move_speed_x = 1;


public float move_speed_y = 1;



	public bool wake_playing = true;

	public bool auto_next_clip = false;

	public System.Type next_clip_name = typeof(string);




//再生中かどうか、
	public bool is_playing = true;




//起動したてかどうか
	bool bignnig = true;




void Start () {



// all_width and all_height are set only here, before StartSetting uses them for the scale.
all_width=texture_file.width;
all_height=texture_file.height;



StartSetting();




}



void FixedUpdate () {
	


if(bignnig==true)
StartSetting();



			if(is_playing==true)
		{




	// The step is second_move cells per second, each cell 1/x_splits wide: x_splits 4,
	// second_move_x 2 and move_speed_x 1 add 0.5 per second.
	gameObject.renderer.sharedMaterial.mainTextureOffset +=  new Vector2
	(
		1f/x_splits * Time.deltaTime * second_move_x * move_speed_x,
		 1f/y_splits * Time.deltaTime * second_move_y * move_speed_y
	);




	// Each axis resets to 0 on its own at 1 or -1, in either scroll direction.
	if(
	gameObject.renderer.sharedMaterial.mainTextureOffset.x >= 1 ||
	gameObject.renderer.sharedMaterial.mainTextureOffset.x <= -1 
	)
	{
	Vector2 offset = gameObject.renderer.sharedMaterial.mainTextureOffset;
	offset.x = 0;
	gameObject.renderer.sharedMaterial.mainTextureOffset = offset;
	}

				if(
	gameObject.renderer.sharedMaterial.mainTextureOffset.y >= 1 ||
	gameObject.renderer.sharedMaterial.mainTextureOffset.y <= -1 
	)
	{
	Vector2 offset = gameObject.renderer.sharedMaterial.mainTextureOffset;
	offset.y = 0;
	gameObject.renderer.sharedMaterial.mainTextureOffset = offset;
	}




		}

}





//途中でStartが実行されないように、区別する関数


	public void StartSetting()
	{


		//もう最初では無い　その証拠にフラグ
		bignnig = false;




		//「参照textureを表示させたテクスチャにする」第一に。
		gameObject.renderer.sharedMaterial.mainTexture = texture_file;




		//表示サイズ（SizeView1枚を（cell_width px×cell_height px）にする）
		gameObject.renderer.sharedMaterial.mainTextureScale = new Vector2(cell_width/all_width * x_cells,cell_height/all_height * y_cells);



		gameObject.renderer.sharedMaterial.mainTextureOffset = Vector2.zero;




				//起きたら走るかどうかで、フラグを変えるね
		is_playing = wake_playing;




}



}
