/*
 * Runs the rewarded-video offer: a fill bar counts down and falls through to the game-end menu
 * when full. The two buttons can instead play the video or respawn the player.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WatchVideo : MonoBehaviour
{
    public Image fillmage;
    [Range(0, 0.5f)]
    public float timeCounter;
    public Text CounterText;
    public GameObject gameEnd,WatchVideoMenu,HUD;
    float counter;
    /// <summary>
    /// Seconds shown on the counter when the bar is empty; the value drops toward 0 as the bar
    /// fills.
    /// </summary>
    public float fromValue = 25;
    // Use this for initialization
    void OnEnable()
    {
        // The countdown starts from empty each time the offer opens.
        fillmage.fillAmount = 0f;
    }

    // Update is called once per frame
    void Update()
    {
       // The time to fill is 1/timeCounter seconds, so 0.1 takes 10 s. With fromValue 25, a fill
       // of 0.4 shows 15.
       fillmage.fillAmount += Time.deltaTime * timeCounter;
       CounterText.text = string.Empty + Mathf.RoundToInt(fromValue - ExtensionMethods.Remap(fillmage.fillAmount, 0, 1, 0, fromValue));
       
        // Image clamps fillAmount to 0..1, so the bar reaches exactly 1 and this exact comparison
        // is met.
        if(fillmage.fillAmount==1)
        {
            gameEnd.SetActive(true);
            WatchVideoMenu.SetActive(false);
        }
    }


    /// <summary>
    /// Closes both the end menu and this offer and brings the HUD back before the respawn.
    /// </summary>
    public void PlayerRestart()
    {
        gameEnd.SetActive(false);
        gameObject.SetActive(false);
        HUD.SetActive(true);
        // CarCheckPoint answers OnPlayerRespawn by putting the car back at its checkpoint.
        AceEvents.OnPlayerRespawn.Invoke(null, null);
    }
    public void ShowVideo()
    {
        // Each event is only raised when something subscribes to it; otherwise the button does
        // nothing.
        if (AceEvents.PlaySingleShotClip != null)
            AceEvents.PlaySingleShotClip.Invoke("Click", null);
        if (AceEvents.showVideo != null)
            AceEvents.showVideo.Invoke(null, null);
    }
}
