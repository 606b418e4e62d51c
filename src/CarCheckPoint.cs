/*
 * Moves the car back to its last checkpoint when AceEvents.OnPlayerRespawn fires. OnEnable caches
 * components, starts at the scene object named SpawnPoint and subscribes to the event. A trigger
 * whose name contains CHECKPOINT makes that object's first child the respawn point. If no
 * checkpoint was reached, the reset reloads the scene. Otherwise it clears the motion, places the
 * car, re-enables its controllers, resets the barrels and restores the music.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.SceneManagement;

public class CarCheckPoint : MonoBehaviour
{
    Transform currentCheckPoint;
    Rigidbody rigidBody;
    float startDrag;
    public static bool CheckPointReset;
    public CarUserControl carusercontrolScript;
    public CarController carControllerScript;
    /// <summary>
    /// Counted per instance, separately from the static counter in Car.
    /// </summary>
    int checkPointCount = 0;

    void OnEnable()
    {
        carusercontrolScript = GetComponent<CarUserControl>();
        carControllerScript = GetComponent<CarController>();
        rigidBody = GetComponent<Rigidbody>();
        // GameObject.Find needs an active object named SpawnPoint in the scene.
        currentCheckPoint = GameObject.Find("SpawnPoint").GetComponent<Transform>();
        startDrag = rigidBody.drag;
        AceEvents.OnPlayerRespawn += OnPlayerRespawn;
    }

    void OnDisable()
    {
        AceEvents.OnPlayerRespawn -= OnPlayerRespawn;
    }

    void OnPlayerRespawn(object obj, System.EventArgs args)
    {
        ResetCarToCheckPoint();
    }

    void Update()
    {
    }

    public void ResetCarToCheckPoint()
    {
        // With zero checkpoints reached, the whole active scene reloads asynchronously instead of
        // repositioning the car.
        if (checkPointCount == 0)
        {
            Scene scene = SceneManager.GetActiveScene();
            SceneManager.LoadSceneAsync(scene.name);
        }
        else
        {
            rigidBody.velocity = Vector3.zero;
            rigidBody.angularVelocity = Vector3.zero;
            rigidBody.drag = startDrag;
            // Mass and full torque are reset to the fixed values 500 and 2000, not to values read
            // earlier.
            rigidBody.mass = 500;
            Time.timeScale = 1;
            transform.position = currentCheckPoint.position;
            // Every respawn faces the same world yaw of 90 degrees, whatever the checkpoint's own
            // rotation.
            transform.eulerAngles = new Vector3(0, 90, 0);
            if (CollisionHandler.expObj != null)
            {
                Destroy(CollisionHandler.expObj);
            }
            carControllerScript.m_FullTorqueOverAllWheels = 2000;
            carControllerScript.enabled = true;
            carusercontrolScript.enabled = true;
            carusercontrolScript.currentState = PlayerStates.Alive;
            AceEvents.OnCheckPointReset(null, null);
            var allBarrels = FindObjectsOfType<BarrelController>();
            foreach (var item in allBarrels)
            {
                item.OnCheckPointReset();
            }
            AceEvents.StopLoopSound("FireLoop", null);
            // Scene names containing "desert", in any letter case, get BG_MUSIC; all other scenes
            // get PortAreaMusic.
            if (SceneManager.GetActiveScene().name.ToLower().Contains("desert"))
                AceEvents.PlayLoopSound("BG_MUSIC", null);
            else
                AceEvents.PlayLoopSound("PortAreaMusic", null);
        }
    }

    void OnTriggerEnter(Collider incoming)
    {
        if (incoming.name.Contains("CHECKPOINT"))
        {
            // The checkpoint must have at least one child; that child's position is where the car
            // respawns.
            currentCheckPoint = incoming.transform.GetChild(0);
            checkPointCount++;
        }
    }
}
