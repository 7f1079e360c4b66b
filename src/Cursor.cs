/*
 * Moves the object with the arrow or WASD keys at 1000 units per second in the horizontal plane
 * and clamps it to x 50 to 1130 and z 20 to 470; WaveGenerator and LE_Data read its position to
 * place waves and objects.
 */
using UnityEngine;

public class Cursor : MonoBehaviour{
	void Update () {
		float travel = Time.deltaTime;

		//Bewegung
		if (Input.GetKey (KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
		{
			transform.Translate (Vector3.right * 1000 * travel);
			// Translate moves along local axes, while the clamp sets world position and resets y
			// to 15 only when a bound is crossed.
			if (transform.position.x > 1130)
				transform.position = new Vector3(1130, 15, transform.position.z);
		}
		if (Input.GetKey (KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
		{
			transform.Translate (Vector3.left * 1000 * travel);
			if (transform.position.x < 50)
				transform.position = new Vector3(50, 15, transform.position.z);
		}
		if (Input.GetKey (KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
		{
			transform.Translate (Vector3.forward * 1000 * travel);
			if (transform.position.z > 470)
				transform.position = new Vector3(transform.position.x, 15, 470);
		}
		if (Input.GetKey (KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
		{
			transform.Translate (Vector3.back * 1000 * travel);
			if (transform.position.z < 20)
				transform.position = new Vector3(transform.position.x, 15, 20);
		}
	}
}
