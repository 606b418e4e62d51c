/*
 * On click, stores this object's name as the level to load, shows the loading menu, hides itself
 * and plays a click sound.
 */
using UnityEngine;

public class levelToLoading : MonoBehaviour {

    public GameObject loadingMenu;
    public string prefStringToSave;

    public void OnClick()
    {
        PlayerPrefs.SetString("LevelToLoad", gameObject.name);
        loadingMenu.SetActive(true);
        gameObject.SetActive(false);
        AceEvents.PlaySingleShotClip("Click", null);
        
    }

    void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
