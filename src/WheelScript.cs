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
        WheelsFront[0].transform.rotation = MainWheels[0].transform.rotation;
        WheelsFront[1].transform.rotation = MainWheels[1].transform.rotation;
        WheelsRear[0].transform.rotation = MainWheels[2].transform.rotation;
        WheelsRear[1].transform.rotation = MainWheels[3].transform.rotation;
	}
}
