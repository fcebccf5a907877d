/*
 * Applies a saved body material to the body object indexed by "Carid". A value of 2 under
 * "prefs"+id marks a saved choice, and "material"+id holds its index into bodyMaterial.
 * chandematerial stores a new choice and tells SpoilerSystem to update.
 */
using UnityEngine;

public class ChangeMterial : MonoBehaviour {

    public Material[] bodyMaterial;

    public GameObject[] body;
    public int caridd;
    public int colorId;
    public SpoilerSystem Spoiler;
    void Start () {
        caridd = PlayerPrefs.GetInt("Carid");
        if (PlayerPrefs.GetInt("prefs" + caridd) == 2)
        {
            // body and bodyMaterial need entries at the saved indices, or indexing throws.
            body[caridd].GetComponent<Renderer>().material = bodyMaterial[PlayerPrefs.GetInt("material" + caridd)];
        }
        else
        {
            print("pooooooooooooooooooooooooo");
        }
    }

    /// <summary>
    /// Repeats Start's lookup so the saved material can be applied again after "Carid" changes.
    /// </summary>
    public void idupdate()
    {
        caridd = PlayerPrefs.GetInt("Carid");
        if (PlayerPrefs.GetInt("prefs" + caridd) == 2)
        {
            body[caridd].GetComponent<Renderer>().material = bodyMaterial[PlayerPrefs.GetInt("material" + caridd)];
        }
        else
        {
            print("pooooooooooooooooooooooooo");
        }
    }
    public void chandematerial(int colorid)
    {
        caridd = PlayerPrefs.GetInt("Carid");
        body[caridd].GetComponent<Renderer>().material = bodyMaterial[colorid];
        PlayerPrefs.SetInt("material" + caridd, colorid);
        // For example, colorid 3 on car 1 stores "material1"=3 and "prefs1"=2, which Start later
        // restores.
        PlayerPrefs.SetInt("prefs" + caridd, 2);
        Spoiler.ChangeMat();
        colorId = colorid;
    }
}
