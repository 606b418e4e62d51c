/*
 * Drives a player car whose controls depend on currentState. Each physics step reads the
 * horizontal and vertical input axes. While Alive, it pitches the rigidbody, applies throttle
 * through CarController.Move and tunes drag. In the Succeeded and Dead states it runs a one-time
 * transition and then moves to None. Trigger contacts with objects whose names contain Coin,
 * CheckPoint or Finish award coins, count checkpoints or mark success. OnEnable subscribes to
 * AceEvents and hands this transform to the main camera's follow script, which LateUpdate drives
 * by hand.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof (CarController))]
    public class CarUserControl : MonoBehaviour
    {
        [SerializeField] private Transform RotationCenter;

        /// <summary>
        /// Selects the branch taken in FixedUpdate and gates OnCollisionStay, which only acts while
        /// Alive.
        /// </summary>
        public PlayerStates currentState;

        private CarController m_Car; // the car controller we want to use

        public float DrawRayLength = 1f;

        public float InAirRotationSpeed = 0.5f;

        private Transform thisTransform;

        public Rigidbody CarRigidbody;

        /// <summary>
        /// Time since level load of the last counted checkpoint; it starts at 0, so a checkpoint
        /// hit within the first second is ignored.
        /// </summary>
        private float lastTimeIncrease;

        /// <summary>
        /// Static, so every instance shares one count.
        /// </summary>
        public static int checkPointCount;

        public static bool hasNitrous;

        public float NitrousAmount = 100f;

        public float NitrousDecrement = 100f;

        public float NitrousSpeed = 0.05f;

        /// <summary>
        /// Coins picked up by this car; written to PlayerPrefs when the car reaches Succeeded.
        /// </summary>
        private int TempCoinCounter = 0;

        private bool isNitrousOn;

        public ParticleSystem fire;

        public GameObject CoinEffect;

        private BlurOptimized blurScript;

        private CarFollowCamera camScript;

		Quaternion deltaRotation;


        public GUISkin skin;


        float lastRotFixTime;

        private void OnEnable()
        {
            // Needs a main camera carrying CarFollowCamera, because LateUpdate calls camScript
            // every frame.
            camScript = Camera.main.GetComponent<CarFollowCamera>();
            
            AceEvents.AceActionCall+= OnAceAction;
            camScript.targetCar = this.transform;
            AceEvents.OnGameStart += OnGameStart;
            // Re-enabling the car always brings it back to Alive.
            currentState = PlayerStates.Alive;
        }

        private void OnDisable()
        {
			
            // Matches the subscriptions made in OnEnable, so a disabled car stops reacting to the
            // events.
            AceEvents.AceActionCall -= OnAceAction;      
            AceEvents.OnGameStart -= OnGameStart;
        }

        public void OnAceAction(object obj, EventArgs args)
        {
            // Matches on the sender's string form, so any sender whose text contains crashCar
            // starts the fire loop sound.
            if (obj.ToString().Contains("crashCar"))
            {
				Debug.Log("--------------------------------------------");
				AceEvents.PlayLoopSound("FireLoop", null);
            }
        }

        void blurEnable()
        {
            Debug.Log("blurenabled");
            blurScript.enabled = AceEvents.EffectsEnabled;
        }

        void OnTriggerEnter(Collider incoming)
        {
            // The name tests are independent, so one collider whose name holds several keywords
            // runs several branches.
            if (incoming.name.Contains("Coin"))
            {
                AceEvents.PlaySingleShotClip("CoinPickup", null);
                var obj = Instantiate(CoinEffect, incoming.transform.position, Quaternion.identity);
                Destroy(obj, 2f);
                TempCoinCounter++;
                // Deactivating the coin stops it from being collected a second time.
                incoming.gameObject.SetActive(false);
                AceEvents.AddCoins(1, null);
                TotalCurrency.Static.AddCurrency(1);
            }

            if (incoming.name.Contains("CheckPoint"))
            {
                // Example: hits at 10.0 s and 10.5 s count once, since 0.5 is not over 1. A later
                // hit at 11.2 s counts again.
                if (Time.timeSinceLevelLoad - lastTimeIncrease > 1)
                {
                    checkPointCount++;
                    // Disables the checkpoint collider so it stops raising triggers.
                    incoming.enabled = false;
                    lastTimeIncrease = Time.timeSinceLevelLoad;
                }
            }

            if (incoming.name.Contains("Finish"))
            {
                // Only an Alive car can succeed, so reaching the finish after dying changes
                // nothing.
                if (currentState == PlayerStates.Alive)
                {
                    currentState = PlayerStates.Succeeded;
                }
            }
        }

        private void Awake()
        {
            blurScript = FindObjectOfType<BlurOptimized>();
            thisTransform = GetComponent<Transform>();

            CarRigidbody = GetComponent<Rigidbody>();
            m_Car = GetComponent<CarController>();
        }

        private void OnGameStart(object obj, EventArgs args)
        {
            currentState = PlayerStates.Alive;

        }

        

        

        /// <summary>
        /// Debug readout of velocity and speed, shown only when a skin is assigned.
        /// </summary>
        private void OnGUI()
        {
            if (skin == null)
                return;
            GUI.skin = skin;
            GUI.Label(new Rect(0, 50, 500, 80), CarRigidbody.velocity.ToString());
            GUI.Label(new Rect(0, 150, 500, 80), m_Car.CurrentSpeed.ToString());
        }

        public void LateUpdate()
        {
            camScript.ManualUpdate();
        }

        private float Horizontal;
        private float Vertical;

        private void FixedUpdate()
        {
            Horizontal = CrossPlatformInputManager.GetAxis("Horizontal");

            Vertical = CrossPlatformInputManager.GetAxis("Vertical");

            switch (currentState)
            {
                case PlayerStates.Idle:
                    break;
                case PlayerStates.Alive:

				// Pitch input is cancelled while the matching wheel is grounded: negative input by
				// wheel 2, positive input by wheel 1.
				if (Horizontal<0)
				{
					if (m_Car.m_WheelColliders[2].isGrounded)
						Horizontal = 0;
				}
                      
                    else if (Horizontal>0)
				{
					if (m_Car.m_WheelColliders[1].isGrounded)
					Horizontal = 0;
				}

					// Example: with Horizontal -1 and a 0.02 s step, the car turns -3 degrees
					// about x.
					deltaRotation = Quaternion.Euler(150 * Horizontal * Time.deltaTime, 0, 0);

					CarRigidbody.MoveRotation (CarRigidbody.rotation * deltaRotation);


                    // && binds tighter than ||. Throttle against the current x motion, with wheel
                    // 0 grounded, raises drag to 3 and brakes the car.
                    if (Vertical > 0.1f && CarRigidbody.velocity.x<-1 || Vertical<-0.1f && CarRigidbody.velocity.x>1)
                    {
                        if (m_Car.m_WheelColliders[0].isGrounded)
                            CarRigidbody.drag = 3;
                    }

				
                    // Only the throttle is passed on; steering and handbrake stay zero.
                    m_Car.Move(0f, Vertical, 0f, 0);



                    // Damps spinning whenever wheel 0 or wheel 2 is airborne.
                    if (!m_Car.m_WheelColliders[0].isGrounded || !m_Car.m_WheelColliders[2].isGrounded)
                    {
                        CarRigidbody.angularDrag = 4f;
                    }
                    else
                    {
                        CarRigidbody.angularDrag = 0f;
                    }

				

				
                    // A grounded car still opposing its motion gets Lerp with t 0, which keeps the
                    // drag of 3 set earlier. An airborne car eases its drag toward 0.01.
                    if (Vertical>0.1f&& CarRigidbody.velocity.x>0 || Vertical<-0.1f && CarRigidbody.velocity.x<0)
                    {
                        CarRigidbody.drag = 0;
                    }
                    else if  (CarRigidbody.velocity.x>-0.1f && CarRigidbody.velocity.x<0.1f)
                    {
                        CarRigidbody.drag = 0;
                    }
				else
				{
					if (m_Car.m_WheelColliders[0].isGrounded)
						CarRigidbody.drag = Mathf.Lerp(CarRigidbody.drag, 1f, Time.deltaTime*0);
					else
						CarRigidbody.drag = Mathf.Lerp(CarRigidbody.drag, 0.01f, Time.deltaTime*10);
				}

				

                    break;
                case PlayerStates.Succeeded:
                    // Stores the coin count under the key TotalCoint.
                    PlayerPrefs.SetInt("TotalCoint",TempCoinCounter);
                    AceEvents.OnGameEnd(null, null);
                    
                    // Moving to None makes this case run only once.
                    currentState = PlayerStates.None;
                    break;

                case PlayerStates.Dead:
                    // The car is halted only if wheel 0 touches ground; otherwise it keeps moving
                    // with no torque.
                    if (m_Car.m_WheelColliders[0].isGrounded)
                        CarRigidbody.velocity = Vector3.zero;
                    m_Car.m_FullTorqueOverAllWheels = 0;
                    currentState = PlayerStates.None;
                    m_Car.enabled = false;
                    Debug.Log("game over");
                    break;
                default:
                    break;
            }
            // Pins the car to the z = 0 plane after every step.
            if (thisTransform.position.z!= 0f)
            thisTransform.position = new Vector3(thisTransform.position.x,thisTransform.position.y,0 );
        }

        private void ChangeToDeadState()
        {
            // The next FixedUpdate then stops the car and disables its CarController.
            currentState = PlayerStates.Dead;
        }

	

        /// <summary>
        /// While touching something with any wheel off the ground the method returns; otherwise a
        /// mass-independent push of 30 times the throttle is added along forward.
        /// </summary>
        void OnCollisionStay(Collision incoming)
        {
            if (currentState != PlayerStates.Alive )
                return;
            
             bool wheelInAir = false;
                    // Expects at least four wheel colliders.
                    for (int i = 0;i<4;i++)
                    {
                        if( !m_Car.m_WheelColliders[i].isGrounded)
                        {
                            wheelInAir = true;
                            return;
                        }
                    }

            if (!wheelInAir && Vertical != 0)
            {
                // Example: Vertical 0.5 adds 15 m/s² along forward.
                CarRigidbody.AddForce((transform.forward * 30 * Vertical),ForceMode.Acceleration);
            }
        }
    }
}
