using UnityEngine;

// ViewDrag class contain logic for touch based map dragging
public class ViewDrag : MonoBehaviour 
{
	/// <summary>
	/// The drag is measured from the press point and the camera position at the press, so each
	/// frame applies the total drag, not a per-frame step.
	/// </summary>
	private Vector3 hit_position = Vector3.zero;
	private Vector3 current_position = Vector3.zero;
	private Vector3 camera_position = Vector3.zero;
	private float z;

	void Start () 
	{
	
	}

	void Update()
	{
				// left mouse pressed. detact mouse position for simulating touch
		if(Input.GetMouseButtonDown(0))
		{
			// hit position in screen pixel
			hit_position = Input.mousePosition;
			// store camera position
			camera_position = transform.position;
		}
		// left mouse button is down
		if(Input.GetMouseButton(0))
		{
			// get the current position from mouse pointer
			current_position = Input.mousePosition;
			// send mouse tiles for dragging update
			LeftMouseDrag();
		}
	}
				
	// Function for mouse drag based touch
	void LeftMouseDrag()
	{
		// From the Input.mousePosition we also have to zero out the Z axis for our drag calculations
		current_position.z = hit_position.z = camera_position.y;
		
		// ScreenToWorldPoint reads z as the distance from the camera. Using the camera's height
		// projects both points onto the ground below a downward-looking camera. The difference is
		// negated so the map follows the pointer.
		Vector3 distance_vector = Camera.main.ScreenToWorldPoint(current_position) - Camera.main.ScreenToWorldPoint(hit_position);
		// since the Camera is at an angle 90 degree we need to have our Z and Y reversed
		distance_vector *= -1.0f; //flip the Z-Y axi   
		// Calculate the pos of the camera as the previous camera position + the pos of the drag
		Vector3 position = camera_position + distance_vector;
		
		//set the camera position to the calulated position
		transform.position = position;

	}	
}
