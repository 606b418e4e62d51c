/*
 * Draws the rigidbody's velocity as a black ray from the object when it is selected in the editor.
 */
using UnityEngine;

public class DirectionDrawer : MonoBehaviour {
    Rigidbody rigidbody;
	// Use this for initialization
	void Start () {
        rigidbody = GetComponent<Rigidbody>();
    }

    void OnDrawGizmosSelected()
    {
        // The rigidbody is cached in Start, so the ray appears only in play mode.
        if(rigidbody!=null)
        {
            Vector3 vel = rigidbody.velocity;
            Gizmos.color = Color.black;
            Gizmos.DrawRay(transform.position, vel);
        }
    }
}
