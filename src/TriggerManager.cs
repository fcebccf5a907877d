/*
 * One corner trigger of a parking spot. When an object tagged "Player" enters, it records the
 * entry and turns the spot and the arrow red. If all four linked TriggerManager instances report
 * entry, it turns them green and calls ParkinggManager.CheckParking. Leaving clears the flag and
 * restores white and black.
 */
using UnityEngine;

public class TriggerManager : MonoBehaviour
{
    public bool EnterTrigger;
    public MeshRenderer ParkRenderer;
    public MeshRenderer Arrow;
    public TriggerManager Coll1;
    public TriggerManager Coll2;
    public TriggerManager Coll3;
    public TriggerManager Coll4;

    public ParkinggManager parkmanager;

    // Use this for initialization
    void Start()
    {
        Arrow = GameObject.FindGameObjectWithTag("Arrow").GetComponentInChildren<MeshRenderer>();
        // The arrow starts black, the colour OnTriggerExit restores.
        Arrow.material.color = Color.black;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            print("enter collider!   ");
            EnterTrigger = true;
            ParkRenderer.material.color = Color.red;
            Arrow.material.color = Color.red;

            // This check runs only on an entry, so parking completes the moment the last of the
            // four linked corners is entered.
            if (Coll1.EnterTrigger && Coll2.EnterTrigger && Coll3.EnterTrigger && Coll4.EnterTrigger)
            {
                ParkRenderer.material.color = Color.green;
                Arrow.material.color = Color.green;

                print("paarkinggggggggggggg");
                parkmanager.CheckParking();
            }
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            EnterTrigger = false;
            ParkRenderer.material.color = Color.white;
            Arrow.material.color = Color.black;
        }
    }
}
