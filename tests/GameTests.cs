using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test builds its scenes as the host (example/) does and plays frames of 1/50 s.
public class GameTests {
	/// <summary>
	/// Host.Start clears every object, kept ones included, and the held keys, so nothing from an
	/// earlier test leaks in; the builder stays registered, so a later load of the same name builds
	/// it again.
	/// </summary>
	static void Start (string scene, System.Action build) {
		Host.Scenes[scene] = build;
		Host.Start (scene);
	}

	static void Play (float seconds) {
		for (int i = 0; i < System.Math.Round (seconds * 50); i++)
			Host.Frame (0.02f);
	}

	static void Press (KeyCode key, float seconds) {
		Host.Hold (key);
		Play (seconds);
		Host.Release (key);
		Play (0.02f);
	}

	static GameObject Make (string name, float x = 0, float z = 0) {
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, 15, z);
		return g;
	}

	static T Make<T> (string name, float x = 0, float z = 0) where T : Component {
		return Make (name, x, z).AddComponent<T> ();
	}

	static T Find<T> (string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}

	/// <summary>
	/// SceneScore names its object "Score (scene)", so finding "Score" relies on the Score script
	/// giving that name to the one score it keeps.
	/// </summary>
	static Score TheScore () {
		return Find<Score> ("Score");
	}

	static string ActiveScene () {
		return SceneManager.GetActiveScene ().name;
	}

	static ParticleSystem[] Waves () {
		return Object.FindObjectsOfType<ParticleSystem> ();
	}

	// A scene's Score, under a first name of its own.
	static Score SceneScore (int wert) {
		Score score = Make<Score> ("Score (scene)");
		score.Wert = wert;
		return score;
	}

	// A level's Score, cursor and wave generator.
	static void Level () {
		// The Score starts at 1000, so each paid wave shows as a drop of 100; the wave prefab
		// stays out of the scene, so Waves counts only waves sent.
		SceneScore (1000);
		Make<Cursor> ("Cursor", 200, 100);
		GameObject welle = Host.Prefab ("Welle");
		welle.AddComponent<ParticleSystem> ();
		welle.AddComponent<Delete> ();
		Make<WaveGenerator> ("Wave Generator").Welle = welle.transform;
	}

	static void Ball (float x, float z) {
		GameObject ball = Make ("Ball", x, z);
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<Collider> ();
		ball.AddComponent<SphereScript> ();
	}

	[Fact]
	public void CursorMovesAThousandUnitsASecondWithinTheField () {
		// Worked run at 1000 units a second: right and up for 0.1 s take (500, 200) to (600, 300);
		// A and S for 1 s stop at x 50 and z 20, D for 2 s at x 1130 and W at z 470, the edges of
		// the field.
		Start ("Level1", () => Make<Cursor> ("Cursor", 500, 200));
		Transform cursor = GameObject.Find ("Cursor").transform;
		Press (KeyCode.RightArrow, 0.1f);
		Press (KeyCode.UpArrow, 0.1f);
		Assert.Equal (600, cursor.position.x, 2);
		Assert.Equal (300, cursor.position.z, 2);
		Press (KeyCode.A, 1);
		Press (KeyCode.S, 1);
		Assert.Equal (new Vector3 (50, 15, 20), cursor.position);
		Press (KeyCode.D, 2);
		Press (KeyCode.W, 1);
		Assert.Equal (new Vector3 (1130, 15, 470), cursor.position);
	}

	[Fact]
	public void ReleasedEnterSendsOneWaveAtTheCursorThatCosts100ButNotInTutorial () {
		Start ("Level1", Level);
		// Held for 0.5 s, Enter sends one wave at the cursor (200, 100) and the score drops from
		// 1000 to 900; KeypadEnter and Mouse0 send one each, making 3 waves and 700.
		Press (KeyCode.Return, 0.5f);
		ParticleSystem wave = Assert.Single (Waves ());
		Assert.Equal (new Vector3 (200, 15, 100), wave.transform.position);
		Assert.Equal (5, wave.startSpeed, 3);
		Assert.Equal (7.5, wave.startLifetime, 3);
		Assert.Equal (900, TheScore ().Wert);
		Press (KeyCode.KeypadEnter, 0.1f);
		Press (KeyCode.Mouse0, 0.1f);
		Assert.Equal (3, Waves ().Length);
		Assert.Equal (700, TheScore ().Wert);

		Start ("Tutorial", Level);
		Press (KeyCode.Return, 0.1f);
		Assert.Single (Waves ());
		Assert.Equal (1000, TheScore ().Wert);
	}

	[Fact]
	public void AWaveGoesOnceItsLifetimeHasPassed () {
		Start ("Level1", Level);
		Press (KeyCode.Return, 0.2f);
		Play (2.9f);
		Assert.Single (Waves ());
		Play (0.2f);
		Assert.Empty (Waves ());
	}

	[Fact]
	public void AWaveFrontPushesTheBallAwayAndAFallenBallIsReset () {
		Start ("Level1", () => {
			Level ();
			Ball (300, 100);
		});
		Rigidbody ball = Find<Rigidbody> ("Ball");
		// The ball is 100 units in +x from the wave's centre; it stays still for about the first
		// 10 s, then moves in +x only, since wave and ball share z 100.
		Press (KeyCode.Return, 1);
		Play (9);
		Assert.Equal (Vector3.zero, ball.velocity);
		Play (2);
		Assert.True (ball.velocity.x > 0);
		Assert.Equal (0, ball.velocity.z);

		// Set to y 4, below height 15, the ball counts as fallen: within one frame it is back at
		// its start with no velocity, the waves are cleared and the score goes from 900 to 400.
		ball.transform.position = new Vector3 (900, 4, 100);
		Play (0.02f);
		Assert.Equal (new Vector3 (300, 15, 100), ball.transform.position);
		Assert.Equal (Vector3.zero, ball.velocity);
		Assert.Empty (Waves ());
		Assert.Equal (400, TheScore ().Wert);
	}

	[Fact]
	public void ABlackHolePulsesPullsTheBallAndResetsItOnTouch () {
		Black_Hole hole = null;
		Start ("Level1", () => {
			SceneScore (1000);
			Ball (300, 100);
			hole = Make<Black_Hole> ("Hole", 700, 100);
			hole.SuckStrength = 10;
			hole.transform.localScale = new Vector3 (150, 150, 150);
			hole.gameObject.AddComponent<Collider> ();
		});
		Rigidbody ball = Find<Rigidbody> ("Ball");
		Play (0.5f);
		Assert.True (ball.velocity.x > 0);
		Assert.Equal (0, ball.velocity.z);
		Assert.InRange (hole.transform.localScale.x, 170, 180);
		Play (0.5f);
		Assert.InRange (hole.transform.localScale.x, 155, 170);
		for (int i = 0; i < 250 && TheScore ().Wert == 1000; i++)
			Play (0.02f);
		Assert.Equal (500, TheScore ().Wert);
		Assert.Equal (new Vector3 (300, 15, 100), ball.transform.position);
		Assert.Equal (Vector3.zero, ball.velocity);
	}

	static Transform Portal (int id, float x, float z) {
		PortalParentScript portal = Make<PortalParentScript> ("Portal", x, z);
		portal.PortalID = id;
		foreach (string name in new[] { "Cube", "Cube (1)" }) {
			GameObject cube = Make (name, x, z);
			cube.transform.parent = portal.transform;
			cube.transform.localScale = new Vector3 (10, 10, 10);
			cube.AddComponent<Renderer> ();
			cube.AddComponent<Collider> ();
			cube.AddComponent<PortalCubeScript> ();
		}
		return portal.transform;
	}

	[Fact]
	public void PortalsTurnAndColourTheirCubesAndSendTheBallToTheNextPortal () {
		Transform first = null, second = null;
		Start ("Level1", () => {
			Ball (300, 100);
			first = Portal (0, 100, 100);
			second = Portal (1, 500, 300);
		});
		// After 1 s the first cube has turned 50 degrees and the second -50; the colours follow
		// PortalID, (1, 0, 1) for 0 and (1, 1, 0.5) for 1. The ball placed in the first portal
		// comes out at the second portal's x and z, at y 26.
		Play (1);
		Assert.Equal (50, first.FindChild ("Cube").eulerAngles.y, 2);
		Assert.Equal (-50, first.FindChild ("Cube (1)").eulerAngles.y, 2);
		Assert.Equal (new Color (1, 0, 1), first.FindChild ("Cube").GetComponent<Renderer> ().material.color);
		Assert.Equal (new Color (1, 1, 0.5f), second.FindChild ("Cube").GetComponent<Renderer> ().material.color);

		Transform ball = GameObject.Find ("Ball").transform;
		ball.position = new Vector3 (100, 15, 100);
		Play (0.02f);
		Assert.Equal (new Vector3 (500, 26, 300), ball.position);
	}

	[Fact]
	public void ASwitchMovesItsObjectBetweenTwoPlacesEveryZeitSeconds () {
		Switch wall = null;
		Start ("Level1", () => {
			// With Zeit 1 the wall is at Pos1 after 0.9 s, at Pos2 after 1.1 s and back at Pos1
			// after 2.1 s.
			wall = Make<Switch> ("Wall");
			wall.Pos1 = new Vector3 (10, 15, 0);
			wall.Pos2 = new Vector3 (20, 15, 0);
			wall.Zeit = 1;
		});
		Play (0.9f);
		Assert.Equal (wall.Pos1, wall.transform.position);
		Play (0.2f);
		Assert.Equal (wall.Pos2, wall.transform.position);
		Play (1);
		Assert.Equal (wall.Pos1, wall.transform.position);
	}

	[Fact]
	public void TheGoalTakesTheBallAndLeadsToTheNextLevelToWinOrBackFromPractice () {
		Host.Scenes["Level3"] = Host.Scenes["Win"] = Host.Scenes["Welcome"] = () => { };
		Start ("Level2", () => {
			SceneScore (500);
			Ball (626, 100);
			Make<ziel> ("Goal", 600, 100).Level = 3;
		});
		Play (0.1f);
		Assert.Equal ("Level2", ActiveScene ());
		// At x 626 the ball does not reach the goal at x 600 in 0.1 s; moved to (624, 76) it does,
		// Level3 loads, and the score goes from 500 to 1500 with Level 3.
		GameObject.Find ("Ball").transform.position = new Vector3 (624, 15, 76);
		Play (0.1f);
		Assert.Equal ("Level3", ActiveScene ());
		Assert.Equal (1500, TheScore ().Wert);
		Assert.Equal (3, TheScore ().Level);

		// A goal with Level -1 leads to Win; in practice mode a goal leads back to Welcome and the
		// score stays 500.
		Start ("Level7", () => {
			SceneScore (500);
			Make<ziel> ("Goal").Level = -1;
		});
		Play (0.02f);
		Assert.Equal ("Win", ActiveScene ());

		Start ("Level3", () => {
			SceneScore (500);
			Make<PracticeMode> ("Practice Mode");
			Make<ziel> ("Goal").Level = 4;
		});
		Play (0.02f);
		Assert.Equal ("Welcome", ActiveScene ());
		Assert.Equal (500, TheScore ().Wert);
	}

	[Fact]
	public void OneScoreLivesThroughLoadsLocksTheCursorCountsDownAndShowsItselfAndTheHintsOnce () {
		// Registered without being started, so the later LoadScene calls build it; both scenes
		// make their own Score, yet after the load only one is left, showing 1000.
		Host.Scenes["Level1"] = () => {
			SceneScore (0);
			Make<Text> ("ScoreAnzeige");
			Make<Text> ("Level");
			Make ("Tut1");
			Make ("Exit");
		};
		Start ("Welcome", () => {
			SceneScore (0);
			Make<PracticeMode> ("Practice Mode");
		});
		Play (0.02f);
		Assert.True (Screen.lockCursor);
		SceneManager.LoadScene ("Level1");
		Play (0.1f);
		Score score = Assert.Single (Object.FindObjectsOfType<Score> ());
		Assert.Equal ("Score: 1000", Find<Text> ("ScoreAnzeige").text);
		Assert.NotNull (GameObject.Find ("Tut1"));
		Assert.Null (GameObject.Find ("Exit"));
		// After 2 s the score has counted down from 1000 to 998, one point a second; a second load
		// of Level1 no longer shows Tut1.
		Play (2);
		Assert.Equal (998, score.Wert);
		Assert.Equal ("Score: 998", Find<Text> ("ScoreAnzeige").text);
		Assert.Equal ("Value: 1000   Level: 1", Find<Text> ("Level").text);
		SceneManager.LoadScene ("Level1");
		Play (0.1f);
		Assert.Null (GameObject.Find ("Tut1"));
	}

	[Fact]
	public void AtZeroTheScoreLosesButNotInTutorialOrPractice () {
		Host.Scenes["Lose"] = () => { };
		// Each Start here builds a scene with a zero score; only Level2 without practice mode
		// loads Lose, within one frame.
		Start ("Tutorial", () => SceneScore (0));
		Play (0.1f);
		Assert.Equal ("Tutorial", ActiveScene ());
		Start ("Level2", () => {
			SceneScore (0);
			Make<PracticeMode> ("Practice Mode");
		});
		Play (0.1f);
		Assert.Equal ("Level2", ActiveScene ());
		Start ("Level2", () => SceneScore (0));
		Play (0.02f);
		Assert.Equal ("Lose", ActiveScene ());
	}

	/// <summary>
	/// Builds Welcome with a Score at the given level and maximum score and seven level buttons,
	/// then plays one frame so HighScores reads, writes and shows the file.
	/// </summary>
	static GameObject[] HighScores (int level, int maxScore) {
		GameObject[] buttons = new GameObject[7];
		Start ("Welcome", () => {
			Score score = SceneScore (maxScore);
			score.MaxScore = maxScore;
			score.Level = level;
			Make<Text> ("Highscores");
			Make<Text> ("New Highscore");
			Transform list = Make ("Level Auswahl").transform;
			for (int i = 0; i < 7; i++) {
				buttons[i] = Make ("Lev" + (i + 1));
				buttons[i].transform.parent = list;
			}
			Make<HighScores> ("HighScores");
		});
		Play (0.02f);
		return buttons;
	}

	[Fact]
	public void HighScoresKeepTheBestLevelAndScoreAndTheButtonsOfTheLevelsReached () {
		Application.persistentDataPath = Directory.CreateTempSubdirectory ("wave-test").FullName;
		string file = Application.persistentDataPath + "/Wave/Highscores.txt";
		// The file holds "level score"; the first call writes "3 500" and keeps the buttons Lev1
		// to Lev3, while destroyed buttons convert to false.
		GameObject[] buttons = HighScores (3, 500);
		Assert.Equal ("3 500", File.ReadAllText (file));
		Assert.Equal ("New Highscore", Find<Text> ("New Highscore").text);
		Assert.Equal ("Max Score: 500    Max Level: 3", Find<Text> ("Highscores").text);
		Assert.Equal (new[] { true, true, true, false, false, false, false }, buttons.Select (b => (bool)b));
		Assert.Null (GameObject.Find ("Level Auswahl"));

		// Level and score are kept as separate maxima: 2 and 800 give "3 800", then 5 and 100 give
		// "5 800".
		HighScores (2, 800);
		Assert.Equal ("3 800", File.ReadAllText (file));
		Assert.Equal ("", Find<Text> ("New Highscore").text);
		HighScores (5, 100);
		Assert.Equal ("5 800", File.ReadAllText (file));
		Assert.Equal ("Max Score: 800    Max Level: 5", Find<Text> ("Highscores").text);
	}

	[Fact]
	public void SceneLoaderFreesTheCursorStartsAGameAndSkipsAFinishedTutorial () {
		System.Action menu = () => Make<SceneLoader> ("Play");
		Host.Scenes["Tutorial"] = Host.Scenes["Level1"] = menu;
		// The menu Score stands at 300 with Level 4; loading Tutorial keeps it, but a LoadScene
		// called from the Tutorial resets it at once to 1000 and Level 1, and the next frame opens
		// Level1 instead.
		Start ("Welcome", () => {
			SceneScore (300).Level = 4;
			menu ();
		});
		Play (0.02f);
		Assert.False (Screen.lockCursor);
		Find<SceneLoader> ("Play").LoadScene ("Tutorial");
		Play (0.02f);
		Assert.Equal ("Tutorial", ActiveScene ());
		Assert.Equal (300, TheScore ().Wert);
		Find<SceneLoader> ("Play").LoadScene ("Tutorial");
		Assert.Equal (1000, TheScore ().Wert);
		Assert.Equal (1, TheScore ().Level);
		Play (0.02f);
		Assert.Equal ("Level1", ActiveScene ());
	}

	[Fact]
	public void APractisedLevelIsChosenFromTheListAndEscapeLeadsBackToWelcome () {
		Host.Scenes["Level3"] = () => {
			Make<Text> ("ScoreAnzeige");
			Make ("Exit");
		};
		Start ("Welcome", () => {
			SceneScore (0);
			Make<PracticeMode> ("Practice Mode");
			Make<Text> ("Welcome");
			GameObject button = Make ("Lev3");
			button.AddComponent<Button> ();
			button.AddComponent<Levelauswahl> ();
			Text text = Make<Text> ("Text");
			text.transform.parent = button.transform;
			text.text = "Level3";
		});
		Play (0.02f);
		// Waehlen loads the scene named by the button's child Text, Level3. Practice mode is kept,
		// the score display built in Level3 is not found, and Escape leads back to Welcome with
		// one PracticeMode.
		Find<Levelauswahl> ("Lev3").Waehlen ();
		Play (0.1f);
		Assert.Equal ("Level3", ActiveScene ());
		Assert.Null (GameObject.Find ("ScoreAnzeige"));
		Assert.NotNull (GameObject.Find ("Practice Mode"));
		Assert.NotNull (GameObject.Find ("Exit"));
		Press (KeyCode.Escape, 0.02f);
		Assert.Equal ("Welcome", ActiveScene ());
		Assert.Equal ("Congratulation. You did it.", Find<Text> ("Welcome").text);
		Assert.Single (Object.FindObjectsOfType<PracticeMode> ());
	}

	[Fact]
	public void LoadPageOpensItsPage () {
		LoadPage link = Make<LoadPage> ("Link");
		link.Page = "https://example.org/wave";
		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter ();
		System.Console.SetOut (output);
		link.Load ();
		System.Console.SetOut (console);
		Assert.Contains ("https://example.org/wave", output.ToString ());
	}

	static Button TypeButton (string name) {
		Button button = Make<Button> (name);
		button.gameObject.tag = "LE_TypeButton";
		button.gameObject.AddComponent<LE_Buttons> ();
		button.colors.normalColor = new Color (0.7f, 0.7f, 1);
		return button;
	}

	[Fact]
	public void TheLevelEditorChoosesATypeAndPlacesSpheresAtTheCursor () {
		Button chosen = null, other = null;
		Start ("LevelEditor", () => {
			Make<Cursor> ("Cursor", 300, 200);
			GameObject ball = Host.Prefab ("Ball");
			ball.AddComponent<Rigidbody> ();
			Make<LE_Data> ("LE_Data").Ball = ball.transform;
			chosen = TypeButton ("Sphere Button");
			other = TypeButton ("Other Button");
		});
		// Before a type is chosen, Enter places nothing.
		Press (KeyCode.Return, 0.1f);
		Assert.Null (GameObject.Find ("Ball(Clone)"));

		// ButtonClick sets the type to Sphere, gives the other tagged button white as its normal
		// colour and leaves the clicked one at its own; Enter and Mouse0 then each place one copy
		// at the cursor.
		chosen.GetComponent<LE_Buttons> ().ButtonClick ();
		Assert.Equal ("Sphere", Find<LE_Data> ("LE_Data").Type);
		Assert.Equal (new Color (0.7f, 0.7f, 1), chosen.colors.normalColor);
		Assert.Equal (new Color (1, 1, 1), other.colors.normalColor);
		Press (KeyCode.Return, 0.1f);
		Press (KeyCode.Mouse0, 0.1f);
		Transform[] placed = Object.FindObjectsOfType<Transform> ().Where (t => t.name == "Ball(Clone)").ToArray ();
		Assert.Equal (2, placed.Length);
		Assert.All (placed, t => Assert.Equal (new Vector3 (300, 15, 200), t.position));
		Assert.Empty (Object.FindObjectsOfType<Rigidbody> ());
	}
}
