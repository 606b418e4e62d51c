/*
 * Drives a four-wheel WheelCollider car through a small state machine that runs each physics step.
 * FixedUpdate first reads input through Controls. In the Alive state it sets the engine loop
 * sounds, applies motor torque or a nitrous boost, raises drag when braking and copies wheel poses
 * onto the tire meshes. Trigger contacts, matched by object name, count checkpoints and coins, arm
 * nitrous and mark success. Alive is set by the OnGameStart handler subscribed in OnEnable.
 * Succeeded and Dead each raise OnGameEnd once and then move to None, which has no case.
 */
using UnityEngine;

public class Car : MonoBehaviour {
    #region InnerVariables
    public PlayerStates currentState;
    [Range(1,20)]
public float brakeForce;
    public Transform centerOfMass;
    public ParticleSystem fire;
    [HideInInspector]
    public Rigidbody rigidBody;
    Transform thisTransform;
    /// <summary>
    /// maxTorque is scaled by VerticalAxis in normal driving and tripled while nitrous is active.
    /// </summary>
    public float steer,VerticalAxis,maxTorque = 1000;
    /// <summary>
    /// Set to 2 while boosting and 1 otherwise. Only 1 lets the torque loop in FixedUpdate
    /// overwrite the boost torque.
    /// </summary>
    int boostervalue;
    /// <summary>
    /// All loops index exactly four entries of both arrays. Wheel 0 is the one checked for ground
    /// contact when braking.
    /// </summary>
    public WheelCollider[] wheelColliders = new WheelCollider[4];
    public Transform[] tireMeshes = new Transform[4] ;
    public Transform CamTarget;
    public float speedLimit,carDotProduct;
    float TargetCameraFov = 75;
    float originalCamFov, slowdown;
    float finalAngle;
    [Range(0,1.1f)]
    public float NitrousSpeed = 0.05f;
    public float carbreak = 1;
    public bool doOnce = true;
    public AnimationCurve steerCurve;
	/// <summary>
	/// Time of the last counted checkpoint. It is used to ignore another checkpoint within one
	/// second.
	/// </summary>
	float lastTimeIncrease;
    float startingDragValue;
    bool checkedChances,isNitrousOn,hasMagnet;
    [HideInInspector]
    public float MagnetTime = 5;
    public static bool hasNitrous;
    public static int checkPointCount;
    /// <summary>
    /// OnEnable refills NitrousAmount to 1000, and FixedUpdate reports it divided by 1000, so 1000
    /// reads as full. NitrousDecrement is the drain per second.
    /// </summary>
    public float NitrousAmount = 100, NitrousDecrement = 100;
    /// <summary>
    /// Static and reset in Start, so it counts the coins picked up since this car started.
    /// </summary>
    public static int TempCoinCounter;


    #endregion
    void Awake()
    {
    }
    void Start () {

        TempCoinCounter = 0;
        rigidBody = GetComponent<Rigidbody>();
        // localPosition is relative to the centerOfMass transform's parent, so the offset matches
        // the car's local space only when that transform is a direct child of the car.
        rigidBody.centerOfMass = centerOfMass.localPosition;
        thisTransform = GetComponent<Transform>();
        startingDragValue = rigidBody.drag;
	}
    void OnEnable()
    {
        NitrousAmount = 1000;
        // Paired with the removal in OnDisable, so a disabled car does not react to game start.
        AceEvents.OnGameStart += OnGameStart;
    }
    void OnDisable()
    {
        AceEvents.OnGameStart -= OnGameStart;
    }
    void OnGameStart(object obj, System.EventArgs args)
    {
        currentState = PlayerStates.Alive;
    }
    void OnTriggerEnter(Collider incoming)
    {
        // Names are matched with Contains, so one collider can satisfy several branches. Disabling
        // the checkpoint collider means it counts once, and a hit within one second of the last
        // count is ignored; hits at 10.2 s and 10.9 s count once.
        if (incoming.name.Contains("CheckPoint") && Time.timeSinceLevelLoad - lastTimeIncrease > 1.0f)
        {
            checkPointCount++;
            incoming.enabled = false;
            lastTimeIncrease = Time.timeSinceLevelLoad;
        }
        // Only an Alive car can succeed. The game end itself is raised by the Succeeded case on
        // the next FixedUpdate.
        if (incoming.name.Contains("Finish") && currentState == PlayerStates.Alive)
        {
            currentState = PlayerStates.Succeeded;
       
        }
        if (incoming.name.Contains("Nitrous"))
        {
            AceEvents.PlayLoopSound(Sounds.LoopBooster,null);
            incoming.gameObject.SetActive(false);
            // This flag gates the Space key check in Controls.
            AceEvents.hasNitrous = true;

        }
        if (incoming.name.Contains("Magnet"))
        {
            AceEvents.PlaySingleShotClip(Sounds.GetMagnetClip,null);
            incoming.gameObject.SetActive(false);
        }
        if (incoming.name.Contains("Coin"))
        {
            AceEvents.PlaySingleShotClip("CoinPickup", null);
            TempCoinCounter++;
            
            incoming.gameObject.SetActive(false);
            AceEvents.AddCoins(1,null);
        }
       
    }

