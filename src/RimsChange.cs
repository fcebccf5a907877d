/*
 * Shows one of sixteen rim variants on the currently selected car and tints all of them with a
 * chosen material, saving both choices per car in PlayerPrefs. The car index comes from the
 * "Carid" key and selects one RimInput entry from RimsInput. Every method re-reads that key, so
 * each acts on whichever car is selected at the moment of the call. SetRim and ChangeRimColor
 * apply a choice at once and store it under keys ending in the car index. Rimcheck, run once from
 * Start, reads those keys back and rebuilds the same visibility and tint, but it restores the tint
 * only after ChangeRimColor has stored the flag value 2 for that car.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own between runs: everything that must survive a restart lives in
/// PlayerPrefs, and the fields below are either serialized scene references or a cache of the
/// current car index.
/// </summary>
public class RimsChange : MonoBehaviour {

	/// <summary>
	/// One entry per car, indexed by the value stored under "Carid". Each entry exposes DefultRim
	/// and Rim1 through Rim15, which are used as parallel arrays of GameObjects, one element per
	/// wheel. Because the field is public, Unity serializes it and it can be filled in the
	/// Inspector. A saved car index outside this array's bounds makes every method throw.
	/// </summary>
	public RimInput[] RimsInput;
	/// <summary>
	/// Overwritten from PlayerPrefs at the start of each public method, so any value set in the
	/// Inspector is replaced before it is used.
	/// </summary>
	public int CarID;
	public int rimid;

	/// <summary>
	/// Palette indexed by color id. ChangeRimColor takes the id directly, and Rimcheck uses the id
	/// saved under "Rimcolor" + car index. An id outside 0 to color.Length - 1 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public Material[] color;

	// Use this for initialization
	void Start () {

		// Restores the saved rim and tint for the current car as soon as this component starts.
		// Without this call, the car would show whatever rim objects are active in the scene until
		// SetRim is called.
		Rimcheck ();

	}
	/// <summary>
	/// Puts color[ColorId] on the first MeshRenderer of every rim variant, hidden ones included, so
	/// switching rims later with SetRim keeps the same tint without recoloring. It then saves the
	/// id and sets the per-car flag that makes Rimcheck reapply the tint on the next start. It does
	/// not change which variant is visible.
	/// </summary>
	public void ChangeRimColor(int ColorId)
	{
		// PlayerPrefs.GetInt returns 0 when the key is missing, so before any car has been
		// selected this acts on RimsInput[0].
		CarID = PlayerPrefs.GetInt ("Carid");
		// The wheel count is taken from DefultRim alone. Each of Rim1 to Rim15 must have at least
		// that many elements: with four default wheels, i runs 0 to 3, and a variant array holding
		// only three would throw at i = 3.
		for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {
		

			// Passing true makes GetComponentInChildren also search inactive objects. This matters
			// because fifteen of the sixteen variants are normally deactivated; without it they
			// would yield null and the assignment would throw. Only the first MeshRenderer found
			// under each object receives the material.
			RimsInput[CarID].DefultRim [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim1 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim2 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim3 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim4 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim5 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim6 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim7 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim8 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim9 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim10 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim11 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim12 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim13 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			RimsInput[CarID].Rim14 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];
			// Rim15 is the last variant handled. A new variant array would need its own line in
			// this loop, in the coloring loop of Rimcheck, and in every case of both switch
			// statements.
			RimsInput[CarID].Rim15 [i].GetComponentInChildren<MeshRenderer> (true).material = color [ColorId];




		}
		// The key is built by appending the car index, so for CarID 3 the id is stored under
		// "Rimcolor3" and each car keeps its own color.
		PlayerPrefs.SetInt ("Rimcolor" + CarID,ColorId);
		// The value 2 is the only one Rimcheck accepts as meaning "a color was chosen". A missing
		// key reads as 0, so cars never recolored keep the materials set in the scene.
		PlayerPrefs.SetInt ("Iscolorsave" + CarID, 2);
	}
	/// <summary>
	/// Reads the current car index, its saved rim id and its saved color id, then applies them. It
	/// first activates exactly one variant on every wheel and deactivates the other fifteen. Then,
	/// if the color flag for that car equals 2, it tints all sixteen variants. Start calls it, and
	/// it is public, so other code can call it again after "Carid" changes to refresh the car.
	/// </summary>
	public void Rimcheck()
	{
		// Rereading here means a call after a car switch rebuilds the newly selected car rather
		// than the one seen at start.
		CarID = PlayerPrefs.GetInt ("Carid");
		// This local shadows the rimid field, so only the saved value drives the switch below. A
		// car with no saved rim reads 0 and gets the default rim.
		int rimid = PlayerPrefs.GetInt ("rimid"+CarID);
		// Read unconditionally, but used only inside the flag check further down, so a missing key
		// (read as 0) has no effect unless the flag is 2.
		int RimColor = PlayerPrefs.GetInt ("Rimcolor" + CarID);

		// Each case from 0 to 15 turns on the matching array (0 for DefultRim, n for Rimn) and
		// turns off all the others for every wheel. There is no default branch: a saved id outside
		// 0 to 15 leaves every rim object as it already was.
		switch (rimid) {

		// Id 0 restores the default rim, which is also what a car with no saved choice gets.
		case 0:

			// All sixteen SetActive calls for a wheel run in the same iteration, so after the loop
			// exactly one variant is active on each wheel index covered by DefultRim.
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				// Every case writes all sixteen states explicitly rather than only enabling one.
				// This is what hides whichever variant the scene or an earlier call left active.
				RimsInput [CarID].DefultRim [i].SetActive (true);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);


			}
			break;
		// Example: a saved id of 1 activates Rim1 on every wheel and hides DefultRim along with
		// Rim2 to Rim15.
		case 1:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				// The single true in each case sits on the array whose number matches the case
				// label; the same pattern repeats through case 15.
				RimsInput [CarID].Rim1 [i].SetActive (true);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 2:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (true);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 3:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (true);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 4:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (true);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		// Cases 2 to 15 follow the same mapping. A saved id of 5 shows Rim5 only.
		case 5:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (true);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 6:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (true);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 7:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (true);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 8:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (true);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 9:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (true);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		// From here on, the two-digit ids map to Rim10 to Rim15 in the same one-active,
		// rest-inactive pattern.
		case 10:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (true);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 11:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (true);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 12:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (true);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 13:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (true);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 14:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (true);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		// Case 15 is the highest id handled. Any larger saved value falls through the switch
		// without touching any object.
		case 15:

			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				// Rim15 is shown only for id 15, matching the variant SetRim enables for the same
				// id.
				RimsInput [CarID].Rim15 [i].SetActive (true);

			}
			// After the switch, the wheels show one variant each, unless the id was out of range,
			// in which case the scene state is unchanged.
			break;

		
		}
		// The tint is restored only when ChangeRimColor has written 2 for this car. Otherwise the
		// stored color id is ignored and the renderers keep their current materials.
		if (PlayerPrefs.GetInt ("Iscolorsave"+CarID) == 2) {
			


			// Uses the same DefultRim-based bound as the visibility loop, so the same length
			// requirement holds for all fifteen other arrays.
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {
				


				// Like ChangeRimColor, this colors all sixteen variants, not only the visible one,
				// so a later SetRim shows a variant already in the saved color. The
				// inactive-search flag is what lets the hidden ones be reached.
				RimsInput[CarID].DefultRim [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim1 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim2 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim3 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim4 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim5 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim6 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim7 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim8 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim9 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim10 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim11 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim12 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim13 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				RimsInput[CarID].Rim14 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];
				// After this line every variant on every wheel carries color[RimColor]. A saved
				// color id beyond the palette throws here on the first iteration.
				RimsInput[CarID].Rim15 [i].GetComponentInChildren<MeshRenderer> (true).material = color [RimColor];

		

			}




		}


	}
	/// <summary>
	/// Saves RimId as the rim choice for the current car, then shows that variant on every wheel
	/// and hides the rest. The case bodies match those of Rimcheck, so a rim applied here looks the
	/// same after a restart. It does not touch materials: the tint a variant shows is whatever
	/// ChangeRimColor or Rimcheck last assigned to it.
	/// </summary>
	public void SetRim(int RimId)
	{

		// Read again so the choice is stored under the car selected at this moment. With no
		// "Carid" saved, it goes to car 0.
		CarID = PlayerPrefs.GetInt ("Carid");
		// The write happens before the switch and without a range check, so an id outside 0 to 15
		// is still saved. Such an id leaves visibility unchanged now, and Rimcheck will likewise
		// leave it unchanged later. For CarID 2 and RimId 7, the key is "rimid2" and the value is
		// 7.
		PlayerPrefs.SetInt ("rimid"+CarID,RimId);
		// The mapping is the same as in Rimcheck: 0 shows DefultRim and n shows Rimn, with every
		// other array deactivated on each wheel.
		switch (RimId) {


		// Id 0 brings back the default rim and hides all fifteen alternatives.
		case 0:

			
			// Loop bound and length requirement are the same as everywhere else: every variant
			// array needs at least DefultRim.Length elements.
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {

				// Each wheel's sixteen states are written together, so switching from any earlier
				// choice leaves exactly one variant visible per wheel.
				RimsInput [CarID].DefultRim [i].SetActive (true);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);


			}
			break;
		// Example: pressing a control bound to SetRim(1) saves 1 and shows Rim1 on every wheel.
		// The next start, through Rimcheck, shows the same.
		case 1:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (true);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 2:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (true);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 3:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (true);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 4:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (true);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 5:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (true);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 6:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (true);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 7:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (true);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 8:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (true);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		// Cases 9 to 15 keep the same pattern; the true value moves to the array matching the case
		// label.
		case 9:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (true);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 10:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (true);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 11:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (true);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 12:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (true);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 13:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (true);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		case 14:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (true);
				RimsInput [CarID].Rim15 [i].SetActive (false);

			}
			break;
		// Id 15 is the highest handled. Larger ids are saved above but match no case.
		case 15:
			
			for (int i = 0; i <   RimsInput[CarID].DefultRim.Length; i++) {


				RimsInput [CarID].DefultRim [i].SetActive (false);
				RimsInput [CarID].Rim1 [i].SetActive (false);
				RimsInput [CarID].Rim2 [i].SetActive (false);
				RimsInput [CarID].Rim3 [i].SetActive (false);
				RimsInput [CarID].Rim4 [i].SetActive (false);
				RimsInput [CarID].Rim5 [i].SetActive (false);
				RimsInput [CarID].Rim6 [i].SetActive (false);
				RimsInput [CarID].Rim7 [i].SetActive (false);
				RimsInput [CarID].Rim8 [i].SetActive (false);
				RimsInput [CarID].Rim9 [i].SetActive (false);

				RimsInput [CarID].Rim10 [i].SetActive (false);
				RimsInput [CarID].Rim11 [i].SetActive (false);
				RimsInput [CarID].Rim12 [i].SetActive (false);
				RimsInput [CarID].Rim13 [i].SetActive (false);
				RimsInput [CarID].Rim14 [i].SetActive (false);
				// Rim15 becomes the only visible variant, mirroring Rimcheck's case 15.
				RimsInput [CarID].Rim15 [i].SetActive (true);

			}
			// With no default branch, an unmatched id ends the method here with the saved key
			// already overwritten.
			break;
		
		}
		
	}


}
