/*
 * Holds only Inspector references to rim object sets, one default set and fifteen numbered ones.
 * Nothing here selects or shows a rim.
 */
using UnityEngine;

public class RimInput : MonoBehaviour
{
    // defult RIM
    public GameObject[] DefultRim;

    // Rim1
    public GameObject[] Rim1;

    //Rim 2
    public GameObject[] Rim2;

    //RIm3
    public GameObject[] Rim3;
    public GameObject[] Rim4;
    public GameObject[] Rim5;
    public GameObject[] Rim6;
    public GameObject[] Rim7;
    public GameObject[] Rim8;
    public GameObject[] Rim9;
    public GameObject[] Rim10;
    public GameObject[] Rim11;
    public GameObject[] Rim12;
    public GameObject[] Rim13;
    public GameObject[] Rim14;
    public GameObject[] Rim15;
}
