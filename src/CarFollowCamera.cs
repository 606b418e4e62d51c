using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Follows the car on x and y only. The camera's z is always OffsetDistance.z, so it stays on one
/// fixed side-on plane.
/// </summary>
public class CarFollowCamera : MonoBehaviour {

	public Transform targetCar; // The Object(player) , Camera would follow
	public float TargetSpeed = 35;                  // Target speed to follow player
	public float speed = 1;                     // Speed of camera movement
	public Vector3 OffsetDistance;              // Offset distance between Camera and object(player)


	Transform thisTransform;
	float currentRotation;                      // To get current Rotation
	public Vector3 camRotation;                 // Target Rotation, Camera would shift to
	CarUserControl carUserScript;
	float rotationDamping;
	bool reachTargetSpeed;

	void Awake()
	{
		transform.position = new Vector3 (50, 0, 0);
	}

	void OnEnable()
	{
		thisTransform = GetComponent<Transform> ();
	}

	void Start()
	{
		carUserScript = FindObjectOfType<CarUserControl>();
		carUserScript.enabled = true;
		GetComponent<Animator> ().enabled = false;
        GetComponent<LoadAnimator>().enabled = false;
		// After 1.5 s the camera starts speeding up toward TargetSpeed, the car becomes Alive and
		// time runs at normal speed.
		Invoke ("lateSpeedChange", 1.5f);
	
	}

	void lateSpeedChange()
	{
		reachTargetSpeed = true;
		FindObjectOfType<CarUserControl> ().currentState = PlayerStates.Alive;
		Time.timeScale = 1f;
	
	}

	/// <summary>
	/// This is not a Unity message, so something else must call it each frame.
	/// </summary>
	public void ManualUpdate()
	{
		if(reachTargetSpeed)
		{
			speed = Mathf.Lerp (speed, TargetSpeed, Time.deltaTime * 50);
		
		}

		camRotation.x = thisTransform.position.y;
		// Above a height of 15 the vertical offset eases toward 3, otherwise toward 1.96.
		if (transform.position.y > 15) {
			OffsetDistance.y = Mathf.Lerp (OffsetDistance.y, 3, Time.deltaTime);
		} else {
			OffsetDistance.y = Mathf.Lerp (OffsetDistance.y, 1.96f, Time.deltaTime);
		}


		thisTransform.rotation = Quaternion.Slerp (thisTransform.rotation,
			Quaternion.Euler (camRotation),                     // We want to rotate a Quaternion object
			Time.deltaTime);                                    // pass target rotation, and time for movementTIme to get the required Rotation

		Vector3 targetPosition = new Vector3 (targetCar.position.x + OffsetDistance.x,
			targetCar.position.y + OffsetDistance.y,                // position of the camera to be attained after some time
			OffsetDistance.z);

		// The step is speed * deltaTime * 3. At 35 and 0.02 s that is 2.1 units per frame.
		thisTransform.position = Vector3.MoveTowards(thisTransform.position,targetPosition,speed * Time.deltaTime  * 3f);

	}
}
