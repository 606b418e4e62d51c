/*
 * Turns on the first stars, as many as the PlayerPrefs integer under the lowercased key says. An
 * unset key gives 0.
 */
using UnityEngine;

public class starDisplayer : MonoBehaviour {

    public GameObject[] stars;
    public string playerPrefs;
    public int startoDisplay;
    

    // Use this for initialization
    void Start () {

        playerPrefs = playerPrefs.ToLower(); 
        startoDisplay = PlayerPrefs.GetInt(playerPrefs);
        // The stored value must not exceed the length of stars.
        for (int i = 0; i < startoDisplay; i++)
        {
            stars[i].SetActive(true);
        }

	}

}
