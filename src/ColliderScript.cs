using UnityEngine;

/// <summary>
/// All three message handlers are empty, so attaching this component has no effect on play.
/// </summary>
public class ColliderScript : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnCollisionEnter(Collision collision)
    {
    }
}
