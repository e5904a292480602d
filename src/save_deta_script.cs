/*
 * Writes default save data when none exists, then caches every car state. StateChange overwrites
 * and saves one car's state.
 */
using System;
using UnityEngine;

[Serializable]
public class save_deta_script : MonoBehaviour
{
	public UnityScript.Lang.Array all_cars_array;

	public int max_car_number;

	public save_deta_script()
	{
		this.all_cars_array = new UnityScript.Lang.Array();
	}

	public virtual void Start()
	{
		// car_0 marks existing data. Without it, cars 0 to 3 start at 1 and the rest at 0. Ten
		// high scores from 3000 down to 500 are written, and the language is set to UN, which
		// main_title_script turns into JP.
		bool has_save = PlayerPrefs.HasKey("car_0");
		if (!has_save)
		{
			for (int i = 0; i < max_car_number; i++)
			{
				if (i <= 3)
				{
					PlayerPrefs.SetInt("car_" + i, 1);
				}
				else
				{
					PlayerPrefs.SetInt("car_" + i, 0);
				}
			}
			PlayerPrefs.SetInt("heigh_score_1", 3000);
			PlayerPrefs.SetInt("heigh_score_2", 2500);
			PlayerPrefs.SetInt("heigh_score_3", 2000);
			PlayerPrefs.SetInt("heigh_score_4", 1500);
			PlayerPrefs.SetInt("heigh_score_5", 1000);
			PlayerPrefs.SetInt("heigh_score_6", 900);
			PlayerPrefs.SetInt("heigh_score_7", 800);
			PlayerPrefs.SetInt("heigh_score_8", 700);
			PlayerPrefs.SetInt("heigh_score_9", 600);
			PlayerPrefs.SetInt("heigh_score_10", 500);
			PlayerPrefs.SetString("langage", "UN");
			PlayerPrefs.Save();
		}
		for (int j = 0; j < max_car_number; j++)
		{
			all_cars_array.Push(PlayerPrefs.GetInt("car_" + j));
		}
	}

	public virtual void StateChange(int e_num, int state_num)
	{
		PlayerPrefs.SetInt("car_" + e_num, state_num);
		PlayerPrefs.Save();
	}
}
