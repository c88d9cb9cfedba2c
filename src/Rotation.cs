using UnityEngine;

/// <summary>
/// Turns the car's wheels about their axles by the distance the car moved since the last frame.
/// GamePlayScript stops and restarts them with the Pause message.
/// </summary>
public class Rotation : MonoBehaviour
{
	public Transform[] wheels;
	public float wheelRadius = 0.4f;

	private Vector3 lastPosition;
	private bool isPaused = false;

	void Start()
	{
		this.lastPosition = base.transform.position;
	}

	void Pause(bool pause)
	{
		this.isPaused = pause;
	}

	void Update()
	{
		Vector3 moved = base.transform.position - this.lastPosition;
		this.lastPosition = base.transform.position;
		if (this.isPaused || this.wheels == null)
			return;
		// Forward motion turns the wheels forward, reversing turns them back.
		float distance = Vector3.Dot(moved, base.transform.forward);
		foreach (Transform wheel in this.wheels)
		{
			wheel.Rotate(distance / this.wheelRadius * Mathf.Rad2Deg, 0f, 0f);
		}
	}
}
