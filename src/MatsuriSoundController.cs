using UnityEngine;

public class MatsuriSoundController : MonoBehaviour {

	private float timeNextRing;
	[SerializeField]
	private AudioClip[] MatsuriSounds;

	// Use this for initialization
	void Start () {
		timeNextRing = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (timeNextRing < Time.time) {
			// The integer Random.Range excludes 4, so the array needs at least four clips and only
			// the first four play.
			GetComponent<AudioSource>().PlayOneShot(MatsuriSounds[Random.Range(0,4)]);
			timeNextRing = Time.time + Random.Range(3f, 10f);		
		}
	}
}
