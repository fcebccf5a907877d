/*
 * Drives an editor in which the player steps seven digits and a letter through UI Text fields.
 * SavePelak writes the result onto the F- and R-prefixed TextMesh objects of the PlakInput entry
 * for the current car and stores it in PlayerPrefs under keys suffixed with the car ID. Start acts
 * as the loader: it resets the editor to default digits, reads the car ID from the "Carid" key,
 * and, when that car's "isDefult" key holds 2, restores both the composed strings on the
 * TextMeshes and the separate digits in the editor. Discard, ReturnToDefult and IdUpdate each end
 * by calling Start again. The digit buttons change only in-memory values and labels until
 * SavePelak runs.
 */
using UnityEngine;
using UnityEngine.UI;  


public class SetPelak : MonoBehaviour {

    /// <summary>
    /// Indexed directly by CarID, so every stored car ID has to be a valid index into this array.
    /// </summary>
    public PelakInput[] PlakInput;
    public int CarID;
    public bool IsDefult;
    /// <summary>
    /// Editor labels, one per digit value below, kept in step with those values by Start and the
    /// change methods.
    /// </summary>
    public Text City1text;
    public Text City2text;
    public Text num21text;
    public Text num22text;
    public Text num23text;
    public Text num11text;
    public Text num12text;

    /// <summary>
    /// City1value and the num fields cycle through 1 to 9, while City2value cycles through 0 to 9.
    /// </summary>
    public int City1value;
    public int City2value;
    public int num21Value;
    public int num22Value;
    public int num23Value;
    public int num11Value;
    public int num12Value;


    public Text Harf;
   

	// Use this for initialization
	void Start () {
        // The defaults are assigned before the branch, so a car without saved custom values, and
        // the Discard and ReturnToDefult paths, show a fresh editor.
        City1value = 1;
        City2value = 0;
        num21Value = 1;
        num22Value = 1;
        num23Value = 1;
        num11Value = 1;
        num12Value = 1;
        Harf.text = "ن"; 
        CarID = PlayerPrefs.GetInt ("Carid");
	    // Only the value 2, written by SavePelak, counts as custom. Both 1 from ReturnToDefult and
	    // 0 for a missing key fall to the default branch, and the saved values stay in PlayerPrefs
	    // either way.
	    if(PlayerPrefs.GetInt("isDefult" + CarID) == 2)
	    {
	    	IsDefult = false;
	    	// The composed strings go back onto the TextMeshes exactly as saved, while the
	    	// separate digits below restore the editor.
	    	PlakInput[CarID].FCustomCity.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("cityValue"+CarID);
	        PlakInput[CarID].RCustomCity.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("cityValue"+CarID);
	        PlakInput[CarID].FCustomNum2.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("num2Value"+CarID);
	        PlakInput[CarID].RCustomNum2.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("num2Value"+CarID);
	        PlakInput[CarID].FCustomNum1.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("num1Value"+CarID);
	        PlakInput[CarID].RCustomNum1.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("num1Value"+CarID);
	        PlakInput[CarID].FCustomChar.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("CharTextValue"+CarID);
	        PlakInput[CarID].RCustomChar.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("CharTextValue"+CarID);
	        // Each assignment sets the field and its label in a single expression.
	        City1text.text  = (City1value = PlayerPrefs.GetInt ("City1value"+CarID)).ToString();
	        City2text.text  = (City2value = PlayerPrefs.GetInt ("City2value"+CarID)).ToString();
	        num21text.text =  (num21Value = PlayerPrefs.GetInt ("num21Value"+CarID)).ToString();
	        num22text.text =  (num22Value = PlayerPrefs.GetInt ("num22Value"+CarID)).ToString();
	        num23text.text =  (num23Value = PlayerPrefs.GetInt ("num23Value"+CarID)).ToString();
	        num11text.text =  (num11Value = PlayerPrefs.GetInt ("num11Value"+CarID)).ToString();
	        num12text.text =  (num12Value = PlayerPrefs.GetInt ("num12Value"+CarID)).ToString();
	        Harf.text = PlayerPrefs.GetString ("CharValue"+CarID);
	   	}
	    else
	    {
	    	IsDefult = true;
	        City1text.text = City1value.ToString();
	        City2text.text = City2value.ToString();
	        num21text.text = num21Value.ToString();
	        num22text.text = num22Value.ToString();
	        num23text.text = num23Value.ToString();
	        num11text.text = num11Value.ToString();
	        num12text.text = num12Value.ToString();
	    }

	    // The same toggle as CheckDefultPelak, applied once IsDefult has been decided above.
	    if(IsDefult == false)
	    {
	    	PlakInput [CarID].DefultPelak.SetActive(false);
	        PlakInput[CarID].CustomPelak.SetActive(true);
	    }
	    else 
	    {
	    	PlakInput[CarID].DefultPelak.SetActive(true);
	        PlakInput[CarID].CustomPelak.SetActive(false);
	    }
	}
	
