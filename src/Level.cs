using UnityEngine;

/// <summary>
/// One level: its subject and words; LevelHexPlacer fills in the shuffled letters and their positions.
/// </summary>
public class Level : MonoBehaviour {
	public string Subject;
	public string[] wordsss;
	public string Letters;
	public string tutorialTxt = "";
	public bool[] tutorialResetSubjectPause;
	public Vector3[] lettersPosition;
}
