/*
 * Unlocks the cursor and loads scenes by name. Tutorial is redirected to Level1 once the tutorial
 * is finished, and Score is reset to 1000 points at level 1 for any target other than Tutorial,
 * including that redirect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour{
	void Start () {
		Screen.lockCursor = false;
	}

	public void LoadScene (string Name)
	{
		if (Name == "Tutorial" && GameObject.Find ("Score"))
			if (GameObject.Find ("Score").GetComponent<Score> ().FinishedTutorial)
				Name = "Level1";
		if (GameObject.Find ("Score") && Name != "Tutorial") {
			GameObject.Find ("Score").GetComponent<Score> ().Wert = 1000;
			GameObject.Find ("Score").GetComponent<Score> ().Level = 1;
		}
		SceneManager.LoadScene(Name);
	}
}
