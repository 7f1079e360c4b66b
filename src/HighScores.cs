/*
 * Reads the stored best score and level from a text file under the persistent data path and merges
 * them with the Score object's MaxScore and Level, writing back any improvement. It then removes
 * the level buttons above the best level reached, hides the selection panel and shows the record.
 * The file holds two integers separated by one space and is created as "0 0" on first run. A
 * GameObject named Score carrying a Score component must exist when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;


public class HighScores : MonoBehaviour {

	void Start () {
		int Level = 0;
		int Value = 0;

		// CreateDirectory returns without error when the folder already exists.
		Directory.CreateDirectory (Application.persistentDataPath + "/Wave/");

		if (!File.Exists (Application.persistentDataPath + "/Wave/Highscores.txt")) {
			File.WriteAllText(Application.persistentDataPath + "/Wave/Highscores.txt", "0 0");
		}

		string temp = File.ReadAllText(Application.persistentDataPath + "/Wave/Highscores.txt");
		Level = int.Parse (temp.Split (' ') [0]);
		Value = int.Parse (temp.Split (' ') [1]);

		// Three disjoint cases follow: both records beaten (shows the banner), only the score
		// beaten, or only the level beaten; each rewrites the file and keeps the unbeaten half.
		// For example, stored "3 800" with MaxScore 900 at Level 2 takes the second case and
		// writes "3 900".
		if (GameObject.Find ("Score").GetComponent<Score> ().MaxScore > Value && GameObject.Find ("Score").GetComponent<Score> ().Level > Level) {
			GameObject.Find ("New Highscore").GetComponent<Text> ().text = "New Highscore";
			Level = GameObject.Find ("Score").GetComponent<Score> ().Level;
			Value = GameObject.Find ("Score").GetComponent<Score> ().MaxScore;
			File.WriteAllText (Application.persistentDataPath + "/Wave/Highscores.txt", GameObject.Find ("Score").GetComponent<Score> ().Level.ToString () + " " + GameObject.Find ("Score").GetComponent<Score> ().MaxScore.ToString ());
		}
		
		if (GameObject.Find ("Score").GetComponent<Score> ().MaxScore > Value && GameObject.Find ("Score").GetComponent<Score> ().Level <= Level) {
			Value = GameObject.Find ("Score").GetComponent<Score> ().MaxScore;
			File.WriteAllText (Application.persistentDataPath + "/Wave/Highscores.txt", Level.ToString () +  " " + GameObject.Find ("Score").GetComponent<Score> ().MaxScore.ToString ());
		}
		
		if (GameObject.Find ("Score").GetComponent<Score> ().MaxScore <= Value && GameObject.Find ("Score").GetComponent<Score> ().Level > Level) {
			Level = GameObject.Find ("Score").GetComponent<Score> ().Level;
			File.WriteAllText (Application.persistentDataPath + "/Wave/Highscores.txt", GameObject.Find ("Score").GetComponent<Score> ().Level.ToString () + " " +  Value.ToString ());
		}
	
		// Level here is the merged best, so a best level of 3 destroys Lev4 to Lev7 and keeps Lev1
		// to Lev3.
		if (Level < 7)
			Destroy (GameObject.Find ("Lev7"));
		if (Level < 6)
			Destroy (GameObject.Find ("Lev6"));
		if (Level < 5)
			Destroy (GameObject.Find ("Lev5"));
		if (Level < 4)
			Destroy (GameObject.Find ("Lev4"));
		if (Level < 3)
			Destroy (GameObject.Find ("Lev3"));
		if (Level < 2)
			Destroy (GameObject.Find ("Lev2"));
		if (Level < 1)
			Destroy (GameObject.Find ("Lev1"));

		// The panel is deactivated only after the lookups above, because GameObject.Find does not
		// return inactive objects.
		GameObject.Find ("Level Auswahl").SetActive (false);
		GameObject.Find ("Highscores").GetComponent<Text> ().text = "Max Score: " + Value + "    Max Level: " + Level;
	}
}
