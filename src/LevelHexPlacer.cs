/*
 * Fills each child of levelNew from the matching child of levels. It copies the subject, words and
 * tutorial settings, and builds Letters from all words joined, with one randomly chosen word
 * reversed. Tile positions come from a random neighbour walk over Cases. Start fills letters with
 * each level's letter count before any walk runs. autohexaposition reads letters[iletters] and
 * writes to levelNew child iletters, so iletters must advance after each call. levelNew needs at
 * least as many children as levels.
 */
using UnityEngine;
public class LevelHexPlacer: MonoBehaviour {
	public int[] letters;
	public int iletters;
	public GameObject levels;
	public GameObject levelNew;
	public float distance;
	public int inearPos;
	public int inearPosMostNumber;
	public Vector3 targetPos;
	public Vector3[] nearPos = new Vector3[6];
	public Vector3[] nearPosHighest;
	public int inearPosHighest;
	
	public Vector3[] Cases;
	
	public Vector3[] positions;
	
	void Start () {
		letters = new int[levels.transform.childCount];
		for (int i = 0; i < letters.Length; i++) {
			Level level = levels.transform.GetChild(i).GetComponent<Level>();
			string[] tWords = new string[ level.wordsss.Length];
			for (int j = 0; j < tWords.Length; j++) {
				tWords[j] = level.wordsss[j];
			};	
			// Example: words "abc" and "de" with the first one picked give Letters "cbade" and a
			// count of 5; only tWords is reversed, so wordsss keeps the words as written.
			int RandomNumber = Random.Range(0, tWords.Length);
			string Word = tWords[RandomNumber];
			string NewWord = "";
			for (int j = Word.Length-1; j >= 0; j--) {
				NewWord += Word[j];
			};
			tWords[RandomNumber] = NewWord;
			string WordsRearrange = "";
			for (int j = 0; j < level.wordsss.Length; j++) {
				letters[i] += level.wordsss[j].Length;
				WordsRearrange += tWords[j];
			};
			levelNew.transform.GetChild(i).GetComponent<Level>().Subject = level.Subject;
			levelNew.transform.GetChild(i).GetComponent<Level>().wordsss = level.wordsss;
			levelNew.transform.GetChild(i).GetComponent<Level>().Letters = WordsRearrange;

			levelNew.transform.GetChild(i).GetComponent<Level>().tutorialResetSubjectPause = level.tutorialResetSubjectPause;
			levelNew.transform.GetChild(i).GetComponent<Level>().tutorialTxt = level.tutorialTxt;

			};
		for (int i = 0; i < letters.Length; i++) {
			autohexaposition();
			iletters++;
		}
	}
	
	public void autohexaposition () {
		transform.position = Vector3.zero;
		positions = new Vector3[letters[iletters]];
		positions[0] = Vector3.zero;
		
		nearPos[0] = Vector3.zero;
		nearPos[1] = Vector3.zero;
		nearPos[2] = Vector3.zero;
		nearPos[3] = Vector3.zero;
		nearPos[4] = Vector3.zero;
		nearPos[5] = Vector3.zero;
		inearPos = 0;inearPosMostNumber = 0;inearPosHighest = 0;

		
		// All scores are cleared, so each level and each restart walks a fresh grid.
		for (int i = 0; i < Cases.Length; i++) {
			Cases[i].z = 0;
		}
		for	(int i = 1; i < letters[iletters]; i++) {
			bool b = false;
			for (int c =0;c<Cases.Length;c++){
				if (Vector2.Distance(Cases[c], transform.position) < distance && Cases[c].z >= 0) {
					nearPos[inearPos] = Cases[c];
					inearPos++;
					Cases[c].z+=1;
					b = true;
				}
		
			}
			// When the current tile has no free neighbour the whole layout is started over by a
			// recursive call, which writes it out; this call ends there.
			if (b == false) {
				print("we are fucked /:");
				autohexaposition();
				return;
			}else{
			for (int c = 0;c < inearPos;c ++){
					if (nearPos[c].z >= inearPosMostNumber) {
						inearPosMostNumber = (int)nearPos[c].z;
						targetPos = nearPos[c];
					}
				}
					for (int c = 0;c < inearPos;c ++){
					if (nearPos[c].z >= inearPosMostNumber) {
						inearPosMostNumber = (int)nearPos[c].z;
						targetPos = nearPos[c];
						nearPosHighest[inearPosHighest] = nearPos[c];
						inearPosHighest++;
					}
				}

				// One of the neighbours tied at the top score is chosen at random.
				targetPos = nearPosHighest[Random.Range(0,inearPosHighest)];
			Vector3 v = targetPos;
			v.z = 0;
			transform.position = v;
			positions[i] = v;
			
			nearPos[0] = Vector3.zero;
			nearPos[1] = Vector3.zero;
			nearPos[2] = Vector3.zero;
			nearPos[3] = Vector3.zero;
			nearPos[4] = Vector3.zero;
			nearPos[5] = Vector3.zero;
			inearPos = 0;inearPosMostNumber = 0;inearPosHighest = 0;

			for (int u = 0; u < Cases.Length; u++) {
					
					if (Cases[u].x == targetPos.x && Cases[u].y == targetPos.y) {
						Cases[u].z = -1;
						break;
					}
				};
			}
		}
		levelNew.transform.GetChild(iletters).GetComponent<Level>().lettersPosition = positions;
	}
}
