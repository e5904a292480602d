/*
 * Sets its audio source's pitch once to a random value within MinPich–MaxPich.
 */
using System;
using UnityEngine;

[Serializable]
public class randm_pich : MonoBehaviour
{
	public float MinPich;

	public float MaxPich;

	public void Start()
	{
		base.audio.pitch = UnityEngine.Random.Range(MinPich, MaxPich);
	}
}
