using UnityEngine;

public class ScreenResolution : MonoBehaviour {
    public Camera MainCamera;

	// Update is called once per frame
	void Update ()
    {        
        // The aspect ratio is reassigned every frame, so the view stays at a 2:1 ratio whatever
        // the device screen reports.
        MainCamera.aspect = 2f;
	}
}
