using UnityEngine;

public class Delete : MonoBehaviour {
	float Startzeit;
	// Use this for initialization
	void Start () {
		Startzeit = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	void Update () {
		// The object is destroyed only after the particle lifetime has passed, so its last
		// particles can finish.
		if (Time.timeSinceLevelLoad - Startzeit > GetComponent<ParticleSystem>().startLifetime)
			Destroy (gameObject);
	}
}
