using UnityEngine;

/// <summary>
/// The game's static events and shared values. Scripts subscribe in OnEnable and unsubscribe in
/// OnDisable; a raiser passes its value as obj.
/// </summary>
public static class AceEvents
{
    public static System.EventHandler AddCoins, AddScore, AddDistance;
    public static System.EventHandler OnGameStart, OnGameEnd;
    public static System.EventHandler OnPlayerShieldPickup, OnPlayerMagnetPickup, OnPlayerTimerPickup;
    public static System.EventHandler UpdateNitrous, AceActionCall, OnCheckPointReset, OnPlayerRespawn;
    public static System.EventHandler PlayLoopSound, StopLoopSound, PlaySingleShotClip;
    public static System.EventHandler CheckIfVideoAvailable, ShakeCameraSmall, showVideo, showAdd;

    public static string currentGameLevel;
    public static bool EffectsEnabled = true;
    public static bool hasNitrous, CarOnMetal, IdleCar;
}
