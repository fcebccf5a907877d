/*
 * Holds only Inspector references: the default plate object and the custom plate's front and rear
 * parts, each with a city, first number, character and second number.
 */
using UnityEngine;
using UnityEngine.UI;

public class PelakInput : MonoBehaviour
{
    // Defult Custom Pelak
    public GameObject DefultPelak;

    // Custom Pelak
    public GameObject CustomPelak;

    /// <summary>
    /// These Header attributes only group the fields in the Inspector.
    /// </summary>
    [Header("Custom Pelak")]
    [Header(" Front Pelak")]
    public GameObject FCustomCity;

    public GameObject FCustomNum1;

    public GameObject FCustomChar;

    public GameObject FCustomNum2;

    [Header(" Rear Pelak")]
    public GameObject RCustomCity;

    public GameObject RCustomNum1;

    public GameObject RCustomChar;

    public GameObject RCustomNum2;
}
