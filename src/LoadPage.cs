/*
 * Opens the URL held in Page when Load is invoked, for example by a button.
 */
using UnityEngine;

public class LoadPage : MonoBehaviour {

	public string Page = "";
	public void Load () {
		Application.OpenURL (Page);
	}
}