    /// <summary>
    /// Space starts the boost only once AceEvents.hasNitrous is set, and releasing Space ends it.
    /// </summary>
    void Controls()
    {
        steer = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
        VerticalAxis = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");

        if (AceEvents.hasNitrous)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                isNitrousOn = true;
            }
            if (!Input.GetKey(KeyCode.Space))
            {
                isNitrousOn = false;
            }
        }
    }


    void FixedUpdate()
    {
        Controls();
        switch (currentState)
        {
            case PlayerStates.Idle:
                break;
            case PlayerStates.Alive:
                // Sends the remaining nitrous as a fraction of 1000, e.g. 600 becomes 0.6.
                AceEvents.UpdateNitrous(NitrousAmount / 1000, null);
                // Any nonzero throttle plays a run loop chosen by AceEvents.CarOnMetal and stops
                // the other run loop. Zero throttle returns to the idle loop.
                if (VerticalAxis != 0)
                {
                    AceEvents.StopLoopSound("CarIdle",null);
                    if (AceEvents.CarOnMetal)
                    {
                        AceEvents.PlayLoopSound("CarRunOnMetal",null);
                        AceEvents.StopLoopSound("CarRun", null);
                    }
                    else
                    {
                        AceEvents.PlayLoopSound("CarRun",null);
                        AceEvents.StopLoopSound("CarRunOnMetal", null);
                    }
                }
                else
                {
                     AceEvents.PlayLoopSound("CarIdle",null);
                     AceEvents.StopLoopSound("CarRun", null);
                     AceEvents.StopLoopSound("CarRunOnMetal", null);
                }
                // Boost forces full throttle and three times maxTorque, e.g. 3000 for 1000. At a
                // drain of 100 per second, a full 1000 lasts about ten seconds.
                if (isNitrousOn && NitrousAmount > 0)
                {
                    VerticalAxis = 1;
                    boostervalue = 2;
                    NitrousAmount -= Time.deltaTime * NitrousDecrement;
                    fire.Play();
                    rigidBody.MovePosition(thisTransform.position + (thisTransform.forward * NitrousSpeed));
                    for (int i = 0; i < 4; i++)
                    {
                        wheelColliders[i].motorTorque = maxTorque * 3;
                    }
                }
                else
                {
                    fire.Stop();
                    boostervalue = 1;

                }
                // brakeTorque is cleared here every step. The 20000 brake set below therefore
                // lasts only until the next step.
                for (int i = 0; i < 4; i++)
                {
                    if (boostervalue == 1)
                        wheelColliders[i].motorTorque = maxTorque * VerticalAxis;
                    wheelColliders[i].brakeTorque = 0;
                    // Each wheel overwrites IdleCar, so after the loop it reflects wheel 3 alone.
                    if (wheelColliders[i].rpm <= 10)
                    {
                        AceEvents.IdleCar = true;

                    }
                    else
                    {
                        AceEvents.IdleCar = false;
                    }
                }

                rigidBody.drag = startingDragValue;
                // With input -1, a moving car, wheel 0 grounded and brakeForce 10, drag becomes
                // 10. In every other case it stays at the starting value.
                if (VerticalAxis < -0.5f)
                {
                    if (rigidBody.velocity.magnitude != 0 && wheelColliders[0].isGrounded)
                    {
                        rigidBody.drag = brakeForce;
                    }
                    else
                    {
                        rigidBody.drag = startingDragValue;
                    }
                }
                else
                {
                    rigidBody.drag = startingDragValue;
                }
                UpdateMeshesPositions(VerticalAxis);
                
                // Any wheel off the ground restores the starting drag, so braking drag only holds
                // with all four wheels grounded.
                for (int i = 0; i < 4; i++)
                {
                    if(!wheelColliders[i].isGrounded)
                        {
                        rigidBody.drag = startingDragValue;
                        }
                }
                // Pressing the key opposite to the current throttle direction clamps all wheels at
                // 20000 brake torque for that one step.
                if (VerticalAxis > 0 && Input.GetKeyDown(KeyCode.S))
                {
                    for (int i = 0; i < 4; i++)
                    {
                        wheelColliders[i].brakeTorque = 20000;
                    }
                }
                if (VerticalAxis < 0 && Input.GetKeyDown(KeyCode.W))
                {
                    for (int i = 0; i < 4; i++)
                    {
                        wheelColliders[i].brakeTorque = 20000;

                    }
                }
                break;
            case PlayerStates.Succeeded:
                AceEvents.OnGameEnd(null,null);
                currentState = PlayerStates.None;
                break;
            // Ends the run once, then softens forward grip. The new curve has stiffness 0.5, and
            // its other fields keep the struct defaults of zero.
            case PlayerStates.Dead:
                AceEvents.StopLoopSound("CarIdle",null);
                AceEvents.PlayLoopSound("FireLoop",null);
                AceEvents.hasNitrous = false;
                AceEvents.OnGameEnd(null,null);
                currentState = PlayerStates.None;
                WheelFrictionCurve wheelFriction = new WheelFrictionCurve();
                wheelFriction.stiffness = 0.5f;
                for (int i = 0; i < 4; i++)
                {
                    wheelColliders[i].forwardFriction = wheelFriction;
                }

                break;

        }

    }
    /// <summary>
    /// Copies each collider's world pose onto its tire mesh by matching index. The axis argument is
    /// not read here.
    /// </summary>
    void UpdateMeshesPositions(float axis)
    {
        for (int i = 0; i < 4; i++)
        {
            Quaternion rot;
            Vector3 pos;
            wheelColliders[i].GetWorldPose(out pos, out rot);
            tireMeshes[i].position = pos;
            tireMeshes[i].rotation = rot;

        }
        
    }

    /// <summary>
    /// Only sets the state. The Dead case takes effect on the next FixedUpdate.
    /// </summary>
    void ChangeToDeadState()
    {
        currentState = PlayerStates.Dead;

    }
}
