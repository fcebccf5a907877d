/*
 * Links this Terrain to its four adjacent tiles at start so their seams line up.
 */
using UnityEngine;

public class TC_TerrainNeighbors : MonoBehaviour {

	public Terrain left;
	public Terrain top;
	public Terrain right;
	public Terrain bottom;
	
	public void Start ()
	{
		Terrain t = GetComponent<Terrain> ();
		t.SetNeighbors (left, top, right, bottom);			
	}
}
