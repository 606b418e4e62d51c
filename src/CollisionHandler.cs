using UnityEngine;

/// <summary>
/// Sits on a collider under the car (its roof). The first hit while no explosion stands spawns the
/// explosion, kills the car and raises the crash action.
/// </summary>
public class CollisionHandler : MonoBehaviour
{
    public static GameObject expObj;
    public GameObject explosionPrefab;

    void OnCollisionEnter(Collision incoming)
    {
        if (expObj != null)
            return;
        expObj = Instantiate(explosionPrefab, transform.position, transform.rotation);
        SendMessageUpwards("ChangeToDeadState");
        AceEvents.AceActionCall("crashCar", null);
    }
}
