/*
 * Casts two short rays each frame, one down from the front marker and one along the back marker's
 * up axis, to decide whether each end of the car is airborne. While an end is airborne it opens a
 * door animation and records the time. Horizontal input then tips the car around the front or back
 * marker. The door closes five seconds after it was last opened.
 */
using UnityEngine;

public class CarRayControl : MonoBehaviour {
    public GameObject car;
    public bool FrontInAir, BackInAir;
    Rigidbody rigidbody;
    public Animator Playeranimator;
    public float minx,maxX;
    float TurnAxis;
     /// <summary>
     /// DrawRayLength is the reach of both rays. InAirRotationSpeed is degrees per frame at full
     /// input.
     /// </summary>
     public float DrawRayLength = 1, InAirRotationSpeed = 0.5f;
    public Transform FrontRaytranfrom;
    public Transform BackRayTransfrom;
    public GameObject hitParticlePrefab;
    Car carControl;
	float moveHorizontal;
    float lastOpenTime;
    float lastHitSoundTime;

    void Start () {
        rigidbody = GetComponent<Rigidbody>();
        carControl = GetComponent<Car>();
    }

    void Update () {
        TurnAxis = Input.GetAxis("Horizontal");
        Debug.DrawRay(FrontRaytranfrom.position, FrontRaytranfrom.up * -DrawRayLength, Color.red);
        RaycastHit hit;

	    if(Physics.Raycast(FrontRaytranfrom.position, -FrontRaytranfrom.up, out hit, DrawRayLength)) {
			FrontInAir = false;
		} else {
			FrontInAir = true;
            // If no Animator is assigned, an airborne ray ends Update here, so the in-air rotation
            // below does not run.
            if (Playeranimator == null) return;
            Playeranimator.SetBool("doorState", true);
            lastOpenTime = Time.timeSinceLevelLoad;
		}

        Debug.DrawRay(BackRayTransfrom.position, BackRayTransfrom.up * DrawRayLength, Color.red);

        // This ray points along the back marker's positive up axis, so the marker's orientation
        // decides which way it probes.
        if(Physics.Raycast(BackRayTransfrom.position, BackRayTransfrom.up, out hit, DrawRayLength)) {
            BackInAir = false;
        } else {
            BackInAir = true;
            if (Playeranimator == null) return;

            Playeranimator.SetBool("doorState", true);
            lastOpenTime = Time.timeSinceLevelLoad;
        }

        // The front check also needs wheel 0 off the ground, and the back check needs wheel 3 off
        // the ground.
        if (FrontInAir && !carControl.wheelColliders[0].isGrounded)
        {
            // Positive input pivots around the front marker and negative input around the back
            // marker. Speed 0.5 at full input is 0.5 degrees a frame.
            if (TurnAxis > 0.0f)
            {
                transform.RotateAround(FrontRaytranfrom.position, FrontRaytranfrom.right, InAirRotationSpeed * TurnAxis);
            }
            else if (TurnAxis < 0.0f)
            {
                transform.RotateAround(BackRayTransfrom.position, BackRayTransfrom.right, InAirRotationSpeed * TurnAxis);
            }
        }

        if(BackInAir && !carControl.wheelColliders[3].isGrounded) {
			if(TurnAxis < 0.0f) {
				transform.RotateAround(BackRayTransfrom.position, BackRayTransfrom.right, InAirRotationSpeed * TurnAxis);
			}
        }

        // For example, if the door was last opened at 12 s, it closes on the first frame after 17
        // s.
        if (Time.timeSinceLevelLoad - lastOpenTime > 5.0f)
        {
            lastOpenTime = Time.timeSinceLevelLoad;
            if (Playeranimator == null) return;

            Playeranimator.SetBool("doorState", false);
        }
    }
}
