using UnityEngine;
using System.Collections;

public class SkidTrail : MonoBehaviour {
	[SerializeField] float persistTime;                 // The time in seconds that skidmarks last before disappearing
	[SerializeField] float fadeDuration;                // The time in seconds it takes for the skidmarks to fade
	
	float startAlpha;
	
	private Material mat;
	
	void OnEnable ()
	{
		mat = GetComponent<Renderer>().material;
	}
	
	/// <summary>
	/// Once detached from its parent, the mark waits persistTime, fades over fadeDuration, then
	/// destroys itself.
	/// </summary>
	IEnumerator Start ()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			if (transform.parent == null)
			{
				Color startCol = mat.color;
				yield return new WaitForSeconds(persistTime);
				float t = Time.time;
				while (Time.time < t + fadeDuration)
				{
					// i runs from 0 to 1 across the fade, taking alpha from full to zero.
					float i = Mathf.InverseLerp(t, t + fadeDuration, Time.time);
					mat.color = startCol*new Color(1, 1, 1, 1 - i);
					yield return null;
				}
				Destroy(gameObject);
			}
		}
	}
}
