/*
 * Moves this object one smoothing step toward view, then aims it at look. SetTransform performs
 * only one step, so it must be called repeatedly, for example every frame, to settle.
 */
using UnityEngine;

public class cameraPosition : MonoBehaviour {

	public Transform view;
	public float tractionSpeed;
	public Transform look;

	
	public void SetTransform()
	{
		MoveToView();
	}

	void MoveToView () {

			transform.position = Vector3.Lerp(transform.position, view.position, Time.deltaTime * tractionSpeed);

			transform.eulerAngles = new Vector3(
										Mathf.LerpAngle(transform.rotation.eulerAngles.x, view.transform.rotation.eulerAngles.x, Time.deltaTime * tractionSpeed),
										Mathf.LerpAngle(transform.rotation.eulerAngles.y, view.transform.rotation.eulerAngles.y, Time.deltaTime * tractionSpeed),
										Mathf.LerpAngle(transform.rotation.eulerAngles.z, view.transform.rotation.eulerAngles.z, Time.deltaTime * tractionSpeed));       
			print("p");
			// LookAt replaces the lerped rotation.
			transform.LookAt(look);

	}
}
