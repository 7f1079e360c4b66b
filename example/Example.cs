// The start: does Unity's part for Wave on the stand-in in stubs/. It builds in code the objects that src/ looks up
// or that carry its scripts, for the scenes it loads, and plays one game by itself, printing what a player would see.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

class Example {
	/// <summary>
	/// Last text printed per Text component, so Play prints only texts that are not empty and have
	/// changed since they were last printed.
	/// </summary>
	static Dictionary<Text, string> Shown = new Dictionary<Text, string> ();

	static void Main () {
		// A new temporary folder on each run, so the high score file read at the end holds only
		// this game's result.
		Application.persistentDataPath = Directory.CreateTempSubdirectory ("wave").FullName;
		Scene ("Welcome", Welcome);
		Scene ("Level1", Level1);
		Scene ("Level2", Level2);
		// Host.Start builds Welcome directly, so its scripts get no OnLevelWasLoaded; they get
		// Start in the first frame of the Play that follows.
		Host.Start ("Welcome");
		Play (1);
		Click ("Play", "Level1");
		Play (1);
		Press (KeyCode.RightArrow, 0.1f);
		Press (KeyCode.Return, 2);
		// Steps one frame at a time until the goal loads another scene, giving up after 1000
		// frames, 20 s of game time.
		for (int i = 0; i < 1000 && SceneManager.GetActiveScene ().name == "Level1"; i++)
			Play (0.02f);
		Play (1);
		Click ("Menu", "Welcome");
		Play (0.1f);
		Console.WriteLine ("Saved high score (level, score): " + File.ReadAllText (Application.persistentDataPath + "/Wave/Highscores.txt"));
	}

	static void Scene (string name, Action build) {
		Host.Scenes[name] = () => {
			Console.WriteLine ("--- Scene " + name);
			build ();
		};
	}

	static GameObject Make (string name, float x, float z) {
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, 15, z);
		return g;
	}

	static void Welcome () {
		new GameObject ("Score (Welcome)").AddComponent<Score> ();
		new GameObject ("Play").AddComponent<SceneLoader> ();
		new GameObject ("Practice Mode").AddComponent<PracticeMode> ();
		new GameObject ("Welcome").AddComponent<Text> ().text = "Wave";
		new GameObject ("Highscores").AddComponent<Text> ();
		new GameObject ("New Highscore").AddComponent<Text> ();
		// Seven level buttons under one list; as the tests show, HighScores keeps only the buttons
		// of the levels reached.
		Transform list = new GameObject ("Level Auswahl").transform;
		for (int i = 1; i <= 7; i++)
			new GameObject ("Lev" + i).transform.parent = list;
		new GameObject ("HighScores").AddComponent<HighScores> ();
	}

	static void Level1 () {
		new GameObject ("ScoreAnzeige").AddComponent<Text> ();
		new GameObject ("Level").AddComponent<Text> ();
		new GameObject ("Tut1");
		new GameObject ("Exit");
		Make ("Cursor", 100, 245).AddComponent<Cursor> ();
		// Kept out of the scene, so it gets no calls and is not found; the waves that appear in
		// the scene are copies of it.
		GameObject welle = Host.Prefab ("Welle");
		welle.AddComponent<ParticleSystem> ();
		welle.AddComponent<Delete> ();
		new GameObject ("Wave Generator").AddComponent<WaveGenerator> ().Welle = welle.transform;
		// Ball, cursor and goal share z 245. Moved right for 0.1 s at the 1000 units a second the
		// tests check, the cursor reaches x 200, behind the ball at x 300 on its way to the goal
		// at x 600.
		GameObject ball = Make ("Ball", 300, 245);
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<Collider> ();
		ball.AddComponent<SphereScript> ();
		Make ("Goal", 600, 245).AddComponent<ziel> ().Level = 2;
	}

	static void Level2 () {
		new GameObject ("ScoreAnzeige").AddComponent<Text> ();
		new GameObject ("Level").AddComponent<Text> ();
		new GameObject ("Menu").AddComponent<SceneLoader> ();
	}

	// Steps frames of 1/50 s and prints the texts that changed.
	static void Play (float seconds) {
		for (int i = 0; i < Math.Round (seconds * 50); i++) {
			Host.Frame (0.02f);
			foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text> ())
				if (t.text != "" && (!Shown.ContainsKey (t) || Shown[t] != t.text)) {
					Shown[t] = t.text;
					Console.WriteLine (t.name + ": " + t.text);
				}
		}
	}

	static void Press (KeyCode key, float seconds) {
		Console.WriteLine ("> " + key + " held " + seconds + " s");
		Host.Hold (key);
		Play (seconds);
		Host.Release (key);
	}

	static void Click (string button, string scene) {
		Console.WriteLine ("> " + button + " clicked");
		// Calls the loader directly in place of a UI click; the scene changes only during the next
		// frame, so a Play must follow.
		GameObject.Find (button).GetComponent<SceneLoader> ().LoadScene (scene);
	}
}
