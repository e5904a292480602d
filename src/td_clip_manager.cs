/*
 * Keeps only the clip in has_crips named like now_plaing_clip active; ActionAnimeClip swaps to a
 * clip by name and flags both clips' td_animation_clip to rerun StartSetting.
 */
using UnityEngine;

[System.Serializable]
public class td_clip_manager : MonoBehaviour {


//再生中のクリップ
	public GameObject[] has_crips;

public GameObject now_plaing_clip;




void Start()
{

	foreach( GameObject crip in has_crips )
{
	if(crip.name == now_plaing_clip.name)
	crip.active = true;
	else
	crip.active = false;

}


}



public void ActionAnimeClip(string clip_name,string play_mode)
{


	foreach( GameObject crip in has_crips )
{

	//名前が一致するなら、
	if(clip_name == crip.name)
	{

	//今再生してるやつを終わらせる
	now_plaing_clip.active = false;

	if(now_plaing_clip.GetComponent(typeof(td_animation_clip)))
		((td_animation_clip)now_plaing_clip.GetComponent(typeof(td_animation_clip))).bignnig = true;


	//書き換える
	crip.active = true;
	                     		
	if(crip.GetComponent(typeof(td_animation_clip)))
		((td_animation_clip)crip.GetComponent(typeof(td_animation_clip))).bignnig = true;

	// Asking for the clip already playing turns it off and on again, restarting it; an unknown
	// name changes nothing.
	now_plaing_clip = crip;

	}


}


}



}
