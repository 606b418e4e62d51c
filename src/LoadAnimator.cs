using UnityEngine;

/// <summary>
/// The camera's intro component; CarFollowCamera switches it off when the level starts.
/// </summary>
public class LoadAnimator : MonoBehaviour
{
}
