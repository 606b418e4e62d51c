using UnityEngine;

public class soundTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // While Space is held, the background music loop is requested every frame.
        if(Input.GetKey(KeyCode.Space))
        {
            AceEvents.PlayLoopSound("BG_MUSIC", null);
        }
	}
}