	/// <summary>
	/// Reloads the saved state through Start, which drops any edits that have not been saved.
	/// </summary>
	public void Discard(){

		Start();
	}

	public void ReturnToDefult(){
		// Read again, as in SavePelak, so the car shown now is the one reset.
		CarID = PlayerPrefs.GetInt ("Carid");
		// Only the flag is rewritten; the stored digit keys stay in place, but Start ignores them
		// while the flag is not 2.
		PlayerPrefs.SetInt ("isDefult"+CarID , 1);
		IsDefult = true;
		CheckDefultPelak();
		Start();

	}

	/// <summary>
	/// Shows the current editor values on both TextMeshes and persists them. The city string is
	/// City1 then City2, so 4 and 0 give "40". The three-digit string uses reverse field order, so
	/// num21 = 1, num22 = 2 and num23 = 3 give "321".
	/// </summary>
	public void  SavePelak(){
	
		CarID = PlayerPrefs.GetInt ("Carid");
		IsDefult = false;
		CheckDefultPelak ();
		PlakInput [CarID].FCustomCity.GetComponent<TextMesh> ().text = City1value.ToString () + City2value.ToString ();
		PlakInput [CarID].RCustomCity.GetComponent<TextMesh> ().text = City1value.ToString () + City2value.ToString ();
		PlakInput [CarID].FCustomNum2.GetComponent<TextMesh> ().text = num23Value.ToString () + num22Value.ToString () + num21Value.ToString ();
		PlakInput [CarID].RCustomNum2.GetComponent<TextMesh> ().text = num23Value.ToString () + num22Value.ToString () + num21Value.ToString ();
		PlakInput [CarID].FCustomNum1.GetComponent<TextMesh> ().text = num11Value.ToString () + num12Value.ToString ();
		PlakInput [CarID].RCustomNum1.GetComponent<TextMesh> ().text = num11Value.ToString () + num12Value.ToString ();
        PlakInput[CarID].FCustomChar.GetComponent<TextMesh>().text = Harf.text;
        PlakInput[CarID].RCustomChar.GetComponent<TextMesh>().text = Harf.text;  

        

        // Both the composed strings, which Start puts back on the TextMeshes, and the separate
        // digits, which Start puts back in the editor, are stored. The letter is stored twice: as
        // CharTextValue for the TextMeshes and as CharValue for Harf.
        PlayerPrefs.SetString("cityValue" +CarID , City1value.ToString () + City2value.ToString ());
        PlayerPrefs.SetString("num2Value" +CarID, num23Value.ToString () + num22Value.ToString () + num21Value.ToString ());
        PlayerPrefs.SetString("num1Value" +CarID , num11Value.ToString () + num12Value.ToString ());
        PlayerPrefs.SetString("CharTextValue" +CarID , Harf.text);
     	// Setting the flag to 2 makes Start treat this car as custom the next time it loads.
     	PlayerPrefs.SetInt("isDefult" + CarID , 2);
     	PlayerPrefs.SetInt("City1value" + CarID , City1value);
        PlayerPrefs.SetInt("City2value" + CarID  , City2value);
        PlayerPrefs.SetInt("num21Value" + CarID , num21Value);
        PlayerPrefs.SetInt("num22Value" + CarID , num22Value);
        PlayerPrefs.SetInt("num23Value" + CarID , num23Value);
        PlayerPrefs.SetInt("num11Value" + CarID , num11Value);
        PlayerPrefs.SetInt("num12Value" + CarID , num12Value);
        PlayerPrefs.SetString("CharValue" + CarID , Harf.text);
        

	}

	public void SetHarf(string Str){
		// Changes only the label; the letter is saved only when SavePelak runs.
		Harf.text= Str;
	}

	public void CheckDefultPelak(){
		// Uses the CarID and IsDefult fields as they stand, so callers set both first, as
		// ReturnToDefult and SavePelak do.
		if(IsDefult == false)
	    {
	    	PlakInput [CarID].DefultPelak.SetActive(false);
	        PlakInput[CarID].CustomPelak.SetActive(true);
	    }
	    else 
	    {
	    	PlakInput[CarID].DefultPelak.SetActive(true);
	        PlakInput[CarID].CustomPelak.SetActive(false);
	    }
	}

