/*
 * Toggles the object between Pos1 and Pos2 every Zeit seconds; if it starts anywhere other than
 * Pos1, it moves to Pos1 first.
 */
using UnityEngine;
using System.Collections;

public class Switch : MonoBehaviour {
	public Vector3 Pos1 = new Vector3(0,0,0);
	public Vector3 Pos2 = new Vector3(0,0,0);
	public float Zeit = 0f;

	void Start () {
		StartCoroutine (SwitchTimer ());
	}

	IEnumerator SwitchTimer () {
		if (transform.position == Pos1)
			transform.position = Pos2;
		else
			transform.position = Pos1;
		yield return new WaitForSeconds (Zeit);
		StartCoroutine (SwitchTimer ());
	}
}
