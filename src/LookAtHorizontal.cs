/*
 * Each physics step, turns this object toward a target's X and Z while keeping its own height, so
 * it only rotates horizontally.
 */
using System;
using UnityEngine;

public class LookAtHorizontal : MonoBehaviour
{
	public Transform cible;

	private void Awake()
	{
		// With no target assigned, falls back to the object tagged MainCamera, or else to any
		// Camera found in the scene.
		if (this.cible == null)
		{
			if (GameObject.FindGameObjectWithTag("MainCamera") != null)
			{
				this.cible = GameObject.FindGameObjectWithTag("MainCamera").transform;
			}
			else
			{
				Camera camera = UnityEngine.Object.FindObjectOfType(typeof(Camera)) as Camera;
				if (camera != null)
				{
					this.cible = camera.transform;
				}
			}
		}
	}

	private void FixedUpdate()
	{
		if (this.cible)
		{
			base.transform.LookAt(new Vector3(this.cible.position.x, base.transform.position.y, this.cible.position.z));
		}
	}
}
