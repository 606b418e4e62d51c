using UnityEngine;

/// <summary>
/// A barrel that goes back, active, to where the level started it when the car respawns at a
/// checkpoint.
/// </summary>
public class BarrelController : MonoBehaviour
{
    Vector3 startPosition;
    Quaternion startRotation;

    void Awake()
    {
        startPosition = transform.position;
        startRotation = transform.rotation;
    }

    public void OnCheckPointReset()
    {
        gameObject.SetActive(true);
        transform.position = startPosition;
        transform.rotation = startRotation;
    }
}
