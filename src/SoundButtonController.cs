/*
 * On each enable, hands this object to the SoundController singleton as the sound-on or sound-off
 * button, chosen by _SoundOn.
 */
using UnityEngine;

public class SoundButtonController : MonoBehaviour {

    [SerializeField] bool _SoundOn;

    void OnEnable()
    {
        if (_SoundOn)
            SoundController.Instance.RegisterSoundOnButton(gameObject);
        else
            SoundController.Instance.RegisterSoundOffButton(gameObject);
    }
}
