/*
 * Measures how long Enter or the left mouse button is held. On release, it spawns a Welle particle
 * system at the Cursor position, with speed and lifetime that grow with the hold time. Outside
 * Tutorial, each wave costs 100 Score points.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WaveGenerator : MonoBehaviour {
	public Transform Welle;
	public Vector3[] Positionen;
	private bool Clicked = false;
	public float StartSpeed = 0;
	void Update () {
		if (Input.GetKey(KeyCode.Mouse0) || Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.Return)) {
			if (!Clicked) {
				Clicked = true;
				// StartSpeed stores the time the press began, not a speed.
				StartSpeed = Time.timeSinceLevelLoad;
			}
		}
		else {
			if (Clicked) {
				Clicked = false;
				//neue Welle hinzufügen
				System.Array.Resize (ref Positionen,Positionen.Length+1);
				Positionen[Positionen.Length-1] = GameObject.Find ("Cursor").transform.position;
				SpawnWave (Time.timeSinceLevelLoad-StartSpeed);
				if (GameObject.Find ("Score") && SceneManager.GetActiveScene().name != "Tutorial")
					GameObject.Find ("Score").GetComponent<Score> ().Wert -= 100;
			}
		}
	}
	void SpawnWave (float Speed)
	{
		//Welle spawnen
		GameObject Obj = Instantiate (Welle.gameObject);
		Obj.transform.position = Positionen [Positionen.Length - 1];
		// A 0.5 second hold gives startSpeed 5 and startLifetime 7.5, so the ring can reach about
		// 37.5 units.
		Obj.GetComponent<ParticleSystem> ().startSpeed = Speed*10;
		Obj.GetComponent<ParticleSystem> ().startLifetime = Speed*15;
	}
}
