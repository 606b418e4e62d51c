// Stand-in for Unity (not the engine): plain physics, not a simulation. Each step a grounded wheel's
// motor torque pushes its body along the body's forward, drag slows the body and it moves by its
// velocity; the ground is the plane y = 0. The host sets which wheels touch the ground.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float drag, angularDrag = 0.05f, mass = 1;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Impulse) force /= mass;
            velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.deltaTime : force;
        }
    }

    public class Collider : Behaviour { }

    public struct WheelFrictionCurve
    {
        public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
    }

    public class WheelCollider : Collider
    {
        /// <summary>Whether the wheel touches the ground: set by the host.</summary>
        public bool isGrounded;
        public float motorTorque, brakeTorque, radius = 0.5f, rpm;
        public WheelFrictionCurve forwardFriction;
        public void GetWorldPose(out Vector3 pos, out Quaternion quat) { pos = transform.position; quat = transform.rotation; }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider ? collider.gameObject : null; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>Hits the ground plane y = 0 when the ray goes down and reaches it within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d.y >= 0 || origin.y < 0) return false;
            hit.distance = origin.y / -d.y;
            hit.point = origin + d * hit.distance;
            return hit.distance <= maxDistance;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                foreach (WheelCollider wheel in body.GetComponentsInChildren<WheelCollider>())
                {
                    if (wheel.isGrounded && wheel.enabled && wheel.gameObject.activeInHierarchy)
                        body.velocity += body.transform.forward * (wheel.motorTorque / (wheel.radius * body.mass) * dt);
                    wheel.rpm = Vector3.Dot(body.velocity, body.transform.forward) / (2 * Mathf.PI * wheel.radius) * 60;
                }
                body.velocity *= Math.Max(0, 1 - body.drag * dt);
                body.transform.position += body.velocity * dt;
            }
        }
    }
}
