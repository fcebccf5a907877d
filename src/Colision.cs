/*
 * Counts collisions of this object in the level manager, which Start finds by the "Manager" tag,
 * and copies the count into the "colision" PlayerPrefs key. On the second collision it marks the
 * level failed and zeroes the stored key. It then asks the manager to show the fail menu, disables
 * this component and hands this object to the manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Colision : MonoBehaviour
{
    private LevelManager Lvlmanager;
	// Use this for initialization
	void Start ()
    {

        Lvlmanager = GameObject.FindGameObjectWithTag("Manager").GetComponent<LevelManager>();
        PlayerPrefs.SetInt("colision", Lvlmanager.ColisionCount);
    }

    void OnCollisionEnter()
    {

        // The engine still sends collisions to a disabled component, so a failed level ignores them here.
        if (enabled)
            StartCoroutine(Wait());
    }
    IEnumerator Wait()
    {
        PlayerPrefs.SetInt("colision", Lvlmanager.ColisionCount);
        if (Lvlmanager.ColisionCount < 2)
        {
            Lvlmanager.ColisionCount++;
        }
        PlayerPrefs.SetInt("colision", Lvlmanager.ColisionCount);
        if (Lvlmanager.ColisionCount == 2)
        {
            
            Lvlmanager.LevelFaild = true;
            PlayerPrefs.SetInt("colision", 0);
            Lvlmanager.EndColision = true;
            Lvlmanager.CheckFaildMenu();
            gameObject.GetComponent<Colision>().enabled = false;
            Lvlmanager.CurrentLevelColision = gameObject;
        }
        
      
        yield return new WaitForSeconds(1.5f);

        
    }
}
