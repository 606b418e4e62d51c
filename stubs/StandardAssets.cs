// Replacements for the Standard Assets pieces the scripts use, written from their callers: the car
// controller, cross-platform input and the blur image effect (no renderer here: its enabled flag is
// the blur).
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public WheelCollider[] m_WheelColliders = new WheelCollider[4];
        public float m_FullTorqueOverAllWheels = 2000;
        public float m_BrakeTorque = 20000;

        public float CurrentSpeed { get { return GetComponent<Rigidbody>().velocity.magnitude; } }

        // Spreads accel (-1 to 1) as motor torque over the four wheels; the brakes as brake torque.
        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            accel = Mathf.Clamp(accel, -1, 1);
            foreach (WheelCollider wheel in m_WheelColliders)
            {
                wheel.motorTorque = accel * m_FullTorqueOverAllWheels / m_WheelColliders.Length;
                wheel.brakeTorque = Mathf.Clamp01(Mathf.Max(footbrake, handbrake)) * m_BrakeTorque;
            }
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return Input.GetAxis(name); }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour { }
}
