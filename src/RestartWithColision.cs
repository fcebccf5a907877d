/*
 * Reloads the current scene whenever any collider enters this trigger.
 */
using UnityEngine;

public class RestartWithColision : MonoBehaviour
{
    void OnTriggerEnter()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
