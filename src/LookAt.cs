/*
 * Each physics step, turns this object to face the station for the saved level, which Start picks
 * once from Station.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    public Transform target;
    public GameObject[] Station;

    public int levelId;

    // Use this for initialization
    void Start()
    {
        levelId = PlayerPrefs.GetInt("LevelID");
        target = Station[levelId].transform;
    }

    void FixedUpdate()
    {
        gameObject.transform.LookAt(target);
    }
}
