/*
 * Pulses the object's scale while SuckStrength is positive and sends any SphereScript object
 * entering its trigger back through Zuruecksetzen; SphereScript reads SuckStrength to pull spheres
 * toward it.
 */
using UnityEngine;

public class Black_Hole : MonoBehaviour {
	public int SuckStrength = 0;
	bool Growing = true;
	float OldScale = 150;
	void Update ()
	{
		if (SuckStrength > 0) {
			if (Growing)
				gameObject.transform.localScale *= 1+ 0.3f * Time.deltaTime;
			else
				gameObject.transform.localScale *= 1- 0.3f * Time.deltaTime;
			// Direction flips once x rises past 1.2 times OldScale or drops below OldScale, so x
			// swings between those two bounds.
			if (gameObject.transform.localScale.x > 1.2f*OldScale || gameObject.transform.localScale.x < OldScale)
				Growing = !Growing;
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent<SphereScript> ())
			other.gameObject.GetComponent<SphereScript>().Zuruecksetzen();
	}
}
