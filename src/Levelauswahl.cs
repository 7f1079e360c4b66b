/*
 * Loads the practice level named by the button's child Text label through the Practice Mode
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Levelauswahl : MonoBehaviour {
	public void Waehlen () {
		GameObject.Find ("Practice Mode").GetComponent<PracticeMode> ().Practice (this.GetComponent<Button> ().transform.FindChild ("Text").GetComponent<Text>().text);
	}
}
