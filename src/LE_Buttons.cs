/*
 * Click handler for level-editor type buttons. It stores ObjectChosen as the Type that LE_Data
 * places, resets every button tagged LE_TypeButton to white, then tints the clicked one light blue
 * to mark it as selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class LE_Buttons : MonoBehaviour {
	public string ObjectChosen = "Sphere";
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}


	public void ButtonClick ()
	{
		GameObject.Find ("LE_Data").GetComponent<LE_Data> ().Type = ObjectChosen;
		for (int i = 0; i < GameObject.FindGameObjectsWithTag ("LE_TypeButton").Length; i++) {
			Debug.Log ("Test2");
			// ColorBlock is a struct, so it is copied, edited and assigned back for the change to
			// take effect.
			ColorBlock cb = GameObject.FindGameObjectsWithTag ("LE_TypeButton") [i].GetComponent<Button> ().colors;
			cb.normalColor = new Color (1f, 1f, 1f);
			cb.highlightedColor = new Color (1f, 1f, 1f);
			GameObject.FindGameObjectsWithTag ("LE_TypeButton") [i].GetComponent<Button> ().colors = cb;
		}
		ColorBlock colors = gameObject.GetComponent<Button> ().colors;
		colors.normalColor = new Color (0.7f, 0.7f, 1f);
		colors.highlightedColor = colors.normalColor;
		gameObject.GetComponent<Button> ().colors = colors;
	}
}
