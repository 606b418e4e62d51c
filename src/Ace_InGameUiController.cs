/*
 * Runs the in-game HUD for one driving level. Static AceEvents events feed score, coins, distance,
 * power-up pickups and nitrous into the handlers subscribed in OnEnable. Update then eases the
 * shown numbers toward those totals and drains the pickup gauges. A "crashCar" action opens the
 * fail menu after a short delay. A game-end event saves the totals to PlayerPrefs and shows either
 * the rewarded-video panel or the end menu. Player input stays off from Start until a checkpoint
 * reset turns it back on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class Ace_InGameUiController : MonoBehaviour {
	//Ui texts which are associated with Add methods which increments the values
	public  int IngameScoreCount = 0;
    /// <summary>
    /// Panels switched between play, pause, rewarded-video offer and level end; HudMenu is hidden
    /// whenever any overlay is shown.
    /// </summary>
    public GameObject HudMenu,watchvedio,ResumeMenu,GameEndMenu;
    public GameObject TimeLimitText;
	public Text ScoreText,distanceText,CoinsText;
	public static Ace_InGameUiController Static;
    
    public CarController m_car;
    public CarCheckPoint carcheckPointScript;
    public AnimationCurve CurveIncrement;
    //temporary local variables used in Add methods to create UI animations which shows value increments as animations instead of numbers
    int Coins;
	int Score;
	float Distance,Health;
    /// <summary>
    /// Static so that handlers of CheckIfVideoAvailable can set it during GameEnd without a
    /// reference to this instance.
    /// </summary>
    public static bool canShowRewardAd;
    float scoreIncrement=1,coinsIncrement=1,distanceIncrement=1;
    public GameObject ShieldTimerObj, MagnetTimerObj, TimerObj;
    public Image ShieldFill, MagnetFill, TimerFill,NitrousFill;
    public GameObject Nitrous,CarCheckPointbutton;
    public int collectedCoins;
    public CarUserControl carUserScript;
    GameObject TimedLevel;

    void OnEnable()
    {
        
        // Subscriptions must be undone one for one in OnDisable; the events are static and would
        // otherwise keep calling this object after it is disabled.
        m_car = FindObjectOfType<CarController>();
        AceEvents.AddCoins += AddCoins;
        AceEvents.AddScore += AddScore;
        AceEvents.AddDistance += AddDistance;
        AceEvents.OnGameEnd += GameEnd;
        AceEvents.OnPlayerShieldPickup += OnPlayerShieldPickup;
        AceEvents.OnPlayerMagnetPickup += OnPlayerMagnetPickup;
        AceEvents.OnPlayerTimerPickup += OnPlayerTimerPickup;
        AceEvents.UpdateNitrous += UpdateNitrousFill;
        // Records the level by scene name so other AceEvents users can read it.
        AceEvents.currentGameLevel = SceneManager.GetActiveScene().name;
        // Restores normal speed in case an earlier pause or menu left time scaled.
        Time.timeScale = 1;
        TimedLevel = GameObject.Find("TimeLimitLevel");
        //TakeInput
        AceEvents.AceActionCall += OnAceAction;
        AceEvents.OnCheckPointReset += OnCheckPointReset;
        //assigns blur script 
        blurScript = Camera.main.GetComponent<BlurOptimized>();
        //sets default timer off
        levelText.gameObject.SetActive(false);
        IntegrationsManager.Instance.ShowBanner();
       
    }
    private void OnDisable()
    {
       
      
        AceEvents.AceActionCall -= OnAceAction;
        AceEvents.AddScore -= AddScore;
        AceEvents.AddCoins -= AddCoins;
        AceEvents.AddDistance -= AddDistance;
        AceEvents.OnPlayerShieldPickup -= OnPlayerShieldPickup;
        AceEvents.OnPlayerMagnetPickup -= OnPlayerMagnetPickup;
        AceEvents.OnPlayerTimerPickup -= OnPlayerTimerPickup;
        AceEvents.OnGameEnd -= GameEnd;
        AceEvents.UpdateNitrous -= UpdateNitrousFill;
        AceEvents.OnCheckPointReset -= OnCheckPointReset;
        
    }
    /// <summary>
    /// Undoes the crash state: it closes the fail menu and blur, shows the HUD and hands control
    /// back to the player.
    /// </summary>
    void OnCheckPointReset(object obj,System.EventArgs args)
    {
        GameFailMenu.SetActive(false);
        blurScript.enabled = false;
        HudMenu.SetActive(true);
        carUserScript.enabled = true;
       
    }
    public void CheckPointButton()
    {
        FindObjectOfType<CarCheckPoint>().ResetCarToCheckPoint();
    }
    /// <summary>
    /// Blur only comes on when AceEvents.EffectsEnabled is true, so pausing with effects off leaves
    /// the scene sharp.
    /// </summary>
    void blurEnable()
    {
        blurScript.enabled = AceEvents.EffectsEnabled;

    }

    float tempScore;
    public GameObject GameFailMenu;
    float tempcoincount;
    float tempdistanceCount;
    
    float time;
    public BlurOptimized blurScript;
    public static System.EventHandler OnCheckPoint;
    public Text levelText;
    
    void Start()
    {
        // Replaces the camera blur found in OnEnable with whichever BlurOptimized is found first
        // in the scene, and starts it off.
        blurScript = FindObjectOfType<BlurOptimized>();
        blurScript.enabled = false;
		Static = this;
        ResumeMenu.SetActive(false);

        carUserScript = FindObjectOfType<CarUserControl>();
        // Player input stays disabled until OnCheckPointReset enables it.
        carUserScript.enabled = false;
        carcheckPointScript = FindObjectOfType<CarCheckPoint>();

        // The scene name is lowercased, so "Desert2" or "desertRun" both pick BG_MUSIC; any other
        // scene gets PortAreaMusic.
        if (SceneManager.GetActiveScene().name.ToLower().Contains("desert"))
        {
            AceEvents.PlayLoopSound.Invoke("BG_MUSIC",null);
        }else{
            AceEvents.PlayLoopSound.Invoke("PortAreaMusic", null);
        }
       
    }
   
    public void HideHud()//Called to hide hud elements when paused
    {
        HudMenu.SetActive(false);
    }
    public void OnGamePause()//enables the blur on pause
    {
        blurEnable();
    }
    public void onGameResume()//disables the blur on resume
    {
        blurScript.enabled = false;
    }


    #region IncrementMethods
    //Called to increment the score count
    public void AddScore(object obj,System.EventArgs args)
    {

        // obj must be a boxed int, or the unboxing cast throws InvalidCastException; the same
        // holds for AddCoins and AddDistance.
        IngameScoreCount += (int)obj;
    }

    //Called to increment the coins count
    void AddCoins(object obj, System.EventArgs args)
    {
       
        Coins += (int)obj;
        // Public mirror of the private Coins total for other scripts.
        collectedCoins = Coins;
    }

    //Called to increment the distance travelled count
    void AddDistance(object obj,System.EventArgs args)
    {
        // Distance is a float, but the event payload still has to be a boxed int.
        Distance += (int)obj;
    }
    #endregion
    #region PickUps
    void OnPlayerShieldPickup(object obj, System.EventArgs args)
    {
        shieldTime = (int)obj;
        // Each pickup stores start and end times for the fill gauge in Update. It also stops the
        // last pickup's coroutine and starts its own, which hides the icon after the same number of seconds.
        if (shieldHide != null) StopCoroutine(shieldHide);
        shieldHide = StartCoroutine(AceHelper.waitThenCallback(shieldTime, () =>
        {
            ShieldTimerObj.SetActive(false);
        }));
        shieldStartTime = Time.time;
        ShieldEndTime = shieldTime + shieldStartTime;
        ShieldTimerObj.SetActive(true);

    }
    /// <summary>
    /// Works like the shield pickup: a new magnet restarts both the hide coroutine and the gauge
    /// instead of adding time.
    /// </summary>
    void OnPlayerMagnetPickup(object obj, System.EventArgs args)
    {
        magnetTime = (int)obj;
        if (magnetHide != null) StopCoroutine(magnetHide);
        magnetHide = StartCoroutine(AceHelper.waitThenCallback(magnetTime, () =>
        {
            MagnetTimerObj.SetActive(false);
        }));
        magnetStartTime = Time.time;
        magnetEndTime = magnetTime + magnetStartTime;
        MagnetTimerObj.SetActive(true);


    }
    void OnPlayerTimerPickup(object obj, System.EventArgs args)
    {
        timerTime = (int)obj;
        if (timerHide != null) StopCoroutine(timerHide);
        timerHide = StartCoroutine(AceHelper.waitThenCallback(timerTime, () =>
        {
            TimerObj.SetActive(false);
        }));
        timerStartTime = Time.time;
        timerEndTime = timerTime + timerStartTime;
        TimerObj.SetActive(true);
    }
    #endregion
    #region Actions
    //Calls to act upon recieved obj or string
    public void OnAceAction(object obj, System.EventArgs args)
    {
        string parameter = obj.ToString();
      
        if (parameter.Contains("crashCar"))
        {
            // The fail menu and blur appear 0.5 s after the crash. GameEnd checks
            // IsInvoking("ShowGamend"), so a finish inside that window is ignored.
            Invoke("ShowGamend", 0.5f);
            Invoke("blurEnable",0.5f);
            carUserScript.currentState = PlayerStates.Dead;
            // Both tracks are stopped because Start may have chosen either one.
            AceEvents.StopLoopSound.Invoke("BG_MUSIC", null);
            AceEvents.StopLoopSound.Invoke("PortAreaMusic", null);

        }
    }
    #endregion
    #region Update
    //Called every frame to update text elements and other details if any
    
    #region PickupVariables
    float shieldTime, shieldStartTime, ShieldEndTime;
    float magnetTime, magnetStartTime, magnetEndTime;
    float timerTime, timerStartTime, timerEndTime;
    Coroutine shieldHide, magnetHide, timerHide;
    #endregion

    #endregion
    void Update()
    {
        //nitrous update
        if (AceEvents.hasNitrous && carUserScript.NitrousAmount > 1)
        {
            Nitrous.SetActive(true);
        }
        else
        {
            Nitrous.SetActive(false);
        }
        //score increment
        if (tempScore < IngameScoreCount)
        {
            scoreIncrement += Time.deltaTime * 10;
            // Each frame the shown score moves part of the way toward IngameScoreCount, by the
            // fraction CurveIncrement gives for the step. The loop stops once tempScore is no
            // longer below the total.
            tempScore = Mathf.Lerp(tempScore, IngameScoreCount, CurveIncrement.Evaluate(scoreIncrement));
            if (ScoreText != null)
                ScoreText.text = string.Empty + Mathf.RoundToInt(tempScore);
        }
      
        // The step counter goes back to zero every frame, so the next frame evaluates the curve
        // from a fresh start.
        scoreIncrement = 0;

        //coinsIncrement
        if (tempcoincount < Coins)
        {
            coinsIncrement += Time.deltaTime * 10;
            tempcoincount = Mathf.Lerp(tempcoincount, Coins, CurveIncrement.Evaluate(coinsIncrement));
            if (CoinsText != null)
                CoinsText.text = string.Empty + Mathf.RoundToInt(tempcoincount);
        }
       
        coinsIncrement = 0;
        //distanceIncrement
       
        if (tempdistanceCount < Distance)
        {
            distanceIncrement += Time.deltaTime * 10;
            tempdistanceCount = Mathf.Lerp(tempdistanceCount, Distance, CurveIncrement.Evaluate(distanceIncrement));
            if (distanceText != null)
                distanceText.text = string.Empty + Mathf.RoundToInt(tempdistanceCount) + "m";
        }
     
        distanceIncrement = 0;
        //shield
        if(ShieldEndTime> Time.time)
        {
            // Elapsed time is mapped from the start–end range onto 0..shieldTime and taken from
            // shieldTime, leaving the seconds remaining. That is then mapped to 0..1. For example,
            // 4 s into a 10 s shield gives 6 remaining and a fill of 0.6.
            float fromValue= shieldTime - ExtensionMethods.Remap(Time.time, shieldStartTime, ShieldEndTime, 0, shieldTime);
            ShieldFill.fillAmount = ExtensionMethods.Remap(fromValue, 0, shieldTime, 0, 1);
        }
        //magnet
        if (magnetEndTime > Time.time)
        {
            float fromValue = magnetTime - ExtensionMethods.Remap(Time.time, magnetStartTime, magnetEndTime, 0, magnetTime);
            MagnetFill.fillAmount = ExtensionMethods.Remap(fromValue, 0, magnetTime, 0, 1);
        }
        //timers
        if (timerEndTime > Time.time)
        {
            float fromValue = timerTime - ExtensionMethods.Remap(Time.time, timerStartTime, timerEndTime, 0, timerTime);
            TimerFill.fillAmount = ExtensionMethods.Remap(fromValue, 0, timerTime, 0, 1);
        }
    }
    public void UpdateNitrousFill(object obj,System.EventArgs args)
    {
        // The payload must be a boxed float, or the cast throws.
        NitrousFill.fillAmount = (float)obj;
    }
    //Called on Player level complete to show the hud details and create animation for coins and score by incrementing the save values
    public void GameEnd(object obj, System.EventArgs args)
    {
        //invoke claps

        if (GameFailMenu.activeSelf == true || IsInvoking("ShowGamend"))
            return;
        // Once the guard passes, applause plays at once and the win music starts 3 s later.
        AceEvents.PlaySingleShotClip.Invoke("Claps", null);
        StartCoroutine(AceHelper.waitThenCallback(3f, () => {  AceEvents.PlayLoopSound.Invoke("GameWin", null); }));
        
        //disable hud
        HudMenu.SetActive(false);
        
        // Reset before the availability check, so it is only true afterwards if a subscriber set
        // it during that call.
        canShowRewardAd = false;
        //checking if next video is available
        if (AceEvents.CheckIfVideoAvailable != null)
            AceEvents.CheckIfVideoAvailable.Invoke(null, null);
        if (canShowRewardAd == true)
        {
            watchvedio.SetActive(true);
        }
        else
        {
            //enabling game end menu
            GameEndMenu.SetActive(true);
            Debug.Log("Game End1");
            
        }
        // Totals are saved only on a finished level; a crash reaches ShowGamend, which saves
        // nothing.
        SaveValues();
        
       
        if (AceEvents.ShakeCameraSmall != null) 
            AceEvents.ShakeCameraSmall.Invoke(null, null);

        //testing prints

        Debug.Log("distToNextStop" + PlayerPrefs.GetFloat("distToNextStop"));
        // The key drops "level" from the lowercased scene name, so scene "Level3" reads
        // "Level3_Time".
        Debug.Log("Level" + SceneManager.GetActiveScene().name.ToLower().Replace("level", string.Empty) + "_Time" + " " + PlayerPrefs.GetFloat("Level" + SceneManager.GetActiveScene().name.ToLower().Replace("level", string.Empty) + "_Time"));
        Debug.Log("Level" + SceneManager.GetActiveScene().name.ToLower().Replace("level", string.Empty) + "_TotalTime" + " " + PlayerPrefs.GetString("TimeLimit"));
        
       



    }
    void SaveValues()
    {
        PlayerPrefs.SetInt("CollectedCoins", Coins);
        PlayerPrefs.SetInt("InGameScore", IngameScoreCount);
        PlayerPrefs.SetFloat("DistanceTravelled", Distance);
    }
    void ShowGamend()
    {
        GameFailMenu.SetActive(true);
       
       
    }
   

}
