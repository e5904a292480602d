/*
 * Pushes its rigidbody once on spawn with a random +x, +y force.
 */
using System;
using UnityEngine;

[Serializable]
public class pop_ase_script : MonoBehaviour
{
	public void Start()
	{
		base.rigidbody.AddForce(UnityEngine.Random.Range(80f, 150f), UnityEngine.Random.Range(40f, 100f), 0f);
	}
}
