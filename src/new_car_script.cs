/*
 * Marks a car as found when this trigger touches an Enemy, checked against car states read from
 * PlayerPrefs at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class new_car_script : MonoBehaviour
{
	public UnityScript.Lang.Array all_cars_array;

	public int max_car_number;

	public GameObject new_car_icon;

	public new_car_script()
	{
		this.all_cars_array = new UnityScript.Lang.Array();
	}

	public virtual void Start()
	{
		for (int i = 0; i < max_car_number; i++)
		{
			all_cars_array.Push(PlayerPrefs.GetInt("car_" + i));
		}
	}

	public virtual void OnTriggerEnter(Collider touthed)
	{
		if ((touthed.transform.tag == "Enemy") && (touthed.name.Substring(6).Replace("(Clone)", string.Empty) != "out1") && (touthed.name.Substring(6).Replace("(Clone)", string.Empty) != "out2"))
		{
			// The name from its seventh character, minus "(Clone)", is a 1-based car number:
			// "3(Clone)" gives index 2. out1 and out2 are excluded above because int.Parse would
			// throw on them.
			int i = int.Parse(touthed.name.Substring(6).Replace("(Clone)", string.Empty));
			i--;
			if (object.Equals(all_cars_array[i], 0))
			{
				Instantiate(new_car_icon, touthed.transform.position + new Vector3(0.0F, -1.5F, 0.0F), transform.rotation);
				// The cached value changes too, so a second touch spawns no second icon.
				all_cars_array[i] = 10;
				PlayerPrefs.SetInt("car_" + i, 10);
			}
		}
	}
}
