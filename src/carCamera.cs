using UnityEngine;

/// <summary>
/// Chase camera kept distance behind and height above the target, with damped yaw and height.
/// </summary>
public class carCamera : MonoBehaviour
{
   
    [SerializeField] public Transform target;
	[SerializeField] private float rotationDamping;
	[SerializeField] private float heightDamping;
	[SerializeField] private float minimumHeight;
	[SerializeField] private float distance = 10.0f;
	[SerializeField] private float height = 5.0f;
	 [SerializeField] private float maximumHeight = 50.0f;
    Transform thisTransform;

	// Use this for initialization
	void Start () {
        thisTransform = transform;
        // Starting this camera raises the game start event, which sets subscribed cars to Alive.
        if(AceEvents.OnGameStart!=null)
            AceEvents.OnGameStart(null, null);
        GetComponent<Animator>().enabled = false;
  
    }
	
	// Update is called once per frame
	void LateUpdate () {
		if (!target)
			return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;

		float currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		// Yaw is limited to between -45 and 45 degrees.
		currentRotationAngle = Mathf.Clamp(Mathf.DeltaAngle(0, currentRotationAngle), -45f, 45f);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        // Height stays between minimumHeight and maximumHeight, which defaults to 50.
        currentHeight = Mathf.Clamp(currentHeight, minimumHeight, maximumHeight);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		thisTransform.position = target.position;
		thisTransform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		
		Vector3 wantedPos = new Vector3(transform.position.x, currentHeight, transform.position.z);
        thisTransform.position = wantedPos;

        // Always look at the target
        thisTransform.LookAt (target);
	}
}
