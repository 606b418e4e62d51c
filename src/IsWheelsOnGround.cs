/*
 * Each frame, checks whether all four wheel colliders touch the ground. If any wheel is off the
 * ground, carInAir is set, skidmarks are hidden and timeTicks grows. Otherwise the flag and
 * counter clear and skidmarks show. A long airborne stretch moves the parent object back to the
 * tagged start point.
 */
using UnityEngine;

public class IsWheelsOnGround : MonoBehaviour {

    public WheelCollider[] colliders;
    public bool carInAir;
    float timeTicks;
    public Transform StartPoin;
    public GameObject Skidmarks;
    bool resetToStartPoint;
	// Use this for initialization
	void Start () 
    {

        StartPoin = GameObject.FindGameObjectWithTag("StartPoint").GetComponent<Transform>();
	}

    // Update is called once per frame
    void Update()
    {

        if (!colliders[0].isGrounded || !colliders[1].isGrounded || !colliders[2].isGrounded || !colliders[3].isGrounded)
        {
            carInAir = true;
            // Grows by 0.3 per frame rather than per second, so the limit below is reached after
            // about 334 airborne frames in a row.
            timeTicks = timeTicks + 0.3f;
            Skidmarks.SetActive(false);
        }
        else
        {
            carInAir = false;
            timeTicks = 0;
            Skidmarks.SetActive(true);
        }
        if (timeTicks >100f)
        {
           
            resetToStartPoint = true;
        }
        if (resetToStartPoint)
        {
            // Moves the parent object, not this one, so the whole car is placed back at the start
            // point.
            transform.parent.position = StartPoin.position;
            transform.parent.rotation = StartPoin.localRotation;
            resetToStartPoint = false;
        }
        
    }
}
