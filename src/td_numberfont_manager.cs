/*
 * Draws number_value as a row of td_nouber_font digit objects cloned from number_obj. Start builds
 * max_digits children 3 units apart, ones place first. Update rewrites every cell only when
 * number_value differs from the last drawn value.
 */
using UnityEngine;

[System.Serializable]
public class td_numberfont_manager : MonoBehaviour {




public float number_value;

/// <summary>
/// Starts at 0, so a number_value of 0 is not drawn until it changes, and the cells keep what Start
/// gave them.
/// </summary>
private float bifor_number_value;

public int max_digits = 1;

public bool puton_zeros = false;

public bool to_float = true;

public int min_decimal = 0;

public bool puls_sigin = false;

public bool left_fit = false;


public GameObject number_obj;

private GameObject[] view_digits;

public float width_scale = 1;

public float height_scale = 1;


void Start () {



GameObject new_crone = (GameObject)Instantiate(number_obj,Vector3.zero,transform.rotation);

		
new_crone.transform.parent = this.transform;
new_crone.transform.localPosition =  Vector3.zero;

Vector3 angles = new_crone.transform.eulerAngles;
angles.y = -90;
new_crone.transform.eulerAngles = angles;




//数字を的確に表示させる。

((td_nouber_font) new_crone.GetComponent(typeof(td_nouber_font))).start_frame = 0;




//終わり次第連続できるように配列に登録するね
view_digits = new GameObject[max_digits];

			// Index 0 is the ones place and starts on cell 0 whatever puton_zeros says.
			view_digits[0] = new_crone;


if(left_fit==true)
{
	Vector3 pos = new_crone.transform.position;
	// left_fit moves every digit along world x by (max_digits-1)*3, so with 4 digits the row
	// shifts by 9.
	pos.x +=(max_digits-1)*3;
	new_crone.transform.position = pos;
}




for (int col = 1; col < max_digits; col++) {


//新しい変数に突っ込めるように
			new_crone = (GameObject)Instantiate(number_obj,Vector3.zero,transform.rotation);



//適切に配置する
		
new_crone.transform.parent = this.transform;
// Higher places go toward negative local x: col 2 sits at -6.
new_crone.transform.localPosition = new Vector3(col * -3, 0, 0);


if(left_fit==true)
{
	Vector3 pos = new_crone.transform.position;
	pos.x +=(max_digits-1)*3;
	new_crone.transform.position = pos;
}

angles = new_crone.transform.eulerAngles;
angles.y = -90;
new_crone.transform.eulerAngles = angles;




//数字を的確に表示させる。

if(puton_zeros==true)
		((td_nouber_font) new_crone.GetComponent(typeof(td_nouber_font))).start_frame = 0;

else
		((td_nouber_font) new_crone.GetComponent(typeof(td_nouber_font))).start_frame = 15;







//終わり次第連続できるように配列に登録するね
			view_digits[col] = new_crone;


}








// Scaling the parent after the clones are attached scales the whole row.
transform.localScale = new Vector3(width_scale,height_scale,transform.localScale.z);



}

/// <summary>
/// With max_digits 4 and 37, str is "37": col 3 reads index 1 ('7') into view_digits[0], col 2
/// reads index 0 ('3') into view_digits[1], and cells 2 and 3 get 0 or the blank 15 by puton_zeros.
/// </summary>
void Update () {



//値が変更していたら
		if(bifor_number_value != number_value)
		{

						//文字に変換
						string str = number_value.ToString();






					//表示を変える

		int cnt = 0;

		// cnt walks view_digits from the ones place up while col indexes str from its end; str is
		// number_value.ToString(), so a decimal point or minus sign takes a blank cell (15).
		for (int col = max_digits-1; col >=  0; col--) {



		        //入っているよりも前なら
		        
		        if(cnt <= str.Length -1)


		         			((td_nouber_font) view_digits[cnt].GetComponent(typeof(td_nouber_font))).ChangeNumber(int.TryParse(str.Substring(col + (str.Length - max_digits),1), out int digit) ? digit : 15);





				//なかったら

				else
				{

                if(puton_zeros==true)
				((td_nouber_font) view_digits[cnt].GetComponent(typeof(td_nouber_font))).ChangeNumber(0);

				else
				((td_nouber_font) view_digits[cnt].GetComponent(typeof(td_nouber_font))).ChangeNumber(15);


				}


					// A number with more characters than max_digits shows only its last max_digits
					// characters.
					cnt++;





				}






								//保存変数を更新しておく

				bifor_number_value = number_value;





		}



}}
