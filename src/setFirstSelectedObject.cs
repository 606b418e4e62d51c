/*
 * Gives objectToSelect UI focus each time this object is enabled.
 */
using UnityEngine;

public class setFirstSelectedObject : MonoBehaviour {

	public GameObject objectToSelect;
	
	void OnEnable () 
	{
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject (objectToSelect);
	}
}
