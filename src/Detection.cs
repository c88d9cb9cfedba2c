/*
 * Runs a parking timer. Each frame of play it casts a ray up to 20 units along the object's local
 * down axis. While the ray hits a collider named "Parking", it shrinks the bar rect1; any other
 * result refills the bar to its full width. OnGUI draws the empty bar with the remaining fill on
 * top of it. When the width reaches zero, it sends SetGameOverWithCrash with argument 1 to the
 * object tagged "GamePlay".
 */
using UnityEngine;

public class Detection : MonoBehaviour 
{
    private int layerMask = 8;
	public bool startDetection;
	public float start;
	private Texture2D loading1, loading2;
	private Rect rect1;
	private RaycastHit hit;
	// Use this for initialization
	void Start ()
	{
		startDetection = false;
		start = Time.time;
		loading1 = (Texture2D) Resources.Load("GamePlay/loading1", typeof(Texture2D));
		loading2 = (Texture2D) Resources.Load("GamePlay/loading2", typeof(Texture2D));
		// The full width, getX(116), is both the bar's starting size and the divisor for its fill
		// fraction in OnGUI.
		rect1 = new Rect(Screen.width / 2 - Utils.getX(116) / 2, Utils.getY(100), Utils.getX(116), Utils.getY(20));
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (GamePlayScript.isCrashed == false && GamePlayScript.isGameOver == false && GamePlayScript.isGamePaused == false)
        {
			Vector3 direction = transform.TransformDirection(Vector3.up);
			startDetection = false;
		    // -direction is the object's own down axis, so the ray follows the object's tilt and
		    // not the world's.
		    if (Physics.Raycast(this.transform.position, -direction, out hit, 20))
		    {
		        if (hit.collider.name == "Parking" && GamePlayScript.isCrashed == false && GamePlayScript.isGameOver == false)
				{
					Debug.DrawLine (transform.position, hit.point);			    	
					startDetection = true;
					// The bar shrinks by time once a frame, 24 units a second, so the fill takes the
					// same 4.8 s at any frame rate and number of GUI events.
					rect1.width -= Utils.getX(24f) * Time.deltaTime;
				}

				else
				{
					// Hitting anything other than Parking restarts the countdown from a full bar.
					startDetection = false;
					start = Time.time;
					rect1.width = Utils.getX(116);
				}
			}

			else if (hit.collider == null && startDetection == false)
			{
				start = Time.time;
				rect1.width = Utils.getX(116);
				startDetection = false;
			}

			else
			{
				start = Time.time;
				rect1.width = Utils.getX(116);
				startDetection = false;
			}
		}
	}

	void OnGUI()
	{
		if (startDetection && GamePlayScript.isCrashed == false && GamePlayScript.isGameOver == false && GamePlayScript.isGamePaused == false)
		{
			if (rect1.width > 0)
			{
				GUI.DrawTexture (new Rect(Screen.width / 2 - Utils.getX(116) / 2, Utils.getY(100), Utils.getX(116), Utils.getY(20)), loading1);
				// The texture coordinates use the remaining fraction, so loading2 is cropped
				// rather than squeezed. At half of getX(116), u runs from 0 to 0.5 and only the
				// left half shows.
				GUI.DrawTextureWithTexCoords (rect1, loading2, new Rect(0, 0, rect1.width / Utils.getX(116), 1));
			}

			else
			{
				// startDetection is cleared before the message goes out, so the message is sent no
				// more than once until Update sets the flag again.
				startDetection = false;
				GameObject gamePlay = GameObject.FindGameObjectWithTag("GamePlay"); 
				gamePlay.SendMessage("SetGameOverWithCrash", 1);
			}
		}
	} 
}
