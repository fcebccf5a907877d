/*
 * Sets up the player car at scene start. It finds the car controller and places it at a per-level
 * spawn point or, in the DorDor scene, at one spawn point with the traffic manager attached. It
 * then starts the engine and holds the rigidbody kinematic until FixCarSpeed releases it.
 */
using UnityEngine;

public class GameplayManager : MonoBehaviour {

    public GameObject[] CarPosition;
    public GameObject CarPosition2;
    public Rigidbody RD;
    public RCC_CarControllerV3 currentcar;
    public bool IsDorDor;
    public GameObject TrafficManager;

    public AudioSource horn;
	// Use this for initialization
	void Start () {
        currentcar = FindObjectOfType<RCC_CarControllerV3>();
        if (!IsDorDor)
        {
            // LevelID indexes CarPosition directly, so level 2 spawns at CarPosition[2].
            currentcar.transform.position = CarPosition[PlayerPrefs.GetInt("LevelID")].transform.position;
            currentcar.transform.rotation = CarPosition[PlayerPrefs.GetInt("LevelID")].transform.rotation;
            Debug.Log("Level Scene");
        }
        else
        {
            currentcar.transform.position = CarPosition2.transform.position;
            currentcar.transform.rotation = CarPosition2.transform.rotation;
            // Parenting makes the traffic manager follow the car from here on.
            TrafficManager.transform.parent = currentcar.transform;
            TrafficManager.transform.position = currentcar.transform.position;
            Debug.Log("DorDor Scene");
        }
        currentcar.StartCarEngine();
        RD = currentcar.GetComponent<Rigidbody>();
        RD.isKinematic = true;
        currentcar.StartCoroutine("ChangingGear", 0);
    }
    public void TrafficSetPos()
    {
        // Sets a world position, even while the traffic manager is parented to the car.
        TrafficManager.transform.position = new Vector3(1, 1, 1);
    }
    public void PlayHorn()
    {
        if(!horn.isPlaying)
        {
            horn.Play();
        }
        else
        {
            horn.Stop();
        }
    }
    public void FixCarSpeed()
    {
        RD.isKinematic = false;
        
    }
}
