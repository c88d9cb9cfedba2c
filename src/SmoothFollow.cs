using UnityEngine;

/// <summary>
/// Camera script of the level. GamePlayScript hands it the selected car through SetTarget; each
/// LateUpdate the camera eases toward a point behind and above the car and looks at it.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float damping = 3.0f;

	public void SetTarget(Transform t)
	{
		this.target = t;
	}

	void LateUpdate()
	{
		if (!this.target)
			return;
		Vector3 wantedPosition = this.target.position - this.target.forward * this.distance + Vector3.up * this.height;
		base.transform.position = Vector3.Lerp(base.transform.position, wantedPosition, this.damping * Time.deltaTime);
		base.transform.LookAt(this.target);
	}
}
