/*
 * Pressing G switches to a 640x1136 window and saves a screenshot. Its file name holds the
 * resolution and a counter kept in PlayerPrefs, which then goes up by one.
 */
using UnityEngine;

public class takeScreenShot : MonoBehaviour {
    string resolution;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            Screen.SetResolution(640, 1136, false);
            resolution = "" + Screen.width + "X" + Screen.height;
            Application.CaptureScreenshot("ScreenShot-" + resolution + "-" + PlayerPrefs.GetInt("number") + ".png");
            PlayerPrefs.SetInt("number", PlayerPrefs.GetInt("number") + 1);
        }
	}
}
