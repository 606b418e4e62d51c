using UnityEngine;

/// <summary>
/// Names of clips that SoundController plays.
/// </summary>
public static class Sounds
{
    public const string LoopBooster = "LoopBooster";
    public const string GetMagnetClip = "GetMagnetClip";
}
