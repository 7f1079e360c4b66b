/*
 * Handles ball physics and respawn. Each frame it pushes the ball away from any wave whose
 * expanding ring is within 5 units, pulls it toward active black holes, and calls Zuruecksetzen
 * when the ball falls below y 5. Zuruecksetzen clears all particle waves, takes 500 points from
 * Score, and returns the ball to its start position at rest.
 */
using UnityEngine;

public class SphereScript : MonoBehaviour {
	public Vector3 Startpunkt = new Vector3 (0, 0, 0);
	void Start () {
		Startpunkt = transform.position;
	}
	public void Zuruecksetzen ()
	{
		foreach (ParticleSystem Welle in FindObjectsOfType<ParticleSystem>())
			Destroy (Welle.gameObject);
		if (GameObject.Find ("Score"))
			GameObject.Find ("Score").GetComponent<Score> ().Wert -= 500;
		transform.position = Startpunkt;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
	}
	void Update () {
		ParticleSystem[] Waves = FindObjectsOfType<ParticleSystem> ();
		for (int i = 0; i < Waves.Length; i++) {
			// The ring radius is elapsed time times startSpeed. For example, time 2 and startSpeed
			// 30 put the ring at 60, so the ball is pushed between 55 and 65 units away, measured
			// at height 1.
			if (Mathf.Abs(Vector3.Distance(Waves[i].gameObject.transform.position, new Vector3 (transform.position.x, 1, transform.position.z)) - Waves[i].time * Waves[i].startSpeed) < 5) {
				Vector3 Direction = new Vector3 (transform.position.x - Waves[i].gameObject.transform.position.x, 0, transform.position.z - Waves[i].gameObject.transform.position.z);
				// The direction is normalised in the xz plane and scaled by 5 times startSpeed, so
				// faster waves push harder.
				Direction = Direction / Mathf.Sqrt (Direction.x * Direction.x + Direction.z * Direction.z) * Waves[i].startSpeed * 5;
				gameObject.GetComponent<Rigidbody> ().AddForce (Direction, ForceMode.Impulse);
			}

		}
		Black_Hole[] Holes = FindObjectsOfType<Black_Hole> ();
		for (int i = 0; i < Holes.Length; i++) {
			if (Holes[i].SuckStrength > 0) {
				// The pull scales with SuckStrength and shrinks by a factor of 1.2 for every 200
				// units of distance.
				Vector3 Direction = Holes [i].SuckStrength * new Vector3 (Holes [i].gameObject.transform.position.x - transform.position.x,0, Holes [i].gameObject.transform.position.z - transform.position.z) / (Mathf.Pow (1.2f, Vector3.Distance (transform.position, Holes [i].gameObject.transform.position) / 200) * 1000);
				gameObject.GetComponent<Rigidbody> ().AddForce (Direction,ForceMode.Impulse);
				Debug.Log(Direction.x +", "+ Direction.y+", "+ Direction.z);
			}
		}

		if (transform.position.y < 5)
			Zuruecksetzen ();
	}

}
