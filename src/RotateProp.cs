using UnityEngine;

public class RotateProp : MonoBehaviour {

	[SerializeField]
	private float rotateAng;
	private float timeNextRotation;

	// Use this for initialization
	void Start () {
		timeNextRotation = Time.time;
	}
	
	// Update is called once per frame
	void Update () {

		if ( timeNextRotation < Time.time) {
			transform.Rotate (Vector3.down * rotateAng);
			// Sets the next step one frame ahead, so the turn rate follows the frame rate, not
			// time.
			timeNextRotation = Time.time + Time.deltaTime;
		}
	}
}
