/*
 * Builds a random chain of hex tile positions from the grid points in Cases. Each step gathers
 * free points (z at least 0) within distance of the current position and adds 1 to their z. It
 * then moves at random to one of the highest-scored points, spawns hex there and marks the point
 * taken with z -1. Because z counts how often a point bordered earlier tiles, the shape stays
 * compact; Cases is never reset here.
 */
using UnityEngine;

public class HexPlacer: MonoBehaviour {
	public int letters;
	public float distance;
	public int inearPos;
	public int inearPosMostNumber;
	public Vector3 targetPos;
	public Vector3[] nearPos = new Vector3[6];
	public Vector3[] nearPosHighest;
	public int inearPosHighest;
	
	public Vector3[] Cases;
	
	public Vector3[] positions;
	
	public GameObject hex;
	void Start () {
		// Tile 0 always sits at the origin; each later tile is placed next to the previous one, so
		// positions holds letters points in placement order, up to a tile with no free neighbour.
		positions = new Vector3[letters];
		positions[0] = Vector3.zero;
		for	(int i = 1; i < letters; i++) {
			bool b = false;
			for (int c =0;c<Cases.Length;c++){
				if (Vector2.Distance(Cases[c], transform.position) < distance && Cases[c].z >= 0) {
					nearPos[inearPos] = Cases[c];
					inearPos++;
					Cases[c].z+=1;
					b = true;
				}
		
			}
			if (b == false) {
				print("we are fucked /:");
				break;
			}
			// The first pass finds the top score and the second keeps every neighbour that equals
			// it: scores 1, 2, 2 leave two candidates.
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

				targetPos = nearPosHighest[Random.Range(0,inearPosHighest)];
			Vector3 v = targetPos;
			v.z = 0;
			transform.position = v;
			positions[i] = v;
			
			Instantiate( hex, transform.position,Quaternion.identity);
			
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
				}
		}
	}
}
