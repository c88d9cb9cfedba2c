/*
 * Watches physics contacts on this object and ends the round when one of its own colliders tagged
 * "Collider" touches anything. On entry it sends SetGameOverWithCrash with argument 0 to the
 * object tagged "GamePlay". During continued contact it only records in isCollided whether such a
 * contact persists, and it stops scanning once GamePlayScript.isGameOver is set.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour 
{
    bool isCollided;
    bool isCollideEnter;
    /// <summary>
    /// Kept between OnCollisionStay calls rather than reset each call.
    /// </summary>
    bool tag;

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
        // Reports a crash to the "GamePlay" object at the first contact whose own collider is tagged
        // "Collider".
        foreach (ContactPoint contact in collision.contacts)
        {
			Debug.Log(contact.thisCollider.name + "     " + contact.thisCollider.tag + "     " + 
			          contact.otherCollider.name + "    " + contact.otherCollider.tag);
            // Only the tag of this object's collider counts, so any other object touching a tagged
            // part ends the round, and the message is sent at most once per entry event.
            if (contact.thisCollider.tag == "Collider")
            {
                GameObject gameManagerHUD = GameObject.FindGameObjectWithTag("GamePlay");
                gameManagerHUD.SendMessage("SetGameOverWithCrash", 0);
                isCollideEnter = true;
                break;
            }
        }
    }

    void OnCollisionExit(Collision collision)
    {
        isCollideEnter = false;
        Debug.Log("Exit Stay");
    }

    void OnCollisionStay(Collision collision)
    {
        // When the loop makes no pass, because there are no contacts or the game is already over,
        // tag keeps the previous call's value and that old value decides the branch below.
        for (int i = 0; i < collision.contacts.Length && !GamePlayScript.isGameOver; i++)
        {
            ContactPoint contact = collision.contacts[i];
            if (contact.otherCollider.tag == "Terrain")
            {
            }
            if (contact.thisCollider.tag == "Collider")
            {
                tag = true;
                break;
            }
            else
                tag = false;
        }

        // isCollided latches true on the first call with a tagged contact and clears only on a
        // call whose scan ends without one.
        if (tag && this.isCollided == false)
        {
            GameObject gameManagerHUD = GameObject.FindGameObjectWithTag("GamePlay");
            this.isCollided = true;
        }
        else if (tag == false)
        {
            this.isCollided = false;
        }
    }
}
