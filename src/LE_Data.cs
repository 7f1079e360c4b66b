/*
 * Places a copy of Ball at the Cursor object's position when Enter or the left mouse button goes
 * down while Type is "Sphere", and removes its Rigidbody.
 */
using UnityEngine;

public class LE_Data : MonoBehaviour {
	public string Type = "";
	public Transform Ball;
	bool PlaceOld = false;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey(KeyCode.Return) | Input.GetKey(KeyCode.KeypadEnter) | Input.GetKey(KeyCode.Mouse0)) {
			// PlaceOld holds the previous frame's press, so holding the key places only one
			// object.
			if (!PlaceOld) {
				if (Type != "")
					switch (Type) {
					case "Sphere":
						Transform Platz = Instantiate (Ball, GameObject.Find ("Cursor").transform.position, new Quaternion (0, 0, 0, 0));
						Destroy (Platz.gameObject.GetComponent<Rigidbody> ());
						break;
					}
			}
		PlaceOld = true;
		} else {PlaceOld = false;}
	}
}
