/*
 * Shows the tutorial panel instead of the HUD each time it is enabled. A PlayerPrefs counter
 * decides whether it moves straight on to the countdown.
 */
using UnityEngine;
public class Tutorials: MonoBehaviour
{
    public GameObject CountDownparent;
    public  GameObject tutorial_info, HudMenu;
    // Use this for initialization
    void OnEnable()
    {
        tutorial_info.SetActive(true);
        HudMenu.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
        // The counter only grows while it is 5 or less. Six runs take it from 0 to 6, and from the
        // seventh run on the tutorial is skipped at once.
        if (PlayerPrefs.GetInt("Infocount", 0) > 5)
        {
            Show_Info();
        }
        else
        {
            PlayerPrefs.SetInt("Infocount", PlayerPrefs.GetInt("Infocount", 0) + 1);
        }
        

    }

    
    /// <summary>
    /// Hides the tutorial and starts the countdown.
    /// </summary>
    public void Show_Info()
    {
        CountDownparent.SetActive(true);
        tutorial_info.SetActive(false);
    }
}
