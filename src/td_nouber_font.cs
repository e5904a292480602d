/*
 * Shows one cell of a digit sheet on this object's material, chosen by a cell index. StartSetting
 * reads the texture size, scales the material to one cell and places start_frame. ChangeNumber
 * later moves the offset to another index, so StartSetting must have filled all_width and
 * all_height first. Blinking toggles the renderer every blink_span seconds.
 */
using UnityEngine;

[System.Serializable]
public class td_nouber_font : MonoBehaviour {







	public Texture texture_file;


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




	//最初はどこからスタートするか
	public int start_frame = 0;



//点滅モード
	public bool blinking_play = false;

	//点滅周期
	public float blink_span;

	//あらかじめ保存しておく
	private float abs_blink_span;





	//途中でスタートが実行されないようにする
	public bool bignnig = true;


	//最初はどこからスタートするか
	Vector2 starting_pos = Vector2.zero;

	//何コマの連番を使うか
	int ending_cnt;


void Start()
{


		StartSetting();

}




void Update () {





// Reruns setup whenever bignnig is set true again, picking up a new texture or start_frame.
if(bignnig==true)
StartSetting();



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






}



public void ChangeNumber(int num_code)
{






		//連番も変える


		if(num_code==0)
		starting_pos = Vector2.zero;

		else
		{
			// Rows are counted with x_splits: with 4 columns of 0.25 UV, index 6 gives posX 0.25*6
			// = 1.5 and posY 0.25*floor(6/4) = 0.25.
			float posX	= cell_width/all_width   * num_code;

			float posY	= cell_height/all_height * Mathf.Floor(num_code * 1f/ (x_splits*1f));

			starting_pos = new Vector2(posX,posY);
			}







		//極座標を初期場所にする

		gameObject.renderer.material.mainTextureOffset = starting_pos;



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
		gameObject.renderer.sharedMaterial.mainTexture = texture_file;



		//表示サイズ（SizeView1枚を（cell_width px×cell_height px）にする）
		gameObject.renderer.sharedMaterial.mainTextureScale = new Vector2(cell_width/all_width,cell_height/all_height);





			//最初がスタートでないなら、ポジションを移動するで、start_frameを指定できるように

			if(start_frame==0)
			starting_pos = Vector2.zero;

			else
			{
			//横ポスを
			float posX	= cell_width/all_width * start_frame;

						//縦ポスを
			float posY	= cell_height/all_height * Mathf.Floor(start_frame *1f / (x_splits*1f));	



			// start_frame is placed the same way as in ChangeNumber; td_numberfont_manager sets it
			// right after cloning, before this object's Start runs.
			starting_pos = new Vector2(posX,posY);


			}






		//あらかじめ保存しておく
		abs_blink_span = blink_span;





		//極座標を初期場所にする

		gameObject.renderer.material.mainTextureOffset = starting_pos;



}


}
