using UnityEngine;

public class WheelScript : MonoBehaviour {

    public Transform[] WheelsFront;
    public Transform[] WheelsRear;
    public Transform[] MainWheels;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Mesh order must match MainWheels: entries 0 and 1 are front, 2 and 3 are rear.
        WheelsFront[0].rotation = MainWheels[0].rotation;
        WheelsFront[1].rotation = MainWheels[1].rotation;
        WheelsRear[0].rotation = MainWheels[2].rotation;
        WheelsRear[1].rotation = MainWheels[3].rotation;
	}
}
