/*
 * Activates a single spoiler variant on the currently selected car and keeps every variant painted
 * with that car's body material. Eleven parallel arrays hold the default object and variants 1 to
 * 10 for each car. Every method reads the car index from the PlayerPrefs key "Carid" and touches
 * only the entries at that index, so other cars' objects keep whatever state they had. Start
 * restores the choice saved under "spoilerr" plus the car index and paints all variants.
 * SetSpoiler applies, saves and paints a new choice, idupdate reapplies the saved choice without
 * painting, and ChangeMat repaints without changing visibility.
 */
using UnityEngine;

public class SpoilerSystem : MonoBehaviour {
    /// <summary>
    /// One object per car, indexed by car index. It is the variant shown when the spoiler choice is
    /// 0, which is also the choice read back for a car that has never saved one.
    /// </summary>
    public GameObject[] defult;
    /// <summary>
    /// sp1 to sp10 follow the same per-car indexing as defult, and spN is the object activated when
    /// the spoiler choice equals N. All eleven arrays must be at least as long as the highest car
    /// index used, or any method throws IndexOutOfRangeException.
    /// </summary>
    public GameObject[] sp1;
    public GameObject[] sp2;
    public GameObject[] sp3;
    public GameObject[] sp4;
    public GameObject[] sp5;
    public GameObject[] sp6;
    public GameObject[] sp7;
    public GameObject[] sp8;
    public GameObject[] sp9;
    public GameObject[] sp10;

    /// <summary>
    /// Overwritten from PlayerPrefs "Carid" at the start of Start and of every public method, so a
    /// value set on this field from outside does not survive the next call. It must be a valid
    /// index into all eleven arrays and into changemat.body.
    /// </summary>
    public int CarID;

    public Material[] bodyMaterial; 
    /// <summary>
    /// Its body array is indexed by the same car index; the Renderer on body[CarID] provides the
    /// material that every spoiler variant of that car receives.
    /// </summary>
    public ChangeMterial changemat; 


	/// <summary>
	/// Repaints all eleven variants of the current car with the body material and leaves their
	/// active states untouched. Calling it after the body's material has changed brings the
	/// spoilers in line again.
	/// </summary>
	public void ChangeMat()
	{		
		// Reread here rather than trusting the field, so a car switch saved to PlayerPrefs since
		// the last call is picked up.
		CarID = PlayerPrefs.GetInt("Carid");

		// Passing true makes GetComponentInChildren also search inactive objects, so hidden
		// variants are painted as well and already match when later activated. Only the first
		// Renderer found is assigned. If an object has no Renderer at all the call returns null
		// and the assignment throws NullReferenceException.
		defult[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp1[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp2[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp3[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp4[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp5[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp6[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp7[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp8[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp9[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp10[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;

    }
	/// <summary>
	/// Unity calls this once before the first frame. It paints all variants first, then shows the
	/// saved one. Because painting covers inactive objects too, swapping these two steps would give
	/// the same result.
	/// </summary>
	void Start () {
		CarID = PlayerPrefs.GetInt("Carid");
		// The key is built per car, for example CarID 3 gives "spoilerr3". PlayerPrefs.GetInt
		// returns 0 when the key is absent, so a car with no saved choice shows its default
		// object.
		int spoilerId = PlayerPrefs.GetInt("spoilerr"+CarID);

		// Same painting as ChangeMat, done here so that the variants match the body from the first
		// frame.
		defult[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp1[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp2[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp3[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp4[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp5[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp6[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp7[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp8[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp9[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp10[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;

		// Each case activates exactly one of the eleven objects and deactivates the other ten, so
		// earlier choices never stay visible. A saved value outside 0 to 10 matches no case, and
		// the objects keep the active state they had in the scene.
		switch (spoilerId)
				{
				// Choice 0 shows defult and hides all ten numbered variants.
				case 0:

					defult[CarID].SetActive(true);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 1:
					
					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(true);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 2:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(true);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				// Worked example: a saved value of 3 activates sp3[CarID] and deactivates defult
				// and sp1, sp2, sp4 through sp10 at that index.
				case 3:
								
					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(true);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;
		
				case 4:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(true);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 5:
					
					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(true);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 6:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(true);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 7:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(true);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 8:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(true);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 9:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(true);
					sp10[CarID].SetActive(false);
				break;

				case 10:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(true);
				break;
						
				}
		
	}
		
		/// <summary>
		/// Reapplies the saved choice for the current car using the same case table as Start but
		/// without painting. When switching cars, a caller updates "Carid" first and then calls
		/// this so the new car shows its own stored spoiler.
		/// </summary>
		public void idupdate()
		{
		CarID = PlayerPrefs.GetInt("Carid");
		// Read per car, so each car keeps its own choice; a car that never saved one reads 0 and
		// shows its default object.
		int spoilerId = PlayerPrefs.GetInt("spoilerr"+CarID);

		// Values outside 0 to 10 match no case and leave every object as it was.
		switch (spoilerId)
				{
				case 0:
					
					defult[CarID].SetActive(true);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 1:
					
					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(true);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 2:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(true);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 3:
					
					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(true);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;
		
				case 4:
					
					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(true);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 5:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(true);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 6:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(true);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 7:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(true);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 8:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(true);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 9:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(true);
					sp10[CarID].SetActive(false);
				break;

				case 10:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(true);
				break;
						
				}
		}



	/// <summary>
	/// Applies spoiler choice index to the current car, saves it, and then paints all variants. The
	/// steps run in that order: show, persist, paint. Because painting includes inactive objects,
	/// the newly shown variant gets the body material whichever order is used.
	/// </summary>
	public void SetSpoiler(int index)
	{
		CarID = PlayerPrefs.GetInt("Carid");

		// An index outside 0 to 10 matches no case, so nothing is toggled. It is still saved
		// below, and Start and idupdate will then also match no case for this car.
		switch (index)
			{
				case 0:
					
					defult[CarID].SetActive(true);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 1:
					
					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(true);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 2:
					
					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(true);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 3:
					
					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(true);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;
		
				case 4:
					
					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(true);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 5:
					
					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(true);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 6:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(true);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 7:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(true);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 8:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(true);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(false);
				break;

				case 9:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(true);
					sp10[CarID].SetActive(false);
				break;

				case 10:

					defult[CarID].SetActive(false);
					sp1[CarID].SetActive(false);
					sp2[CarID].SetActive(false);
					sp3[CarID].SetActive(false);
					sp4[CarID].SetActive(false);
					sp5[CarID].SetActive(false);
					sp6[CarID].SetActive(false);
					sp7[CarID].SetActive(false);
					sp8[CarID].SetActive(false);
					sp9[CarID].SetActive(false);
					sp10[CarID].SetActive(true);
				break;
						
			}

				// Stored under the per-car key, for example index 5 on CarID 2 writes 5 to
				// "spoilerr2". This is the value Start and idupdate read back, so the choice
				// survives a scene reload.
				PlayerPrefs.SetInt("spoilerr"+ CarID,index);
				// Writes the fixed value 2 under the key "prefsss" plus the car index, replacing
				// any earlier value for that car.
				PlayerPrefs.SetInt("prefsss"+ CarID,2);

		// Painting repeats here so variants stay matched to the body even if its material changed
		// after Start ran.
		defult[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp1[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp2[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp3[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp4[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp5[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp6[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp7[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp8[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp9[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
		sp10[CarID].GetComponentInChildren<Renderer>(true).material = changemat.body[CarID].GetComponent<Renderer>().material;
	}
 
}
