using UnityEngine;

/// <summary>
/// This class has no behaviour, since Start and Update are empty.
/// </summary>
public class LevelEditorLoader : MonoBehaviour {
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
