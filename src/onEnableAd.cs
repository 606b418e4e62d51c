/*
 * On each enable, raises AceEvents.showAdd with this object's name when a handler is attached.
 */
using UnityEngine;

public class onEnableAd : MonoBehaviour {

	void OnEnable()
    {
        if (AceEvents.showAdd != null)
            AceEvents.showAdd(gameObject.name, null);
    }
}
