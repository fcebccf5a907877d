/*
 * Paints the rims of the selected car from a shared material palette and remembers the choice per
 * car. Each carmat array holds one car's rim objects, with car index 0 mapped to carmat1 up to
 * index 19 mapped to carmat20. Start and idupdate reload the palette index saved under Rimcolor
 * plus the car index, applying it only when that car's pre flag equals 2. change_matreial applies
 * a new index and then writes both keys, which turns the flag on for later loads. A Carid outside
 * 0 to 19 matches no case.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class RimMaterial : MonoBehaviour
{
    /// <summary>
    /// Rim objects of car index 0; each entry needs a Renderer, since every loop calls
    /// GetComponent&lt;Renderer&gt;() on it and assigns to its material.
    /// </summary>
    public GameObject[] carmat1;
    public GameObject[] carmat2;
    public GameObject[] carmat3;
    public GameObject[] carmat4;
    public GameObject[] carmat5;
    public GameObject[] carmat6;
    public GameObject[] carmat7;
    public GameObject[] carmat8;
    public GameObject[] carmat9;
    /// <summary>
    /// Used for car index 9, one below the number in its name, like every carmat array.
    /// </summary>
    public GameObject[] carmat10;
    public GameObject[] carmat11;
    public GameObject[] carmat12;
    public GameObject[] carmat13;
    public GameObject[] carmat14;
    public GameObject[] carmat15;
    public GameObject[] carmat16;
    public GameObject[] carmat17;
    public GameObject[] carmat18;
    public GameObject[] carmat19;
    /// <summary>
    /// Rim objects of car index 19, the highest handled; an array with no entries is fine, since a
    /// zero-length loop touches nothing.
    /// </summary>
    public GameObject[] carmat20;
    /// <summary>
    /// Palette shared by all cars; a saved Rimcolor value is used directly as an index here, so
    /// entries must keep their order once colours are saved.
    /// </summary>
    public Material[] color;
    /// <summary>
    /// Car index from the saved Carid, read again at the start of Start and of each public method.
    /// </summary>
    public int caridd;

    // Use this for initialization
    void Start()
    {

        // Applies the saved rim colour of whichever car is selected when this component starts.
        caridd = PlayerPrefs.GetInt("Carid");
        // A car with no Rimcolor key reads 0 here, the first palette entry.
        int savedColor = PlayerPrefs.GetInt("Rimcolor" + caridd);

        // The pre flag gates loading: until change_matreial has run for this car the key reads 0
        // and the rims keep the materials they already have.
        if (PlayerPrefs.GetInt("pre" + caridd) == 2)
        {
            // Example: Carid 2 with Rimcolor2 = 4 paints every object in carmat3 with color[4].
            switch (caridd)
            {
                case 0:
                    for (int i = 0; i < carmat1.Length; i++)
                    {
                        // Assigning Renderer.material sets the renderer's first material slot to
                        // the palette entry.
                        carmat1[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    // The break ends the case, so each call touches only one car's array.
                    break;
                case 1:
                    for (int i = 0; i < carmat2.Length; i++)
                    {
                        carmat2[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 2:
                    for (int i = 0; i < carmat3.Length; i++)
                    {
                        carmat3[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 3:
                    for (int i = 0; i < carmat4.Length; i++)
                    {
                        carmat4[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 4:
                    for (int i = 0; i < carmat5.Length; i++)
                    {
                        carmat5[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                // Carid 5 repaints carmat6; the loop bound is that array's own Length, so arrays
                // can differ in size between cars.
                case 5:
                    for (int i = 0; i < carmat6.Length; i++)
                    {
                        carmat6[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 6:
                    for (int i = 0; i < carmat7.Length; i++)
                    {
                        carmat7[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 7:
                    for (int i = 0; i < carmat8.Length; i++)
                    {
                        carmat8[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 8:
                    for (int i = 0; i < carmat9.Length; i++)
                    {
                        carmat9[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 9:
                    for (int i = 0; i < carmat10.Length; i++)
                    {
                        carmat10[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 10:
                    for (int i = 0; i < carmat11.Length; i++)
                    {
                        carmat11[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 11:
                    for (int i = 0; i < carmat12.Length; i++)
                    {
                        carmat12[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 12:
                    for (int i = 0; i < carmat13.Length; i++)
                    {
                        carmat13[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                // Carid 13 uses carmat14 with the index read above, e.g. Rimcolor13 = 2 gives
                // color[2].
                case 13:
                    for (int i = 0; i < carmat14.Length; i++)
                    {
                        carmat14[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 14:
                    for (int i = 0; i < carmat15.Length; i++)
                    {
                        carmat15[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 15:
                    for (int i = 0; i < carmat16.Length; i++)
                    {
                        carmat16[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 16:
                    for (int i = 0; i < carmat17.Length; i++)
                    {
                        carmat17[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 17:
                    for (int i = 0; i < carmat18.Length; i++)
                    {
                        carmat18[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 18:
                    for (int i = 0; i < carmat19.Length; i++)
                    {
                        carmat19[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                // Index 19 is the highest case; Carid 20 or above, or a negative one, falls
                // through a switch with no default and leaves the rims unchanged.
                case 19:
                    for (int i = 0; i < carmat20.Length; i++)
                    {
                        carmat20[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Runs the same load as Start and can be called at runtime after Carid changes, so the newly
    /// selected car shows its saved rims. Only that car's array is repainted.
    /// </summary>
    public void idupdate()
    {
        caridd = PlayerPrefs.GetInt("Carid");
        // Read for the current car, e.g. Rimcolor5 when Carid is 5.
        int savedColor = PlayerPrefs.GetInt("Rimcolor" + caridd);

        // Without the pre flag this call changes nothing, so a car that never had a colour chosen
        // keeps whatever materials its rims carry.
        if (PlayerPrefs.GetInt("pre" + caridd) == 2)
        {
            switch (caridd)
            {
                case 0:
                    for (int i = 0; i < carmat1.Length; i++)
                    {
                        carmat1[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 1:
                    for (int i = 0; i < carmat2.Length; i++)
                    {
                        carmat2[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 2:
                    for (int i = 0; i < carmat3.Length; i++)
                    {
                        carmat3[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 3:
                    for (int i = 0; i < carmat4.Length; i++)
                    {
                        carmat4[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                // Carid 4 reaches carmat5; each renderer in it receives the same palette material.
                case 4:
                    for (int i = 0; i < carmat5.Length; i++)
                    {
                        carmat5[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 5:
                    for (int i = 0; i < carmat6.Length; i++)
                    {
                        carmat6[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 6:
                    for (int i = 0; i < carmat7.Length; i++)
                    {
                        carmat7[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 7:
                    for (int i = 0; i < carmat8.Length; i++)
                    {
                        carmat8[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                // Example: Carid 8 with Rimcolor8 = 1 repaints carmat9 with color[1].
                case 8:
                    for (int i = 0; i < carmat9.Length; i++)
                    {
                        carmat9[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 9:
                    for (int i = 0; i < carmat10.Length; i++)
                    {
                        carmat10[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 10:
                    for (int i = 0; i < carmat11.Length; i++)
                    {
                        carmat11[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 11:
                    for (int i = 0; i < carmat12.Length; i++)
                    {
                        carmat12[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                // Carid 12 repaints carmat13 only; the rims of every other car stay as they are.
                case 12:
                    for (int i = 0; i < carmat13.Length; i++)
                    {
                        carmat13[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 13:
                    for (int i = 0; i < carmat14.Length; i++)
                    {
                        carmat14[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 14:
                    for (int i = 0; i < carmat15.Length; i++)
                    {
                        carmat15[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 15:
                    for (int i = 0; i < carmat16.Length; i++)
                    {
                        carmat16[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 16:
                    for (int i = 0; i < carmat17.Length; i++)
                    {
                        carmat17[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 17:
                    for (int i = 0; i < carmat18.Length; i++)
                    {
                        carmat18[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                case 18:
                    for (int i = 0; i < carmat19.Length; i++)
                    {
                        carmat19[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
                // Last case; higher or negative indexes leave everything unchanged here, as in
                // Start.
                case 19:
                    for (int i = 0; i < carmat20.Length; i++)
                    {
                        carmat20[i].GetComponent<Renderer>().material = color[savedColor];
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Recolours the selected car's rims with palette entry colorId and saves it as that car's rim
    /// colour.
    /// </summary>
    public void change_matreial(int colorId)
    {

        // The car index is read again so the colour lands on the car selected now, not on one
        // cached earlier.
        caridd = PlayerPrefs.GetInt("Carid");

        // The recolour happens before saving, so an out-of-range colorId throws here and nothing
        // is stored.
        switch (caridd)
        {
            // Example: colorId 3 while Carid 0 is selected paints all carmat1 objects with
            // color[3], then stores Rimcolor0 = 3 and pre0 = 2.
            case 0:
                for (int i = 0; i < carmat1.Length; i++)
                {
                    carmat1[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 1:
                for (int i = 0; i < carmat2.Length; i++)
                {
                    carmat2[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 2:
                for (int i = 0; i < carmat3.Length; i++)
                {
                    carmat3[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 3:
                for (int i = 0; i < carmat4.Length; i++)
                {
                    carmat4[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 4:
                for (int i = 0; i < carmat5.Length; i++)
                {
                    carmat5[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            // Carid 5 with colorId 7 needs color to hold at least eight entries, indexes 0 through
            // 7.
            case 5:
                for (int i = 0; i < carmat6.Length; i++)
                {
                    carmat6[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 6:
                for (int i = 0; i < carmat7.Length; i++)
                {
                    carmat7[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 7:
                for (int i = 0; i < carmat8.Length; i++)
                {
                    carmat8[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 8:
                for (int i = 0; i < carmat9.Length; i++)
                {
                    carmat9[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 9:
                for (int i = 0; i < carmat10.Length; i++)
                {
                    carmat10[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 10:
                for (int i = 0; i < carmat11.Length; i++)
                {
                    carmat11[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            // Carid 11 maps to carmat12, the array named one higher.
            case 11:
                for (int i = 0; i < carmat12.Length; i++)
                {
                    carmat12[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 12:
                for (int i = 0; i < carmat13.Length; i++)
                {
                    carmat13[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 13:
                for (int i = 0; i < carmat14.Length; i++)
                {
                    carmat14[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 14:
                for (int i = 0; i < carmat15.Length; i++)
                {
                    carmat15[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            // Carid 15 maps to carmat16; a colorId chosen here is reused by later loads of that
            // car through Rimcolor15.
            case 15:
                for (int i = 0; i < carmat16.Length; i++)
                {
                    carmat16[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 16:
                for (int i = 0; i < carmat17.Length; i++)
                {
                    carmat17[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 17:
                for (int i = 0; i < carmat18.Length; i++)
                {
                    carmat18[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            case 18:
                for (int i = 0; i < carmat19.Length; i++)
                {
                    carmat19[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
            // Carid 19 is the last case; for a Carid with no case the switch paints nothing, but
            // the two keys below are still written.
            case 19:
                for (int i = 0; i < carmat20.Length; i++)
                {
                    carmat20[i].GetComponent<Renderer>().material = color[colorId];
                }
                break;
        }

        // Stored as a palette index, not a material, so Start and idupdate look it up again in
        // color.
        PlayerPrefs.SetInt("Rimcolor" + caridd, colorId);
        // Setting pre to 2 is what lets Start and idupdate apply the stored colour on later loads.
        PlayerPrefs.SetInt("pre" + caridd, 2);
    }
}