	public void IdUpdate(){
		// Start also reads "Carid" itself, so the reload follows the newly selected car.
		CarID = PlayerPrefs.GetInt ("Carid");
		Start ();
	}
	public void City1ChangeValue(bool IsUp)
	{
		// Stepping up past 9 wraps to 1 and stepping down below 1 wraps to 9: 9 up gives 1, and 1
		// down gives 9.
		if (IsUp) {
			if (City1value > 8) {
				City1value = 1;
				City1text.text = City1value.ToString ();
			} else {
				City1value++;
				City1text.text = City1value.ToString ();
			}
		} else {
			if (City1value < 2) {
				City1value = 9;
				City1text.text = City1value.ToString ();
			} else {
				City1value--;
				City1text.text = City1value.ToString ();
			}

		}
	}
	public void City2ChangeValue(bool IsUp)
	{
		// Unlike City1value, this digit runs from 0 to 9: 9 up gives 0, and 0 down gives 9.
		if (IsUp) {
			if (City2value > 8) {
				City2value = 0;
				City2text.text = City2value.ToString ();
			} else {
				City2value++;
				City2text.text = City2value.ToString ();
			}
		} else {
			if (City2value < 1) {
				City2value = 9;
				City2text.text = City2value.ToString ();
			} else {
				City2value--;
				City2text.text = City2value.ToString ();
			}

		}
	}

    public void Num21Changevalue(bool IsUp)
    {
        // Uses the same 1 to 9 wrap as City1ChangeValue. This digit comes last in the saved
        // three-digit string.
        if (IsUp)
        {
            if (num21Value > 8)
            {
                num21Value = 1;
                num21text.text = num21Value.ToString();
            }
            else
            {
                num21Value++;
                num21text.text = num21Value.ToString();
            }
        }
        else
        {
            if (num21Value < 2)
            {
                num21Value = 9;
                num21text.text = num21Value.ToString();
            }
            else
            {
                num21Value--;
                num21text.text = num21Value.ToString();
            }

        }
    }

    public void Num22Changevalue(bool IsUp)
{
		// Middle digit of the three-digit string; it wraps 1 to 9, so 9 up gives 1.
		if (IsUp) {
			if (num22Value > 8) {
				num22Value = 1;
				num22text.text = num22Value.ToString ();
			} else {
				num22Value++;
				num22text.text = num22Value.ToString ();
			}
		} else {
			if (num22Value < 2) {
				num22Value = 9;
				num22text.text = num22Value.ToString ();
			} else {
				num22Value--;
				num22text.text = num22Value.ToString ();
			}

		}
	}

  public void Num23Changevalue(bool IsUp)
{
		// Shown first in the saved three-digit string; it wraps the same way, so 1 down gives 9.
		if (IsUp) {
			if (num23Value > 8) {
				num23Value = 1;
				num23text.text = num23Value.ToString ();
			} else {
				num23Value++;
				num23text.text = num23Value.ToString ();
			}
		} else {
			if (num23Value < 2) {
				num23Value = 9;
				num23text.text = num23Value.ToString ();
			} else {
				num23Value--;
				num23text.text = num23Value.ToString ();
			}

		}
	}

    public void Num11Changevalue(bool IsUp)
    {
        // First digit of the two-digit string: num11 = 5 and num12 = 2 are saved as "52".
        if (IsUp)
        {
            if (num11Value > 8)
            {
                num11Value = 1;
                num11text.text = num11Value.ToString();
            }
            else
            {
                num11Value++;
                num11text.text = num11Value.ToString();
            }
        }
        else
        {
            if (num11Value < 2)
            {
                num11Value = 9;
                num11text.text = num11Value.ToString();
            }
            else
            {
                num11Value--;
                num11text.text = num11Value.ToString();
            }

        }
    }
   
    public void Num12Changevalue(bool IsUp)
    {
        // Second digit of the two-digit string; like the others, it reaches PlayerPrefs only
        // through SavePelak.
        if (IsUp)
        {
            if (num12Value > 8)
            {
                num12Value = 1;
                num12text.text = num12Value.ToString();
            }
            else
            {
                num12Value++;
                num12text.text = num12Value.ToString();
            }
        }
        else
        {
            if (num12Value < 2)
            {
                num12Value = 9;
                num12text.text = num12Value.ToString();
            }
            else
            {
                num12Value--;
                num12text.text = num12Value.ToString();
            }

        }
    }
}
