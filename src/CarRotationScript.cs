/*
 * Spins its object one degree about the local Y axis every frame.
 */
using UnityEngine;

public class CarRotationScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.transform.Rotate(0f, 1f, 0f);
	}
}
